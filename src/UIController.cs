using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

/// <summary>
/// Turns touch and tilt input into the PlayerPrefs keys "Race", "steer", "Break" and "Boost"
/// instead of calling the car directly, and runs pause, sound and the mission dialogs.
/// </summary>
public class UIController : MonoBehaviour {
	public GameObject bossPlace;   //For Accessing Boss game Object
	public GameObject packageDelivery;   //For Accessing packageDelivery game Object
	public GameObject enemyGroup;   //For Accessing enemyGroup game Object
	public GameObject tempCar;

	public GameObject canvas;  //For Accesing Canvas
	public GameObject gameObjectToBeDisable;  
	public GameObject missionTriggers;

	private Sprite playGame;  //Play Game image
	private Sprite pauseGame;  //Pause Game Image
	public GameObject ragDoll;  
	public GameObject player;  
	public GameObject sou;  // For focusing on the Sound Button
	private Sprite soundr;   //For setting the image of the Sound Button
	private Sprite muter;

	public GameObject missionInformation;  //For focusing on the Mission Information Canvas
	public GameObject yourMission;   //For focusing on the your Mission Completed Canvas
	public GameObject missionComplete; 
	public GameObject empty;   //This is a empty Game Object and is a child of canvas use to disable Game objects which are not visible
	public GameObject time;

	public GameObject health;  //Access for health Game Object
	public GameObject pauseButton;   //Access to pause Button
	public GameObject loadingDialouge;    //Access to the loading Dialouge
	public GameObject blurBackground;  
	 
	bool pointerUp; 
	bool pointerDown; 
	bool pointerLeft; 
	bool pointerRight; 
	bool pointerBreak;
	bool pointerBoost;
	
	public AudioSource aud;  //For playing sound on button click
	private AudioClip click;

	public bool tilt;  //For controling cars through mobile tilt which will be set from level selection screen
	public bool button;  //For controling cars through arrows which will be set from level selection screen
	public bool steering;  //For controling cars through steering wheel which will be set from level selection screen
	public bool drive;   //This bools are Used in Demo Mode
	
	public float turn;
	public Sprite pau;
	public Sprite pla;
	public GameObject pauseDialouge;  //Dialougebox of Pause Button
	public GameObject cn;  

	public Text text;
	public Text text2;
	public Animator missionInformationAnim;  //For Animation of Mission Dialougebox
	public int p;
		 	
	void OnEnable ()
	{
		// The event is static, so every subscribe here needs the matching removal in OnDisable, or
		// a disabled controller would keep receiving it.
		EnemyControler.CloseDialougeEvent+=WaitAndClose;  //On enable we attach the the put an event 
													//on the call back of WaitAndClose
	}
	
	void OnDisable ()
	{
		EnemyControler.CloseDialougeEvent-=WaitAndClose;    //On Disable we remove the event from call back
	}

