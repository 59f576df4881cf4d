using System;
using UnityEngine;
using CelebrityFramework.Interfaces;

namespace CelebrityFramework.Navigation
{
	/// <summary>
	/// Page transition that fades the page in (forward) or out (backward) with an NGUI TweenAlpha.
	/// </summary>
	[Serializable]
	public class FadeTransition : ITransition
	{
		//################################################## ACCESSIBLE FIELDS WITH EDITOR
		[SerializeField]
		private float _duration = 0.3f;

		//################################################## EVENTS
		public event StartForwardTransitionListener onStartForwardTransition;
		public event FinishedForwardTransitionListener onFinishedForwardTransition;

		public event StartBackwardTransitionListener onStartBackwardTransition;
		public event FinishedBackwardTransitionListener onFinishedBackwardTransition;

		//################################################## PUBLIC METHODS
		public float GetDuration()
		{
			return _duration;
		}

		public void PlayForwardTransition(GameObject target)
		{
			if (target == null) return;

			if (onStartForwardTransition != null)
				onStartForwardTransition(target);

			Fade(target, 0f, 1f, delegate {
				if (onFinishedForwardTransition != null)
					onFinishedForwardTransition(target);
			});
		}

		public void PlayBackwardTransition(GameObject target)
		{
			if (target == null) return;

			if (onStartBackwardTransition != null)
				onStartBackwardTransition(target);

			Fade(target, 1f, 0f, delegate {
				if (onFinishedBackwardTransition != null)
					onFinishedBackwardTransition(target);
			});
		}

		//################################################## PRIVATE METHODS
		/// <summary>
		/// The finished listener replaces the tween's earlier ones, so a fade cut short by the next one
		/// does not report. A zero duration ends at once.
		/// </summary>
		private void Fade(GameObject target, float from, float to, EventDelegate.Callback onFinished)
		{
			TweenAlpha tween = TweenAlpha.Begin(target, GetDuration(), to);
			if (GetDuration() <= 0f)
			{
				onFinished();
				return;
			}

			tween.from = from;
			tween.value = from;
			EventDelegate.Set(tween.onFinished, onFinished);
		}
	}
}
