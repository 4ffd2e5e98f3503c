/*
 * Lets the player get into and out of a car, and ends a parking mission. A trigger around the car
 * records that the player is near, and the Controler.OnClicked event then calls Drive. Drive
 * switches between walking and driving by swapping cameras, canvas children, the player's parent
 * and active state, the physics pause and the engine sounds. While the car is driven, staying
 * inside an EndPoint trigger adds time to tame, which steps through a timed completion sequence.
 * Hard collisions play a crash clip only while the AudioSource that Drive toggles is enabled.
 */
using UnityEngine;
using EVP;
using UnityEngine.UI;



public class Crash : MonoBehaviour {

	GameObject carCamera;
	GameObject cnCamera;
	GameObject player;
	GameObject canvas;
	GameObject arrowHead;
	AudioSource aud;
	AudioClip crash;
	Sprite carOpen;
	Sprite carClose;
	UIController uiContol;
	/// <summary>
	/// Seconds spent inside an EndPoint trigger while driving, added once per physics step; any
	/// trigger exit and the end of the sequence reset it to 0.
	/// </summary>
	public float tame;
	/// <summary>
	/// True while the player is inside this car's trigger; Drive needs it to let the player get in.
	/// </summary>
	public bool driveable;
	/// <summary>
	/// True while the player is driving this car; Drive uses it to choose between getting in and
	/// getting out.
	/// </summary>
	public bool flagDriveable;


	void OnEnable(){
		// Engine sounds under child 5, inactive ones included, start muted until Drive unmutes
		// them.
		foreach(AudioSource a in this.gameObject.transform.GetChild(5).GetComponentsInChildren<AudioSource>(true))  {
			a.mute=true;
		}
		// Subscribing here and unsubscribing in OnDisable keeps a disabled car from reacting to
		// the drive button.
		Controler.OnClicked += Drive;
	}

	void OnDisable(){
		Controler.OnClicked -= Drive;
	}



	// Use this for initialization
	void Start () {
		
		carOpen =  Resources.Load<Sprite> ("5-04");
		carClose=  Resources.Load<Sprite> ("5-10");

		canvas = GameObject.Find ("Canvas");
		carCamera = GameObject.Find ("Ccam").transform.GetChild (0).gameObject;
		cnCamera = GameObject.Find ("CNcam").transform.GetChild (0).gameObject;
		arrowHead = GameObject.Find ("Mcam").transform.GetChild (2).gameObject;
		uiContol= GameObject.Find("UIControl").GetComponent<UIController> ();

		carCamera.SetActive (false);

		aud = this.gameObject.AddComponent<AudioSource> ();
		crash = Resources.Load ("Crash") as AudioClip;

		// The enabled state of the AudioSource that GetComponent finds is the driving switch:
		// OnCollisionEnter checks it and Drive turns it on and off.
		this.GetComponent<AudioSource>().enabled = false;
	}

	void OnCollisionEnter(Collision col) {

		// Hits from objects with these names never play the crash sound.
		if (col.gameObject.name == "Box02" || col.gameObject.name == "colider" || col.gameObject.name == "Player") {

		}

		else {
			// A relative speed of 10 or more counts as a crash: 12 plays the clip, 9.5 does not.
			if (col.relativeVelocity.magnitude >= 10.0f && this.GetComponent<AudioSource> ().enabled) {
				aud.PlayOneShot(crash);
			}
		}
	}


	void OnCollisionExit(Collision col) {
	}




	void OnTriggerEnter(Collider col ){
 
		if (col.gameObject.name == "Player") {
			driveable = true;
			player = col.gameObject;
			// Starts the animation on canvas child 7, whose sprite Drive swaps, to show that the
			// car can be entered.
			canvas.transform.GetChild (7).GetComponent<Animation> ().enabled = true;
		}	
	}


	void OnTriggerStay(Collider col ){
		// Time is counted only while this car is driven and overlaps an EndPoint-tagged trigger;
		// with a fixedDeltaTime of 0.02, 3 seconds takes 150 steps.
		if (col.gameObject.tag == "EndPoint" && flagDriveable) {
			tame = Time.fixedDeltaTime + tame;
			// From 3 to 4 seconds the completion state is applied: the prefs flag, mission panels,
			// canvas children 10 and 13, a paused body and a muted engine. It is applied again on
			// each step within that second.
			if (tame >= 3f && tame <= 4f) {
			print("MissionBossComplete");
				PlayerPrefs.SetInt ("SreeringHandel", 1); 
				uiContol.missionTriggers.gameObject.SetActive (true);
				uiContol.GetComponent<UIController>().missionComplete.SetActive (true);
				canvas.transform.GetChild(10).gameObject.SetActive (true);
				canvas.transform.GetChild(13).gameObject.SetActive (true);
				transform.GetComponent<RigidbodyPause> ().pause = true;
				foreach(AudioSource a in this.gameObject.transform.GetChild(5).GetComponentsInChildren<AudioSource>(true))  {
					a.mute=true;
				}

			}



			// From 8 to 8.9 seconds the panel on child 13 gets its Close animation flag.
			if (tame >= 8 && tame <= 8.9f) {
				canvas.transform.GetChild (13).gameObject.GetComponent<Animator> ().SetBool ("Close", true);
			}

			// At 9.4 seconds the EndPoint object is deactivated, which ends the stay, and
			// everything set at 3 seconds is undone.
			if (tame >= 9.4f) {
				PlayerPrefs.SetInt ("SreeringHandel", 0);
				col.gameObject.SetActive (false);
				tame = 0;
				canvas.transform.GetChild(10).gameObject.SetActive (false);
				canvas.transform.GetChild(13).gameObject.SetActive (false);
				transform.GetComponent<RigidbodyPause> ().pause = false;
				foreach(AudioSource a in this.gameObject.transform.GetChild(5).GetComponentsInChildren<AudioSource>(true))  {
					a.mute=false;
				}

			}
		}

	}

