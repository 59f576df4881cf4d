/*
 * Plays a clip set in the inspector through the shared AudioManager, and tells it to stop whenever
 * this component is disabled.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;

public class AudioPlayerButton : MonoBehaviour
{
	[SerializeField]
	private AudioClip				_audioClipToPlay;
	
	public void PlayAudioClip()
	{
		AudioManager.Instance.PlayAudioClip( _audioClipToPlay );
	}
	
	void OnDisable()
	{
		AudioManager.Instance.StopPlaying();
	}
}
