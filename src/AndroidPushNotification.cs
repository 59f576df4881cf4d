/*
 * Registers the device for push notifications through an Android Java plugin, then stores the
 * returned device id with App42 under the logged-in user. Start sets up the SDK and the user
 * before registering, because StoreDeviceId reads that user when the plugin calls back. The plugin
 * gets this GameObject's name and two method names: Success receives incoming messages and
 * StoreDeviceId receives the device id. Sending to one user or to all uses the same App42 push
 * service, and results land in App42PushCallback.
 */
using UnityEngine;

using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.pushNotification;

public class AndroidPushNotification : MonoBehaviour
{
	public const string UnityRegistrationMethod =
		"StoreDeviceId"; // we are making a call back to the method StoreDeviceId when the registration is done. This must not change as our plugin is expecting the same. this can be final

	private AndroidJavaObject pushService;
	private AndroidJavaObject playerActivityContext;

	private string message = "No Message yet";

	public string app42Response = string.Empty;

	private string _deviceToken = string.Empty;

	void Start()
	{
		// Keeps this object across scene loads, so the plugin's callbacks, which are addressed by
		// object name, can still find it.
		DontDestroyOnLoad(transform.gameObject);
		
		App42API.Initialize("YOUR_APP42_API_KEY",
							"YOUR_APP42_SECRET_KEY");
		// This must run before registration, because StoreDeviceId files the token under whichever
		// user is logged in at that moment.
		App42API.SetLoggedInUser("Sample Player");
		
		RegisterForPush();		
	}

	public void RegisterForPush()
	{
		object[] pluginParams = new object[] {
			"YOUR_GCM_PROJECT_NUMBER"
		};
		// The plugin receives this object's name rather than a reference, so renaming the
		// GameObject stops the callbacks from arriving.
		object[] unityParams = new object[] { "Success", gameObject.name, UnityRegistrationMethod };
		using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			playerActivityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			using(AndroidJavaClass jc = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService")){
			    if (jc != null)
			    {  
					// The plugin instance is bound to the current Unity activity, and it is given
					// the project number before it registers.
					pushService = jc.CallStatic<AndroidJavaObject>("instance", playerActivityContext);
				    pushService.Call("setProjectNo", pluginParams);
				    pushService.Call("registerForNotification", unityParams);
				}
			}    
		}
	}

	public void getLastMessage()
	{
		object[] pluginParams = new object[] { "YOUR_GCM_PROJECT_NUMBER" };
		object[] unityParams = new object[] { "Success", gameObject.name, UnityRegistrationMethod };
		
		using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			using(AndroidJavaClass jc = new AndroidJavaClass("com.shephertz.app42.android.pushservice.App42PushService"))
			{
				
			    if (jc != null)
			    {
					pushService = jc.CallStatic<AndroidJavaObject>("instance", playerActivityContext);
					
				    pushService.Call("getLastMessage");
				}
			}    
		}
	}

	public void sendPushToUser(string userName, string msg)
	{
		App42API.BuildPushNotificationService().SendPushMessageToUser(userName, msg,new App42PushCallback());
	}

	public void sendPushToAll(string msg)
	{
		App42API.BuildPushNotificationService().SendPushMessageToAll(msg,new App42PushCallback());
	}

	public void StoreDeviceId(string deviceId)
	{
		App42API.BuildPushNotificationService().StoreDeviceToken(App42API.GetLoggedInUser(), deviceId, "Android",
																 new App42PushCallback());
		_deviceToken = deviceId;
	}

	public void Success(string msg)
	{
		if(msg != null)
		{
			Debug.Log("Push Message is Here: " + msg);
			message = msg;
			app42Response = string.Empty;
		}
	}
}
