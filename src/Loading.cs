/*
 * Resets the ad counters and flags at startup and keeps the screen awake; LoadingBarMoment loads
 * the main menu.
 */
using UnityEngine;
using UnityEngine.UI;


public class Loading : MonoBehaviour {

	public void LoadingBarMoment(){
		Application.LoadLevel ("MainMenu");
		print ("Main Menu");
	}

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("LevelCB", 0);
		PlayerPrefs.SetInt ("CBGameOver", 0);
		PlayerPrefs.SetInt ("ACGameOver", 0);
		PlayerPrefs.SetInt ("AdColony",0);
	
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
}
