// Stand-in for the ad service: no ad is shown, it prints where an interstitial would show, and it
// hands out a placeholder address for the game's store page.
using UnityEngine;

public static class AdNetwork
{
	public static void showAdMobInterstitial()
	{
		Debug.Log("AdNetwork: an interstitial would show here");
	}

	public static string RateUsLink()
	{
		return "https://play.google.com/store/apps/details?id=com.example.roadconstruction";
	}
}
