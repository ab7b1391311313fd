// Stand-in for the AdMob Android plugin: each call prints a line; it keeps the banners shown and whether an interstitial is ready.
using System.Collections.Generic;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter, BottomCenter }

public static class AdMobAndroid
{
	/// <summary>
	/// Where the banners now shown are.
	/// </summary>
	public static readonly List<AdMobAdPlacement> banners = new List<AdMobAdPlacement>();
	static bool interstitialReady;

	public static void init(string publisherId)
	{
		Debug.Log("AdMob: init " + publisherId);
	}

	public static void createBanner(string adUnitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		banners.Add(placement);
		Debug.Log("AdMob: " + type + " banner at " + placement);
	}

	public static void destroyBanner()
	{
		banners.Clear();
		Debug.Log("AdMob: banners removed");
	}

	public static void requestInterstital(string adUnitId)
	{
		interstitialReady = true;
		Debug.Log("AdMob: interstitial requested");
	}

	public static bool isInterstitalReady()
	{
		Debug.Log("AdMob: interstitial ready: " + interstitialReady);
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		interstitialReady = false;
		Debug.Log("AdMob: interstitial shown");
	}
}
