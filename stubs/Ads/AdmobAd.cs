// Stand-in for the AdMob plug-in (AdmobAd), and the admob and AppLovin namespaces that MainMenu only
// names: ad services are not rebuilt, each call prints what would show.
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { SmartBanner, Standard }
	public enum AdLayout { Center, Top, AdLayoutBottom }

	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() { return instance; }

	public void LoadBannerAd(BannerAdType type, AdLayout layout) { Engine.Print("AdMob: " + type + " banner loaded (" + layout + ")"); }
	public void ShowBannerAd() { Engine.Print("AdMob: banner shown"); }
	public void HideBannerAd() { Engine.Print("AdMob: banner hidden"); }
	public void DestroyBannerAd() { Engine.Print("AdMob: banner destroyed"); }
	public void LoadInterstitialAd(bool flag) { Engine.Print("AdMob: interstitial loaded"); }
}

// A namespace crosses assemblies only with a type in it: these hold an internal placeholder each.
namespace admob {
	static class Placeholder { }
}

namespace AppLovin {
	static class Placeholder { }
}
