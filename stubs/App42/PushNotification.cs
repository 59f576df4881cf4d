// Stand-in for the App42 SDK's push notification service: devices and messages under the cloud folder's push/<user>/.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.shephertz.app42.android.pushservice;

namespace com.shephertz.app42.paas.sdk.csharp.pushNotification
{
	public class PushNotification
	{
		public string userName, message, deviceToken, type;

		public override string ToString() { return "PushNotification" + (userName != null ? " user=" + userName : "") + (message != null ? " message=" + message : " deviceToken=" + deviceToken + " type=" + type); }
	}

	public class PushNotificationService
	{
		internal PushNotificationService() { }

		// OnSuccess gets a PushNotification for the stored token.
		public void StoreDeviceToken(string userName, string deviceToken, string deviceType, App42CallBack callBack)
		{
			Cloud.Request("StoreDeviceToken(" + userName + ", " + deviceToken + ", " + deviceType + ")", callBack, () => {
				string dir = Cloud.Path("push", userName);
				if (string.IsNullOrWhiteSpace(deviceToken) || deviceToken.Any(char.IsWhiteSpace)) throw new App42Exception("Invalid device token '" + deviceToken + "'.", 400, 1400);
				Directory.CreateDirectory(dir);
				string devices = Path.Combine(dir, "devices");
				if (!Tokens(devices).Contains(deviceToken)) File.AppendAllText(devices, deviceToken + " " + deviceType + "\n");
				return new PushNotification { userName = userName, deviceToken = deviceToken, type = deviceType };
			});
		}

		// OnSuccess gets a PushNotification with the message; every device of that user that is registered here receives it.
		public void SendPushMessageToUser(string userName, string message, App42CallBack callBack)
		{
			Cloud.Request("SendPushMessageToUser(" + userName + ", " + message + ")", callBack, () => {
				string dir = Cloud.Path("push", userName);
				if (Tokens(Path.Combine(dir, "devices")).Count == 0) throw new App42NotFoundException("No devices are registered for the user '" + userName + "'.", 1701);
				Send(dir, message, new HashSet<string>());
				return new PushNotification { userName = userName, message = message };
			});
		}

		// Same for every user with a stored device; each device receives the message once.
		public void SendPushMessageToAll(string message, App42CallBack callBack)
		{
			Cloud.Request("SendPushMessageToAll(" + message + ")", callBack, () => {
				string push = Cloud.Path("push");
				string[] users = Directory.Exists(push) ? Directory.GetDirectories(push).Where(d => Tokens(Path.Combine(d, "devices")).Count > 0).ToArray() : new string[0];
				if (users.Length == 0) throw new App42NotFoundException("No devices are registered.", 1702);
				HashSet<string> reached = new HashSet<string>();
				foreach (string dir in users) Send(dir, message, reached);
				return new PushNotification { message = message };
			});
		}

		static List<string> Tokens(string devices)
		{
			return File.Exists(devices) ? File.ReadAllLines(devices).Where(l => l.Trim() != "").Select(l => l.Split(' ')[0]).ToList() : new List<string>();
		}

		/// <summary>
		/// Only devices registered in this process through App42PushService receive the message
		/// here, by an in-process call, while the real service pushes it to the stored devices over
		/// the network.
		/// </summary>
		static void Send(string dir, string message, HashSet<string> reached)
		{
			File.AppendAllText(Path.Combine(dir, "messages"), message + "\n");
			foreach (string token in Tokens(Path.Combine(dir, "devices")))
				if (reached.Add(token)) App42PushService.Deliver(token, message);
		}
	}
}
