/*
 * Compile-time configuration for the App42 cloud service: the API and secret key pair, the app
 * name, description and administrator, and session, email, push channel, device, message, item,
 * review and Google project values. PageManager.Awake passes APIKey and SecretKey to the
 * ServiceAPI constructor.
 */
namespace CelebrityFramework.Utilities
{
	public static class App42Constants
	{
		public const string APIKey = "<APP42_API_KEY>" ;
		public const string SecretKey = "<APP42_SECRET_KEY>" ;

		public  const string AppName = "JaneSample" ;
		public  const string AppDescription = "contains particular social info about Jane Sample." ;
		public  const string Administrator = "Alex Doe" ;
		public  const string SessionId = "<Session Id of the User>" ;
		public  const string EmailId = "dev@studio.example" ;
		public  const string UpdateEmailId = "<Id that has to be upadated>" ;
		public  const string ChannelName = "<Enter_the_channel_name>" ;
		public  const string DeviceId = "<Enter_the_deviceId>" ;
		public  const string Message = "<Enter_the_message>" ;
		public  const string DeviceToken = "<Enter_the_deviceToken>" ;
		public  const string ItemId = "<Enter_the_itemId>" ;
		public  const string ReviewId = "<Enter_the_reviewId>" ;
		public  const string GoogleProjectNo = "<GOOGLE_PROJECT_NUMBER>" ;
		public  const string CallBackMethod = "Success";
		public  const string DeviceType ="Android";


	}
	
}
