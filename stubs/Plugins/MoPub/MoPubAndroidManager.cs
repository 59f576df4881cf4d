// Stand-in for the MoPub Android ad plug-in's event receiver: raises the banner events a frame after each request.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoPubAndroidManager : MonoBehaviour
{
	public static event Action onAdLoadedEvent;
	public static event Action onAdFailedEvent;

	static MoPubAndroidManager _instance;
	readonly List<KeyValuePair<int, bool>> _pending = new List<KeyValuePair<int, bool>>();

	internal static void Request(bool loads)
	{
		if (_instance == null) {
			GameObject go = new GameObject("MoPubAndroidManager");
			DontDestroyOnLoad(go);
			_instance = go.AddComponent<MoPubAndroidManager>();
		}
		// Unlike the real plug-in's network-driven events, this stub fires them a frame after the
		// request.
		_instance._pending.Add(new KeyValuePair<int, bool>(Time.frameCount, loads));
	}

	void Update()
	{
		for (int i = 0; i < _pending.Count; i++) {
			if (_pending[i].Key >= Time.frameCount) continue;
			bool loads = _pending[i].Value;
			_pending.RemoveAt(i--);
			if (loads) {
				MoPubAndroid.bannerShown = true;
				if (onAdLoadedEvent != null) onAdLoadedEvent();
			}
			else if (onAdFailedEvent != null) onAdFailedEvent();
		}
	}
}