	void OnTriggerExit(Collider col){
		// tame resets when any collider leaves, not only an EndPoint.
		tame = 0;
		if (col.gameObject.name == "Player") {
			driveable = false;
			canvas.transform.GetChild (7).GetComponent<Animation> ().enabled = false;
			canvas.transform.GetChild (7).localScale = new Vector3 (1f, 1f, 1f);
		}

	}



	void Drive(){
		// Getting in happens only when the player is in range and not already driving.
		if (driveable && !flagDriveable) {
			print (this.gameObject.name + " Car is driveable");
			canvas.transform.GetChild (7).GetComponent<Animation> ().enabled = false;
			canvas.transform.GetChild (7).transform.localScale = new Vector3 (1f, 1f, 1f);
			canvas.transform.GetChild (0).gameObject.SetActive (false);
			canvas.transform.GetChild (1).gameObject.SetActive (false);
			canvas.transform.GetChild (2).gameObject.SetActive (true);
			canvas.transform.GetChild (3).gameObject.SetActive (true);
			canvas.transform.GetChild (4).gameObject.SetActive (true);
			// The extra controls on children 5 and 6 appear only when CarControl is 2.
			if (PlayerPrefs.GetInt ("CarControl") == 2) {
				canvas.transform.GetChild (5).gameObject.SetActive (true);
				canvas.transform.GetChild (6).gameObject.SetActive (true);
			}
			cnCamera.SetActive (false); 
			canvas.transform.GetChild (7).GetComponent<Image> ().overrideSprite = carOpen;
			PlayerPrefs.SetString ("CarName", gameObject.name);
			carCamera.SetActive (true);

			cnCamera.SetActive (false);
			transform.GetComponent<RigidbodyPause> ().pause = false;
			// Parenting and hiding the player makes it ride along with the car, so getting out
			// later leaves it where the car stopped.
			player.transform.parent = transform;
			player.SetActive (false);
			flagDriveable = true;
			arrowHead.SetActive (true);
	
			foreach(AudioSource a in this.gameObject.transform.GetChild(5).GetComponentsInChildren<AudioSource>(true))  {
				a.mute=false;
			}
			this.GetComponent<AudioSource> ().enabled = true;
			this.transform.GetChild(7).gameObject.SetActive (true);
		
		} 

		else if(flagDriveable) {
			// Getting out runs whenever the car is driven, whatever driveable says; canvas child 1
			// comes back only if the player's Controler has a weapon.
			canvas.transform.GetChild (0).gameObject.SetActive (true);
			if (player.GetComponent<Controler> ().weapon) {
				canvas.transform.GetChild (1).gameObject.SetActive (true);
			}
			canvas.transform.GetChild (2).gameObject.SetActive (false);
			canvas.transform.GetChild (3).gameObject.SetActive (false);
			canvas.transform.GetChild (4).gameObject.SetActive (false);
			canvas.transform.GetChild (5).gameObject.SetActive (false);
			canvas.transform.GetChild (6).gameObject.SetActive (false);
			cnCamera.SetActive (true); 

			canvas.transform.GetChild (7).GetComponent<Image> ().overrideSprite = carClose;
			flagDriveable = false;
			arrowHead.SetActive (false);
			player.transform.parent = null;
			player.SetActive (true);
			carCamera.SetActive (false);
			cnCamera.SetActive (true);
			driveable = false;
			transform.GetComponent<RigidbodyPause> ().pause = true;
			foreach(AudioSource a in this.gameObject.transform.GetChild(5).GetComponentsInChildren<AudioSource>(true))  {
				a.mute=true;
			}
			this.GetComponent<AudioSource> ().enabled = false;
			this.transform.GetChild(7).gameObject.SetActive (false);

			// Keeps only the yaw, so the player stands upright even if the car was tilted.
			player.transform.localEulerAngles = new Vector3(0f, player.transform.eulerAngles.y, 0f);
		}



	}


}
