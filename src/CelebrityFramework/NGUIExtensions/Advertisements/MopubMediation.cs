using UnityEngine;
using CelebrityFramework.BaseClasses;

namespace CelebrityFramework.NGUIExtensions.Advertisements
{
	/// <summary>
	/// Requests the MoPub banner: the first one at Start, later ones when AdSizeAdjust sees a failure.
	/// </summary>
	public class MopubMediation : Singleton<MopubMediation>
	{
		//################################################## ACCESSIBLE FIELDS WITH EDITOR
		[SerializeField]
		private string _bannerAdUnitId;

		[SerializeField]
		private MoPubAdPlacement _bannerPlacement = MoPubAdPlacement.BottomCenter;

		//################################################## PROTECTED METHODS
		protected MopubMediation() {}

		//################################################## PUBLIC METHODS
		public void RequestBannerAd()
		{
			MoPubAndroid.createBanner(_bannerAdUnitId, _bannerPlacement);
		}

		//################################################## PRIVATE MONOBEHAVIOUR METHODS
		private void Start()
		{
			RequestBannerAd();
		}
	}
}
