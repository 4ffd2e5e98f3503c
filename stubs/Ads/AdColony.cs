// Stand-in for the AdColony SDK (AdColony, ADCAdManager): ad services are not rebuilt, each call prints
// what would show.
using UnityEngine;

public static class AdColony {
	public static void ShowVideoAd(string zoneId) { Engine.Print("AdColony: video ad shown (" + zoneId + ")"); }
}

public static class ADCAdManager {
	public static string zoneID = "default";
}