	void Start () {
		soundr=Resources.Load<Sprite>("sound-02");// Loading Resource for sound images
		muter=Resources.Load<Sprite>("sound-01");

		// A "Sound" value of 0 means sound on and any other value means muted. A missing key reads
		// as 0, so sound starts on.
		if(PlayerPrefs.GetInt("Sound")==0){  //Setting Sound in Game by Player  Prefrences
			
			sou.GetComponent<Image>().overrideSprite=soundr;

			AudioListener.pause=false;
			AudioListener.volume=1;
		}
		else{
			
			sou.GetComponent<Image>().overrideSprite=muter;

			AudioListener.pause=true;
			AudioListener.volume=0;	
		}
		Chartboost.showInterstitial(CBLocation.Default);
		AdmobAd.Instance().HideBannerAd();   //Hiding the Banner Ad on entering In-Game
		AdmobAd.Instance().DestroyBannerAd();
		
		// Clears the control keys left by an earlier scene, so the car does not start out
		// steering, accelerating or boosting.
		PlayerPrefs.SetInt("Aim",0);
		PlayerPrefs.SetInt("SreeringHandel",0);
		PlayerPrefs.SetInt("FireButton",0);
		
		PlayerPrefs.SetFloat("Race",0);   // Setting the PlayerPrefences of 
		PlayerPrefs.SetFloat("steer",0);  // Controlling for using them on any 
		PlayerPrefs.SetFloat("Break",0);  // device 
		PlayerPrefs.SetFloat("Boost",0);  
		
		canvas=GameObject.Find("Canvas");

		ragDoll=GameObject.Find("RagDoll");   // Finding the game Objects in the Scene
		missionTriggers=GameObject.Find("MissionTriggers");
		
	
		// These indices follow the order of the Canvas children. Reordering the hierarchy makes
		// them point at the wrong objects. Index 16 is also used in YourMissionOk.
		time=canvas.transform.GetChild(8).gameObject; 	// Accesing the UI components in the canvas according to needs
		health=canvas.transform.GetChild(9).gameObject;
		blurBackground=canvas.transform.GetChild(10).gameObject;  		//for mission screen comments
		missionInformation=canvas.transform.GetChild(11).gameObject;	//for mission screen comments
		yourMission=canvas.transform.GetChild(12).gameObject;
		missionComplete=canvas.transform.GetChild(13).gameObject;
		empty=canvas.transform.GetChild(14).gameObject;
		pauseButton=canvas.transform.GetChild(16).gameObject;
		loadingDialouge=canvas.transform.GetChild(17).gameObject;
		
		text=missionInformation.transform.GetChild(2).GetComponent<Text>();  // This Text is for Mission Information 
		text2=yourMission.transform.GetChild(1).GetComponent<Text>();  // This Text is for Missoin
		
		playGame=Resources.Load<Sprite>("5-11");  //Loading Resource for pausing and playing button
		pauseGame=Resources.Load<Sprite>("5-09");

		// 0 is steering, 1 is tilt and 2 is buttons. A missing key reads as 0, so steering is the
		// default. Any other value leaves the inspector flags as they are.
		if(PlayerPrefs.GetInt("CarControl")==0)  // This is the Steering M,odel of Game
		{
			steering=true;
		}
		else if(PlayerPrefs.GetInt("CarControl")==1)
		{
			tilt=true;
		}
		else if(PlayerPrefs.GetInt("CarControl")==2)
		{
			button=true;
		}
		
		// Checked in the order button, steering, tilt, so only the first flag that is set takes
		// effect.
		if(drive)  // Setting Up Tilt And Steering Controls
		{
			if(button)
			{
				transform.GetChild(3).gameObject.SetActive(true);
				transform.GetChild(4).gameObject.SetActive(true);
				tilt=false;
				GameObject.Find("Steering Camera").gameObject.SetActive(false);
			}

			else if(steering)
			{
				GameObject.Find("Steering Camera").gameObject.SetActive(true);
				transform.GetChild(3).gameObject.SetActive(false);
				transform.GetChild(4).gameObject.SetActive(false);
				tilt=false;
				button=false;
			}

			else if(tilt)
			{
				GameObject.Find("Steering Camera").gameObject.SetActive(false);
				transform.GetChild(3).gameObject.SetActive(false);
				transform.GetChild(4).gameObject.SetActive(false);
				button=false;

			}
		}

	}



	/// <summary>
	/// A held button writes its value again every frame. Only the pointer-up handlers reset it. The
	/// calls run in this order, so when Up and Break are both held, Break's Race=0 wins.
	/// </summary>
	void Update () {

		if(pointerUp)  //Arrow Control Directions for Move Up
			Up();
		if(pointerDown)   //Arrow Control Directions for Move Down
			Down();
		if(pointerLeft)   //Arrow Control Directions for Move left
			Left();
		if(pointerRight)   //Arrow Control Directions for Move right
			Right();
		if(pointerBreak)
			Break();   //Arrow Control Directions for Breaking
		if(pointerBoost)
			Boost();    //Arrow Control Directions for Boosting


		if(tilt)   //For Mobile If Device is tilted
		Accelerometer();
	}

	public void Up(){   // Setting the prefrences for controlling on mobile
		PlayerPrefs.SetFloat("Race",1);
	}

