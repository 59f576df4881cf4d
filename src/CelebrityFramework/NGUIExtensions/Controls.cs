using System.Collections.Generic;
using UnityEngine;
using CelebrityFramework.BaseClasses;

namespace CelebrityFramework.NGUIExtensions
{
	/// <summary>
	/// Turns the user's input off and on: NGUI's UICameras deliver no touches while disabled.
	/// </summary>
	public class Controls : Singleton<Controls>
	{
		//################################################## PRIVATE FIELDS
		private readonly List<UICamera> _disabledCameras = new List<UICamera>();

		//################################################## PROTECTED METHODS
		protected Controls() {}

		//################################################## PUBLIC METHODS
		public void Disable()
		{
			foreach (UICamera uiCamera in FindObjectsOfType<UICamera>())
			{
				if (uiCamera.enabled)
				{
					uiCamera.enabled = false;
					_disabledCameras.Add(uiCamera);
				}
			}
		}

		/// <summary>
		/// Only the cameras Disable turned off are turned on again.
		/// </summary>
		public void Enable()
		{
			foreach (UICamera uiCamera in _disabledCameras)
			{
				if (uiCamera != null)
				{
					uiCamera.enabled = true;
				}
			}
			_disabledCameras.Clear();
		}
	}
}
