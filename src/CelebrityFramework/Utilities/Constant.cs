/*
 * Holds the same App42 key, app, session, email, channel, device, message, item and review fields
 * as App42Constants, without the Google project, callback method and device type entries.
 * PageManager builds its client from App42Constants, not from this class.
 */
namespace CelebrityFramework.Utilities
{
	public static class Constant
	{
		public const string APIKey = "<APP42_API_KEY_2>" ;
		public const string SecretKey = "<APP42_SECRET_KEY_2>" ;

		public  const string AppName = "JohnExample" ;
		public  const string AppDescription = "contains particular social info about John Example." ;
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


	}
	
}
