/*
 * Runs the end-of-level screen. Start reads Condition: 1 shows the panel with stars and the rate
 * prompt, and 2 shows the other panel with the lose sound. Each outcome is counted so that every
 * third result shows an interstitial ad, and other results load an ad instead. The buttons play a
 * click, hide any ad under adCamera, show loading and load a scene. Next also advances the level
 * preferences and picks a car.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class GameOver : MonoBehaviour {

	public GameObject loading;
	public GameObject rateUs;
	public GameObject adCamera;
	public AudioClip gameLoseSound;
	private AudioSource aud;
	AudioClip click;

	// Use this for initialization
	void Start () {
		click = Resources.Load ("Click") as AudioClip;
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.AdLayoutBottom);
		AdmobAd.Instance().ShowBannerAd();

		aud = GetComponent<AudioSource> ();
	
		// Child 5 of the first panel is hidden when LevelCondition is 20, the highest level Next
		// unlocks.
		if(PlayerPrefs.GetInt("LevelCondition") == 20){
		transform.GetChild (0).transform.GetChild(0).transform.GetChild(5).gameObject.SetActive (false);
		}
		else{
			transform.GetChild (0).transform.GetChild(0).transform.GetChild(5).gameObject.SetActive (true);
		}

		Debug.Log (PlayerPrefs.GetInt("LevelCondition") +" This is the LevelCondition in gameover");
		Debug.Log (PlayerPrefs.GetInt("UnlockedLevel") +" This is the UnlockedLevel in gameover");
		if (PlayerPrefs.GetInt ("Condition") == 1) {
			if (PlayerPrefs.GetInt ("RateUs") == 0) {
				rateUs.SetActive (true);
			}
			transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("StarCondition") == 1) {
				transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("StarCondition") == 2) {
				transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			} else if (PlayerPrefs.GetInt ("StarCondition") == 3) {
				transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).gameObject.SetActive (true);
			}
			// On the third result the counter resets to 0 and an interstitial is shown; otherwise
			// an interstitial is loaded, here only when AdColony is 1.
			PlayerPrefs.SetInt ("CBGameOver", PlayerPrefs.GetInt ("CBGameOver") + 1);
			if (PlayerPrefs.GetInt("CBGameOver")==3) {
				PlayerPrefs.SetInt ("CBGameOver", 0);
				Chartboost.showInterstitial (CBLocation.Default);
			} else if (PlayerPrefs.GetInt ("AdColony") == 1) {
				AdmobAd.Instance().LoadInterstitialAd(false);
			}
		}
		if (PlayerPrefs.GetInt ("Condition") == 2) {
			transform.GetChild (0).transform.GetChild (1).gameObject.SetActive (true);
			aud.PlayOneShot(gameLoseSound);

			// Results in the other branch are counted the same way, but an interstitial is loaded
			// after every result that is not the third.
			PlayerPrefs.SetInt ("ACGameOver", PlayerPrefs.GetInt ("ACGameOver") + 1);
		
		if (PlayerPrefs.GetInt("ACGameOver")==3) {
				PlayerPrefs.SetInt ("ACGameOver", 0);

				Chartboost.showInterstitial (CBLocation.Default);
			} 
			else {
				AdmobAd.Instance().LoadInterstitialAd(false);
				}

		}
	}

	public void MainMenu(){
		// adCamera's first child is hidden only when it has one, and in MainMenu the click plays
		// only in that case.
		if (adCamera.transform.childCount != 0) {
			tun ();
			adCamera.transform.GetChild (0).gameObject.SetActive (false);
		}
		loading.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}

	public void Restart(){
		tun ();
		loading.SetActive (true);
		if (adCamera.transform.childCount != 0) {
			adCamera.transform.GetChild (0).gameObject.SetActive (false);
		}
		Application.LoadLevel ("Level1");
	}

	public void Next(){
		tun ();
		// The video ad plays once, because AdColony stays 1 until Loading.Start resets it.
		if (PlayerPrefs.GetInt ("AdColony") == 0) {
		UnityAdsHelper.ShowAd ();
		PlayerPrefs.SetInt ("AdColony", 1);
		}
		if (adCamera.transform.childCount != 0) {
			adCamera.transform.GetChild (0).gameObject.SetActive (false);
		}
		loading.SetActive (true);
		// Replaying the newest level unlocks the next one, up to 20; replaying an older level only
		// moves LevelCondition forward. Level 5 of 5 gives 6 and 6, while level 3 of 5 gives 4 and
		// leaves 5.
		if (PlayerPrefs.GetInt ("LevelCondition") == PlayerPrefs.GetInt ("UnlockedLevel")) {
			if (PlayerPrefs.GetInt ("UnlockedLevel") < 20) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
				PlayerPrefs.SetInt ("LevelCondition", PlayerPrefs.GetInt ("LevelCondition") + 1);
		

			}
		} else if(PlayerPrefs.GetInt("LevelCondition") < PlayerPrefs.GetInt("UnlockedLevel")){
			PlayerPrefs.SetInt ("LevelCondition", PlayerPrefs.GetInt ("LevelCondition") + 1);
		}
		// The checks run in order, so above 15 the second write wins and SelectedCar is 3.
		if (PlayerPrefs.GetInt ("UnlockedLevel") > 10) {
			PlayerPrefs.SetInt ("SelectedCar", 2);
		}
		if (PlayerPrefs.GetInt ("UnlockedLevel") > 15) {
			PlayerPrefs.SetInt ("SelectedCar", 3);
		}
		Debug.Log (PlayerPrefs.GetInt("LevelCondition") +" This is the Next in gameover");

		Application.LoadLevel ("Level1");
	}

	public void Facebook(){
		tun ();
		Application.OpenURL ("https://www.facebook.com/examplestudio");
		rateUs.GetComponent<Animation> ().CrossFade ("Rate Us Go");
		// Setting RateUs to 1 keeps Start from showing the prompt again; Cross only hides it.
		PlayerPrefs.SetInt ("RateUs",1);
	}

	public void GooglePlay(){
		tun ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
		rateUs.GetComponent<Animation> ().CrossFade ("Rate Us Go");
		PlayerPrefs.SetInt ("RateUs",1);
	}

	public void Cross(){
		tun ();
		rateUs.GetComponent<Animation> ().CrossFade ("Rate Us Go");

	}

	public void tun(){
		aud.PlayOneShot (click);
	}
}