	public void Down(){   // Setting the prefrences for controlling on mobile
		PlayerPrefs.SetFloat("Race",-1);
	}

	public void Left(){   // Setting the prefrences for controlling on mobile
		PlayerPrefs.SetFloat("steer",-1);
	}

	public void Right(){   // Setting the prefrences for controlling on mobile
		PlayerPrefs.SetFloat("steer",1);
	}

	/// <summary>
	/// Also zeroes Race, so the brake cancels throttle written earlier in the same frame.
	/// </summary>
	public void Break(){   // Setting the prefrences for controlling on mobile
		PlayerPrefs.SetFloat("Race",0);
		PlayerPrefs.SetFloat("Break",1);
	}

	public void Boost(){   // Setting the prefrences for controlling on mobile
		PlayerPrefs.SetFloat("Boost",1);
	}


	public void OnPointerDown_Up(){  ///Controlling Character on Android
		pointerUp = true;
	}
	
	public void OnPointerUp_Up(){  ///Controlling Character on Android
		PlayerPrefs.SetFloat("Race",0);
		pointerUp = false;
	}

	public void OnPointerDown_Down(){  ///Controlling Character on Android
		pointerDown = true;
	}
	
	public void OnPointerUp_Down(){  ///Controlling Character on Android
		PlayerPrefs.SetFloat("Race",0);
		pointerDown = false;
	}

	public void OnPointerDown_Left(){  ///Controlling Character on Android
		pointerLeft = true;
	}
	
	public void OnPointerUp_Left(){  ///Controlling Character on Android
		// Keeps steering if the opposite arrow is still held. With both held, Right runs after
		// Left in Update, so steer ends at 1.
		if(!pointerRight)
			PlayerPrefs.SetFloat("steer",0);
		pointerLeft = false;
	}

	public void OnPointerDown_Right(){  ///Controlling Character on Android
		pointerRight = true;
	}
	
	public void OnPointerUp_Right(){  ///Controlling Character on Android
		if(!pointerLeft)
			PlayerPrefs.SetFloat("steer",0);
		pointerRight = false;
	}

	public void OnPointerDown_Break(){
		pointerBreak=true;
	}

	public void OnPointerUp_Break(){
		PlayerPrefs.SetFloat("Break",0);
		pointerBreak=false;
	}
	
	public void OnPointerDown_Boost(){
		pointerBoost=true;
	}
	
	public void OnPointerUp_Boost(){
		PlayerPrefs.SetFloat("Boost",0);
		pointerBoost=false;
	}	

	/// <summary>
	/// Dead zone of ±0.1, and the result is capped at ±1. For example, x=0.05 gives 0, x=0.4 gives
	/// 0.4 and x=1.3 gives 1.
	/// </summary>
	public void Accelerometer(){  ///Controlling Character on Android

		if(Input.acceleration.x>0.1){
			turn=Input.acceleration.x;
			turn=Mathf.Clamp(turn,0.1f,1f);
			PlayerPrefs.SetFloat("steer",turn);
		}

		else if(Input.acceleration.x<-0.1){
			
			turn=Input.acceleration.x;
			turn=Mathf.Clamp(turn,-1f,-0.1f);
			PlayerPrefs.SetFloat("steer",turn);
		}

		else{
			PlayerPrefs.SetFloat("steer",0);
		}

	}

