/*
 * Plays one clip at a time through the AudioSource required on this object, reached as a
 * singleton. Starting a new clip stops whatever clip is loaded and puts the new one in its place.
 */
using UnityEngine;
using CelebrityFramework.BaseClasses;


[RequireComponent(typeof(AudioSource))]
public class AudioManager : Singleton<AudioManager> {
	//################################################## PROTECTED METHODS
	protected AudioManager() {}
	
	//################################################## PUBLIC METHODS
	public void PlayAudioClip(AudioClip audioClipToPlay) {
		if(audio.clip == null) {
			audio.clip = audioClipToPlay;
			audio.Play();
		}

		// This check also passes right after the branch above loads a clip, so a first clip is
		// stopped and started again.
		if(audio.clip != null) {
			audio.Stop();
			audio.clip = audioClipToPlay;
			audio.Play();
		}
	}

	public void StopPlaying() {
		if(audio.clip != null)
			audio.Stop();
	}

}
