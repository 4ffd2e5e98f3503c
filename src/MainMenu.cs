/*
 * Runs the main menu. On start it loads a click sound and two sound-toggle sprites, requests ads,
 * and restores the saved sound state. UI buttons call the public methods, which play a click
 * through tun and then switch panels, save settings in PlayerPrefs, load a level or quit. Sound
 * state lives in the PlayerPrefs key Sound, where 0 means on.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using AppLovin;
using admob;

public class MainMenu : MonoBehaviour {

	public GameObject sou;

	public GameObject loading;

	public GameObject steering;
	public GameObject tilt;
	public GameObject button;

	public GameObject quit;

	AudioSource aud;
	AudioClip click;

	Sprite soundr;
	Sprite muter;

	// Use this for initialization
	void Start () {
		// aud must be set here before any button calls tun, because tun plays through it.
		aud = GetComponent<AudioSource> ();
		click = Resources.Load ("Click") as AudioClip;

		soundr = Resources.Load<Sprite>("04-04");
		muter = Resources.Load<Sprite>("04-03");

		//for chartboost
		Chartboost.cacheInterstitial(CBLocation.Default);

		//for admob
		AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Center);
		AdmobAd.Instance().ShowBannerAd ();

		//for Unity Ad
		UnityAdsHelper.ShowAd ();

		// A missing Sound key reads as 0, so sound starts on by default; pause and volume are both
		// set so the listener matches the icon.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			sou.GetComponent<Image> ().overrideSprite = soundr;
			AudioListener.pause = false;
			AudioListener.volume = 1f;
		} else {
			sou.GetComponent<Image> ().overrideSprite = muter;
			AudioListener.pause = true;
			AudioListener.volume = 0f;
		}
	}

	void Update(){
		// Escape opens the quit confirmation; Yes then quits and No hides it again.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			tun ();
			quit.SetActive(true);
		}
	}

	public void Play(){
		tun ();
		loading.SetActive (true);
		// A DemoScene value of 0, which includes an unset key, loads Level3; any other value loads
		// Level1.
		if (PlayerPrefs.GetInt ("DemoScene") == 0) {
			Application.LoadLevel ("Level3");
		} else {
			Application.LoadLevel ("Level1");
		}
	}

	public void MoreGames(){
		tun ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Northwind+Apps");
	}

	public void Sound(){
		// Flips the stored flag, the listener state and the icon together; the click is only
		// played in the unmuting branch.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			PlayerPrefs.SetInt ("Sound", 1);
			AudioListener.pause = true;
			AudioListener.volume = 0f;
			sou.GetComponent<Image> ().overrideSprite = muter;
		} else {
			tun ();
			PlayerPrefs.SetInt ("Sound", 0);
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			sou.GetComponent<Image> ().overrideSprite = soundr;
		}
	}

	public void Setting(){
		tun ();
		// The settings panel is taken to be this object's second child, so reordering children in
		// the hierarchy changes what opens.
		transform.GetChild (1).gameObject.SetActive (true);
	}

	public void SettingClose(){
		tun ();
		transform.GetChild (1).gameObject.SetActive (false);
	}

	public void Steering(){
		tun ();
		// CarControl stores 0 for steering, 1 for tilt and 2 for buttons; each of these three
		// methods shows only its own panel.
		PlayerPrefs.SetInt ("CarControl",0);
		steering.SetActive (true);
		tilt.SetActive (false);
		button.SetActive (false);
	}

	public void Telt(){
		tun ();
		PlayerPrefs.SetInt ("CarControl", 1);
		steering.SetActive (false);
		tilt.SetActive (true);
		button.SetActive (false);
	}

	public void ButtonContol(){
		tun ();
		PlayerPrefs.SetInt ("CarControl", 2);
		steering.SetActive (false);
		tilt.SetActive (false);
		button.SetActive (true);
	}

	public void Yes(){
		tun ();
		Application.Quit ();
	}

	public void No(){
		tun ();
		quit.SetActive (false);
	}

	/// <summary>
	/// PlayOneShot lets rapid clicks overlap instead of cutting each other off.
	/// </summary>
	public void tun(){
		aud.PlayOneShot (click);
	}

	public void Facebook(){
		Application.OpenURL ("https://www.facebook.com/wellario");
	}

	public void PlayStore(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.tellavel.SecurityGuardian.ParisAttack");
	}
}
