// Stand-in for the Chartboost ad SDK: ad services are not rebuilt, each call prints what would show.
using UnityEngine;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost {
		public static void cacheInterstitial(CBLocation location) { Engine.Print("Chartboost: interstitial cached (" + location + ")"); }
		public static void showInterstitial(CBLocation location) { Engine.Print("Chartboost: interstitial shown (" + location + ")"); }
	}
}
