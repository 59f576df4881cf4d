// Stand-in for the App42 cloud SDK's entry points (App42API, ServiceAPI, App42CallBack, App42Log, exceptions).
using System;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception ex);
	}

	public static class App42API
	{
		static string _cloudFolder;
		internal static string apiKey, secretKey;
		static string _loggedInUser;

		// The folder that plays the cloud; when not set, the env var APP42_CLOUD_DIR.
		public static string CloudFolder {
			get { return _cloudFolder ?? Environment.GetEnvironmentVariable("APP42_CLOUD_DIR"); }
			set { _cloudFolder = value; }
		}

		public static void Initialize(string apiKey, string secretKey) { App42API.apiKey = apiKey; App42API.secretKey = secretKey; }
		public static void SetLoggedInUser(string user) { _loggedInUser = user; }
		public static string GetLoggedInUser() { return _loggedInUser; }
		public static gallery.AlbumService BuildAlbumService() { return new gallery.AlbumService(); }
		public static gallery.PhotoService BuildPhotoService() { return new gallery.PhotoService(); }
		public static pushNotification.PushNotificationService BuildPushNotificationService() { return new pushNotification.PushNotificationService(); }
	}

	public class ServiceAPI
	{
		readonly string _apiKey, _secretKey;

		/// <summary>
		/// The stub keeps the keys, but BuildUploadService never passes them on, and its
		/// UploadService signs nothing; the real ServiceAPI hands its keys to the services it
		/// builds.
		/// </summary>
		public ServiceAPI(string apiKey, string secretKey) { _apiKey = apiKey; _secretKey = secretKey; }
		public upload.UploadService BuildUploadService() { return new upload.UploadService(); }
	}

	public static class App42Log
	{
		internal static bool debug;

		public static void SetDebug(bool debug) { App42Log.debug = debug; }
	}

	public class App42Exception : Exception
	{
		readonly int _httpErrorCode, _appErrorCode;

		public App42Exception(string message, int httpErrorCode, int appErrorCode) : base(message) { _httpErrorCode = httpErrorCode; _appErrorCode = appErrorCode; }
		public override string ToString() { return GetType().Name + " (" + _httpErrorCode + "/" + _appErrorCode + "): " + Message; }
	}

	public class App42NotFoundException : App42Exception
	{
		public App42NotFoundException(string message, int appErrorCode) : base(message, 404, appErrorCode) { }
	}
}
