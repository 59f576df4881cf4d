/*
 * Delete control for one video entry. Its VideoButton enables it or dims it, and a press reaches
 * the VideoButton's DeleteFile only while the control is enabled.
 */
using UnityEngine;

public class DeleteButton : MonoBehaviour {
	
	//################################################## PRIVATE FIELDS

	[SerializeField]
	private VideoButton _videoButton;

	private bool _isEnabled;

	//################################################## PUBLIC METHODS
	public void EnableDeleteButton() {
		_isEnabled = true;
		TweenAlpha.Begin(this.gameObject, 0.5f, 1);
	}

	public void DisableDeleteButton() {
		_isEnabled = false;
		// A disabled control is faded to half alpha rather than hidden.
		TweenAlpha.Begin(this.gameObject, 0.5f, 0.5f);
	}
	
	public void DeleteVideo() {
		if(!_isEnabled) return;

		_videoButton.DeleteFile();
	}
}
