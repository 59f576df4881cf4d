// Stand-in for the App42 Android push plug-in (Java class com.shephertz.app42.android.pushservice.App42PushService), reached through AndroidJavaClass.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.shephertz.app42.android.pushservice
{
	public class App42PushService
	{
		static App42PushService _instance;
		static readonly List<App42PushService> _registered = new List<App42PushService>();

		readonly string _token = Guid.NewGuid().ToString("N");
		string _projectNo, _msgMethod, _objectName, _lastMessage;

		// This device's push service (one device per process).
		public static App42PushService instance(object context) { return _instance ?? (_instance = new App42PushService()); }

		public void setProjectNo(string projectNo) { _projectNo = projectNo; }

		// Remembers where messages go, then hands the device token to objectName's callbackMethod.
		public void registerForNotification(string msgMethod, string objectName, string callbackMethod)
		{
			if (string.IsNullOrEmpty(_projectNo)) { Debug.LogError("[push] registerForNotification without a project number"); return; }
			_msgMethod = msgMethod;
			_objectName = objectName;
			if (!_registered.Contains(this)) _registered.Add(this);
			Send(callbackMethod, _token);
		}

		// Sends the last received message again (nothing if none came yet) and returns it.
		public string getLastMessage()
		{
			if (_lastMessage != null) Send(_msgMethod, _lastMessage);
			return _lastMessage;
		}

		// The cloud pushes a message to the registered device holding that token.
		internal static void Deliver(string token, string message)
		{
			foreach (App42PushService device in _registered)
				if (device._token == token) {
					Debug.Log("[push] device " + token + " received: " + message);
					device._lastMessage = message;
					device.Send(device._msgMethod, message);
				}
		}

		void Send(string method, string arg)
		{
			GameObject target = GameObject.Find(_objectName);
			if (target == null) Debug.LogWarning("[push] no GameObject '" + _objectName + "' for " + method);
			else target.SendMessage(method, arg);
		}
	}
}