	public void Paue(){  // Pausing the game and activating Pause Canvas
			// p is 0 while playing and 1 while paused, so this one handler toggles between the
			// two.
			if(p==0){

				// Alternates ad networks on each pause. "u" shows Unity Ads and stores "ac". Any
				// other value shows AdColony and stores "u".
				if(PlayerPrefs.GetString("Pause")=="u"){
					UnityAdsHelper.ShowAd();
					PlayerPrefs.SetString("Pause","ac");
					print(PlayerPrefs.GetString("Pause"));
				}
				else{
					AdColony.ShowVideoAd(ADCAdManager.zoneID);
					PlayerPrefs.SetString("Pause","u");
					print(PlayerPrefs.GetString("Pause"));
				}

				PlayerPrefs.SetInt("Aim",1);
				PlayerPrefs.SetInt("SreeringHandel",1);
				
				pauseDialouge.SetActive(true);
				pauseButton.GetComponent<Image>().overrideSprite=playGame;
				pauseButton.SetActive(false);
				// timeScale is set to 0 only after 0.5 s, so the open animation can play first.
				// Invoke runs on scaled time, so it has to be scheduled before time stops.
				Invoke("OpenAnimationTime",0.5f);
				p=1;
			}

			else{
				PlayerPrefs.SetInt("Aim",0);
				PlayerPrefs.SetInt("SreeringHandel",0);
				
				pauseDialouge.transform.GetChild(0).GetComponent<Animator>().SetBool("Close",true);
				pauseButton.GetComponent<Image>().overrideSprite=pauseGame;
				pauseButton.SetActive(false);
				Invoke("CloseAnimationTime",0.5f);

				// Time must run again for the CloseAnimationTime Invoke to fire.
				Time.timeScale=1;
				p=0;

				// Audio comes back only when the player's sound setting is on.
				if(PlayerPrefs.GetInt("Sound")==0){
					AudioListener.pause=false;
					AudioListener.volume=1;
				}
			}
	}

	void CloseAnimationTime(){  //For setting active pause Dialouge
		
		pauseDialouge.SetActive(false);
		pauseButton.SetActive(true);

	}

	void OpenAnimationTime(){  //For setting active pause Dialouge
		AudioListener.pause=true;
		AudioListener.volume=0;
		pauseButton.SetActive(true);
		Time.timeScale=0;
	}

	public void MainMenu(){  //For Loading Main Menu Called on Click
		
		Time.timeScale=1;
		
		Loading(); // loading sceen after main menu button is clicked
		
		Application.LoadLevel("MainMenu");
	
	}

	public void Restart(){  //For Restarting The level called on Button Click
	
		if(PlayerPrefs.GetInt("Sound")==0){   // Setting Sound after Pausing is Done
			AudioListener.pause=false;
			AudioListener.volume=1;
		}
		
		Time.timeScale=1;
		
		Loading();   // loading sceen after restart button is clicked
		Application.LoadLevel("Level1");
	}

	void Loading(){   // loading scene
				// Assumes the last Canvas child is the loading screen.
				int a=canvas.transform.childCount;

				a--;

				canvas.transform.GetChild(a).gameObject.SetActive(true);
				
		}

	public void Accept(){

		if(missionInformationAnim!=null){   //For Accept or Deny Button We have a dialouge box It doesnt have a direct 
												//method of closing It so for Closing it we have to use a state machine 
												// which is basically automatic So whne We Close We need a booleon Value
												
			missionInformationAnim.SetBool("Close",true);   // for Closing the dialouge box and this method is present in Anim
															//This method is used in Most of the dialouge box present in the game
		}
		
		gameObjectToBeDisable=missionInformation;    // Using this variable to call other Event or Method
		// The 0.5 s delays match the close animation length used by the dialogs.
		Invoke("DisableObjects",0.5f);				 // Invoke so that Animation is processed
		
		yourMission.SetActive(true);   // After Mission Information Dialouge closes Mission Dialouge switches On 
		
		// Freezes the game while the mission dialog is shown. YourMissionOk restores time.
		Invoke("StopTime",0.5f);
		
	}

	public void Deny(){

		if(missionInformationAnim!=null  && missionInformation.activeInHierarchy==true){
			missionInformationAnim.SetBool("Close",true);
		}
		gameObjectToBeDisable=missionInformation;
		Invoke("DisableObjects",0.5f);
		Invoke("DisableBlur",0.5f);
		
	}

	void DisableObjects(){
	
		if(gameObjectToBeDisable!=null){  // This is used for Closing or disabling any object 
			gameObjectToBeDisable.SetActive(false); // that required that particular gameObject is passed in 
			//						It will be disable
		}
		
		else
			// If game object is not being passed then we will get this error
			Debug.LogError("gameObjectToBeDisable is null");
	}

