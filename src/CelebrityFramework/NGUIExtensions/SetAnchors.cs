using UnityEngine;

namespace CelebrityFramework.NGUIExtensions
{
	/// <summary>
	/// Anchors the left and/or right edge of the widget beside it to a target's edges, with offsets.
	/// </summary>
	public class SetAnchors : MonoBehaviour
	{
		//################################################## ACCESSIBLE FIELDS WITH EDITOR
		public Transform targetTransform;

		public bool isAnchoredLeft;
		public bool isAnchoredRight;

		public int offsetLeft;
		public int offsetRight;

		//################################################## PUBLIC METHODS
		/// <summary>
		/// Left: target's left edge (relative 0) + offsetLeft; right: target's right edge (relative 1)
		/// + offsetRight. An edge whose flag is off is released.
		/// </summary>
		public void ResetAnchor()
		{
			UIWidget widget = GetComponent<UIWidget>();

			widget.leftAnchor.Set(isAnchoredLeft ? targetTransform : null, 0f, offsetLeft);
			widget.rightAnchor.Set(isAnchoredRight ? targetTransform : null, 1f, offsetRight);

			widget.ResetAnchors();
			widget.UpdateAnchors();
		}
	}
}
