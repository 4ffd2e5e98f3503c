using UnityEngine;

public class GameBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this scene up for 5 seconds, then loads Splash.
		Invoke ("LoadSplash", 5f);
	}

	void LoadSplash(){
		Application.LoadLevel ("Splash");
	}
}
