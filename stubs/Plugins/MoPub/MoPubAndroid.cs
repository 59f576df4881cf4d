// Stand-in for the MoPub Android ad plug-in's calls: banner requests and banner size.
using UnityEngine;

public enum MoPubAdPlacement { BottomCenter }

public static class MoPubAndroid
{
	public static string bannerAdUnitId;
	public static MoPubAdPlacement bannerPlacement;
	public static bool bannerShown;
	public static int bannerWidth, bannerHeight;

	// Asks for a banner; it loads (or fails, for an empty ad unit id) on a later frame through MoPubAndroidManager's events.
	public static void createBanner(string adUnitId, MoPubAdPlacement position)
	{
		Debug.Log("[MoPub] createBanner " + adUnitId + " at " + position);
		bannerAdUnitId = adUnitId;
		bannerPlacement = position;
		MoPubAndroidManager.Request(!string.IsNullOrEmpty(adUnitId));
	}

	public static void SetBannerSize(int width, int height)
	{
		Debug.Log("[MoPub] SetBannerSize " + width + "x" + height);
		bannerWidth = width;
		bannerHeight = height;
	}
}