	void DisableBlur(){   //At the time of closing we need to disbale the blurbackground
		missionComplete.GetComponent<Animator>().SetBool("Close",false);
		missionComplete.gameObject.SetActive(false);  // This method Closes the Missoin Complete Dialouge Box
		
		blurBackground.SetActive(false);  // This method Closes the Blur Background  Dialouge Box
	}

	public void YourMissionOk(){
		
		// Must come before the Invokes below. With timeScale at 0 they would never fire.
		Time.timeScale=1;
		CancelInvoke("StopTime");   // a confirm within 0.5 s of Accept would otherwise stop time again

		yourMission.GetComponent<Animator>().SetBool("Close",true);
		
		missionTriggers.SetActive(false);  // Here we can disable missoin Triggers
	
		// A shared field. A second call within 0.5 s replaces the target, and both pending
		// DisableObjects calls then act on the newer object.
		gameObjectToBeDisable=yourMission; 
		
		Invoke("DisableObjects",0.5f);
		Invoke("DisableBlur",0.5f);
		
		PlayerPrefs.SetInt("Aim",0);
		canvas.transform.GetChild(16).gameObject.SetActive(true);  // Here we can set our Pause button Active
		
		// Here we can set the game for our variation of missions
		// as we are currently using 3 missions so we have 3 variables in our playerPrefrences
		// for reseting or Controling the missions that should appear for the particular level
		
		if(PlayerPrefs.GetInt("Mission")==0)  // Mission have 3 Variations
		{
			// The integer Random.Range excludes its maximum, so this picks child 0 to 15 and needs
			// at least 16 children. The branches below need 15 and 17.
			bossPlace.transform.GetChild(Random.Range(0,16)).gameObject.SetActive(true);
			canvas.transform.GetChild(7).GetComponent<Animation>().enabled=true;
		}

		else if(PlayerPrefs.GetInt("Mission")==1)
		{
			packageDelivery.transform.GetChild(Random.Range(0,15)).gameObject.SetActive(true);
		}
		
		else if(PlayerPrefs.GetInt("Mission")==2)
		{
			enemyGroup.transform.GetChild(Random.Range(0,17)).gameObject.SetActive(true);
			if(player.GetComponent<Controler>().weapon==false)   // Setting the weapons if the player does not have them
			{
			canvas.transform.GetChild(0).GetComponent<Animation>().enabled=true;
			}
		}
		
		PlayerPrefs.SetInt("Demo",1); // for Accessing Increasing CrimeCount and showcasing the Mission Complete which Decides the Required startegy


}
	void StopTime(){
		Time.timeScale=0;
	}

	void MissionCompleteClose(){
	
		missionComplete.GetComponent<Animator>().SetBool("Close",true);// This method Closes the Missoin Complete Dialouge Box
		
		Invoke("DisableBlur",0.5f);// Here We Close the Blur Background 
		
	}

	void WaitAndClose(){  // This has an event attached to it 

		// Runs on scaled time, so a pause during these 3 seconds delays the close.
		Invoke("MissionCompleteClose",3);  // After 3 seconds We close the Mission Complete dialouge box

		// Destroy All The Broken Objects after the mission completed
		
		foreach (Transform child in ragDoll.transform.GetComponentInChildren<Transform>())
			Destroy(child.gameObject);
		
		// Re-enables the triggers so the next mission can start.
		missionTriggers.SetActive(true);  // And we Enable the Mission Triggers
	}

	public void ExitDemo(){  // Loads the Main Menu
	
		Loading();  // For turning on the Loading Screen on the Canvas
		
		Time.timeScale=1;
		
		Application.LoadLevel("Level1");
	
	}

	public void Sound(){   
		if(PlayerPrefs.GetInt("Sound")==0){  // Increasing and decreasing sound on wanting
											// which is handled by Player Prefrences 
			PlayerPrefs.SetInt("Sound",1);
		
			AudioListener.pause=true;
			AudioListener.volume=0;
			sou.GetComponent<Image>().overrideSprite=muter;
			}

		else{
			PlayerPrefs.SetInt("Sound",0);
			AudioListener.pause=false;
			AudioListener.volume=1;
			sou.GetComponent<Image>().overrideSprite=soundr;
		}

	}
	
}
