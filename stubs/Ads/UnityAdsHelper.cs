// Stand-in for the Unity Ads helper: ad services are not rebuilt, each call prints what would show.
using UnityEngine;

public static class UnityAdsHelper {
	public static void ShowAd() { Engine.Print("Unity Ads: ad shown"); }
}
