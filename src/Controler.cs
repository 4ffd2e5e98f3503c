/*
 * Drives the on-foot player. Movement and turning come from joystick values kept in the
 * PlayerPrefs keys xaxis and yaxis, a one-time death sequence plays when life reaches zero, and
 * trigger zones start missions or complete a delivery. It shares state with AimPoint through
 * PlayerPrefs: FireButton on fire presses, and Aim to hide or show the crosshair. FireMoment
 * damages whatever enemy AimPoint currently tracks. Start must run first, since it resolves the
 * canvas, audio sources, cameras and sibling components the other methods use.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Controler : MonoBehaviour {

	public Animator anim;
	private float x;
	private float y;

	public float limitX;
	public float limitY;
	public float speedRotateAngle;
	public float speedRotateAngleA;

	private GameObject muzzlePosition;
	public AudioSource adu;
	private AudioSource aud;
	private AudioClip fire;
	private AudioClip step;
	private GameObject aimCamera;

	private GameObject canvas;
	public Sprite shootMode;
	public Sprite standMode;
	public float life;
	private float lifeRatio;
	private float b1;
	private float b2;
	private float b3;
	private int itration;
	public bool isAlive;
	private GameObject uiControler;
	private GameObject tempGameObject;
	private int xchild;
	public GameObject bossPlace;
	public GameObject packageDelivery;
	public GameObject enemyGroup;
	public bool weapon;
	private GameObject cnCamera;
	public delegate void Clicked();
	/// <summary>
	/// Static, so subscribers hear Driving from any instance. It is null while nobody is
	/// subscribed, hence the check in Driving.
	/// </summary>
	public static event Clicked OnClicked;
	private Actions act;
	private PlayerController playerController;


	void Start () {
		shootMode = Resources.Load<Sprite> ("5-13");
		standMode = Resources.Load<Sprite> ("5-14");
		canvas = GameObject.Find ("Canvas");
		aud = gameObject.AddComponent<AudioSource> ();
		fire = Resources.Load ("AK47") as AudioClip;
		step = Resources.Load ("run") as AudioClip;
		act = GetComponent<Actions> ();
		playerController = GetComponent<PlayerController> ();


		// Zeroing the axes keeps the player still until the joystick writes new values.
		PlayerPrefs.SetFloat ("xaxis",0);
		PlayerPrefs.SetFloat ("yaxis",0);
		lifeRatio = PlayerPrefs.GetInt ("Life")/3;
		anim = gameObject.GetComponent<Animator>();
		// Replaces any AudioSource assigned to adu in the inspector, so gunfire plays on a source
		// separate from the footstep source aud.
		adu = gameObject.AddComponent<AudioSource>();

		muzzlePosition = GameObject.Find("RigPistolRight");
		uiControler = GameObject.Find ("UIControl");
		// The fourth child is expected to hold AimPoint, which FireMoment queries for the current
		// target.
		aimCamera = this.transform.GetChild (3).gameObject;
		cnCamera = GameObject.Find ("CNcam").transform.GetChild (0).gameObject;
		isAlive = true;
	}





	void Update () {
		
		// A joystick branch below overwrites this keyboard value whenever it sets Speed in the
		// same frame.
		anim.SetFloat("Speed",Input.GetAxis("Vertical"));

		if (Input.GetButtonDown ("Jump")) {
			anim.SetBool("Fire", true);
		}
		if (Input.GetButtonUp ("Jump")) {
			anim.SetBool("Fire", false);
		}

		x = PlayerPrefs.GetFloat ("xaxis");
		y = PlayerPrefs.GetFloat ("yaxis");

		// Branches are tested in order and the first match wins; the side turns compare x with
		// limitY and y with limitX. With limitX 0.3 and limitY 0.5, (x 0.1, y 0.8) runs straight
		// forward and calls act.Run. (0.6, 0.8) fails the first four tests and falls to front
		// right, setting Speed 1 and turning by speedRotateAngle.
		if (y > limitY && x <= limitX && x >= -limitX ) {
			anim.SetFloat ("Speed", 1);
			act.Run ();
			print ("front");

		} else if (y < -limitY && x <= limitX && x >= -limitX){
			anim.SetFloat ("Speed", -1);
			print ("back");

		} else if (x > limitY && y <= limitX && y >= -limitX) {
			this.transform.Rotate (Vector3.up, speedRotateAngleA * Time.deltaTime);
			print ("right");

		} else if (x < -limitY && y <= limitX && y >= -limitX){
			this.transform.Rotate (Vector3.up, -speedRotateAngleA * Time.deltaTime);
			print ("left");

		} else if (y > limitY && x > limitX && x > -limitX){
			anim.SetFloat ("Speed", 1);
			this.transform.Rotate (Vector3.up, speedRotateAngle * Time.deltaTime);
			print ("front Right");

		} else if (y > limitY && x < -limitX && x < limitX){
			anim.SetFloat ("Speed", 1);
			this.transform.Rotate (Vector3.up, -speedRotateAngle * Time.deltaTime);
			print ("front left");

		} else if (y < -limitY && x > limitX && x > -limitX) {
			anim.SetFloat ("Speed", -1);
			this.transform.Rotate (Vector3.up, -speedRotateAngle * Time.deltaTime);
			print ("back right");

		} else if (y < -limitY && x < -limitX && x < limitX) {
			anim.SetFloat ("Speed", -1);
			this.transform.Rotate (Vector3.up, speedRotateAngle * Time.deltaTime);
			print ("back left");
		}

		// itration is never reset here, so the death sequence runs once even while life stays at
		// or below zero.
		if (life <= 0 && itration == 0) {
			print ("Player is dead GAME OVER");
			// Collapses the x scale of that canvas child's first child to 0.
			canvas.transform.GetChild(9).transform.GetChild(0).transform.localScale = new Vector3(0,0.8f,1);
			itration ++;
			Invoke ("LoadGameOverPower" , 5);
			isAlive = false;
			anim.SetTrigger ("Death");
			canvas.transform.GetChild (14).gameObject.SetActive (true);
			canvas.transform.GetChild (10).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("Aim", 1);
		}
	}
	void MuzzleDestroy(){
		print ("Muzzle Destroy");

		// Destroys the first child of the transform that FireMoment parents each muzzle effect
		// under. That child is the earliest effect if the transform holds nothing else.
		Destroy(muzzlePosition.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).gameObject);


	}

	void LoadGameOverPower(){

		PlayerPrefs.SetInt ("Condition",2);
		Application.LoadLevel ("GameOver");

	}
	/// <summary>
	/// Toggles weapon, which also gates the crosshair in AimPoint.OnGUI. Drawing the weapon shows
	/// standMode on the first canvas child, stops its Animation, resets its scale and shows the
	/// second canvas child. Holstering shows shootMode and hides that second child.
	/// </summary>
	public void SwitchControl(){
		if (weapon) {
			canvas.transform.GetChild (0).GetComponent<Image> ().overrideSprite = shootMode;
			playerController.SetArsenal ("Empty");
			weapon = false;
			canvas.transform.GetChild (1).gameObject.SetActive (false);
		} else {
			canvas.transform.GetChild (0).GetComponent<Image> ().overrideSprite = standMode;
			playerController.SetArsenal ("One Pistol");
			weapon = true;
			canvas.transform.GetChild (1).gameObject.SetActive (true);
			canvas.transform.GetChild (0).GetComponent<Animation>().enabled = false;
			canvas.transform.GetChild (0).transform.localScale = new Vector3(1f,1f,1f);

		}
	}






	/// <summary>
	/// FireButton 1 is what AimPoint.FixedUpdate checks before treating a Pedestrian or
	/// PackageDilivery hit as a shot.
	/// </summary>
	public void OnPointerDownFire(){



	

	anim.SetBool ("Firing", true);

	PlayerPrefs.SetInt ("FireButton", 1);




	}



	public void OnPointerUpFire(){
		
		anim.SetBool ("Firing", false);
		PlayerPrefs.SetInt ("FireButton", 0);
	}

	/// <summary>
	/// Plays the gunshot, spawns the Gun effect under the muzzle object, schedules its removal in
	/// 0.15 seconds, then damages AimPoint's current enemy.
	/// </summary>
	public void FireMoment(){

		print ("FireMoment");
		adu.PlayOneShot (fire);
		GameObject effect = Instantiate (Resources.Load ("Gun"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		effect.transform.parent = muzzlePosition.transform.GetChild(0).transform.GetChild(0);
		effect.transform.localPosition = new Vector3 (0f, 0f, 0f);
		effect.transform.localEulerAngles = new Vector3(0, 180, 270);
		Invoke ("MuzzleDestroy", 0.15f);

		// A call at life 1 or more takes one point, and a call at 0 or below marks the enemy dead.
		// Starting from 2, the third call sets isAliveE false.
		if (aimCamera.GetComponent<AimPoint> ().currentEnemy != null) {
			if (aimCamera.GetComponent<AimPoint> ().currentEnemy.GetComponent<EnemyControler> ().life >= 1) {
				aimCamera.GetComponent<AimPoint> ().currentEnemy.GetComponent<EnemyControler> ().life--;
			} else if (aimCamera.GetComponent<AimPoint> ().currentEnemy.GetComponent<EnemyControler> ().life <= 0) {
				aimCamera.GetComponent<AimPoint> ().currentEnemy.GetComponent<EnemyControler> ().isAliveE = false;
			}

		}

		}

	public void StepMoment(){
		print ("RunningSoundMoment");
		aud.PlayOneShot (step);
		}

	public  void Driving(){
		if(OnClicked != null){
			OnClicked();
			}

		}

	/// <summary>
	/// Each mission zone writes its title and description and sets Mission to 2 for the fire
	/// mission, 0 for driving or 1 for delivery. It also hides the crosshair and canvas child 16,
	/// and starts a coroutine that opens the mission panel after one second.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "MissionTriggerFire") {
			StartCoroutine ("ShowMissionDialougeFire");
			uiControler.GetComponent<UIController> ().text.text = "kill  the  rival  gang";
			uiControler.GetComponent<UIController> ().text2.text = "go  to  the  place  marked  red  on  the  map  and  swipe  out  the  gang";
			PlayerPrefs.SetInt ("Mission", 2);
			PlayerPrefs.SetInt ("Aim", 1);
			canvas.transform.GetChild(16).gameObject.SetActive (false);

		}
		if (col.gameObject.tag == "MissionTriggerDrive") {
			StartCoroutine ("ShowMissionDialougeDrive");
			uiControler.GetComponent<UIController> ().text.text = "drive  to  the  boss  place";
			uiControler.GetComponent<UIController> ().text2.text = "take  the  car  and  meet  your  boss  at  green  spot  mentioned  on  the  map";
			PlayerPrefs.SetInt ("Mission", 0);
			PlayerPrefs.SetInt ("Aim", 1);
			canvas.transform.GetChild(16).gameObject.SetActive (false);
		}
		if (col.gameObject.tag == "MissionTriggerDelivery") {
			StartCoroutine ("ShowMissionDialougeDelivery");
			uiControler.GetComponent<UIController> ().text.text = "deliver  Important  documents  to  the  agent";
			uiControler.GetComponent<UIController> ().text2.text = "deliver  Important  case  related  documents  to  the  agent  marked  green  on  the  map";
			PlayerPrefs.SetInt ("Mission", 1);
			PlayerPrefs.SetInt ("Aim", 1);
			canvas.transform.GetChild(16).gameObject.SetActive (false);
		}


		// Reaching the delivery target disables cnCamera, zeroes the axes so the player stops, and
		// turns the target to face the player about the vertical axis only. Disabling its collider
		// keeps the trigger from firing again. The complete panel appears at 2 seconds, starts
		// closing at 5.5 and is hidden with the target at 8.
		if (col.gameObject.tag == "PackageDilivery") {
			cnCamera.SetActive (false);
			PlayerPrefs.SetFloat ("xaxis", 0);
			PlayerPrefs.SetFloat ("yaxis", 0);
			col.gameObject.transform.LookAt (gameObject.transform);
			col.gameObject.transform.localEulerAngles = new Vector3 (0f, col.gameObject.transform.localEulerAngles.y, 0f);
			col.gameObject.transform.GetChild (0).gameObject.GetComponent<Animator> ().SetBool ("Delivered", true);
			col.gameObject.GetComponent<BoxCollider> ().enabled = false;
			print ("Mission Complete");
			uiControler.GetComponent<UIController> ().missionTriggers.SetActive (true);
			tempGameObject = col.gameObject;
			Invoke ("InActive", 8);
			Invoke ("ShowMissionComplete", 2);
			Invoke ("MissionCompleteClose", 5.5f);

			PlayerPrefs.SetInt ("Aim", 1);
		}


		}
	/// <summary>
	/// Leaving a zone within the first second stops its pending coroutine, which works because each
	/// was started by name. Deny dismisses the panel, and the crosshair and canvas child 16 return.
	/// </summary>
	void OnTriggerExit(Collider col){
		if (col.gameObject.tag == "MissionTriggerFire") {
			StopCoroutine ("ShowMissionDialougeFire");
			uiControler.GetComponent<UIController> ().Deny ();
			PlayerPrefs.SetInt ("Aim", 0);
			canvas.transform.GetChild(16).gameObject.SetActive (true);
		}
		if (col.gameObject.tag == "MissionTriggerDrive") {
			StopCoroutine ("ShowMissionDialougeDrive");
			uiControler.GetComponent<UIController> ().Deny ();
			PlayerPrefs.SetInt ("Aim", 0);
			canvas.transform.GetChild(16).gameObject.SetActive (true);
		}
		if (col.gameObject.tag == "MissionTriggerDelivery") {
			StopCoroutine ("ShowMissionDialougeDelivery");
			uiControler.GetComponent<UIController> ().Deny ();
			PlayerPrefs.SetInt ("Aim", 0);
			canvas.transform.GetChild(16).gameObject.SetActive (true);
		}


	}


	/// <summary>
	/// The three dialog coroutines differ only in name, so each exit stops only its own zone's
	/// coroutine.
	/// </summary>
	IEnumerator ShowMissionDialougeFire(){

		yield return new WaitForSeconds (1);

		uiControler.GetComponent<UIController>().missionInformation.SetActive(true);
		uiControler.GetComponent<UIController> ().blurBackground.SetActive (true);

		PlayerPrefs.SetInt ("Aim", 1);
	}

	IEnumerator ShowMissionDialougeDrive(){

		yield return new WaitForSeconds (1);

		uiControler.GetComponent<UIController>().missionInformation.SetActive(true);
		uiControler.GetComponent<UIController> ().blurBackground.SetActive (true);

		PlayerPrefs.SetInt ("Aim", 1);
	}

	IEnumerator ShowMissionDialougeDelivery(){

		yield return new WaitForSeconds (1);

		uiControler.GetComponent<UIController>().missionInformation.SetActive(true);
		uiControler.GetComponent<UIController> ().blurBackground.SetActive (true);

		PlayerPrefs.SetInt ("Aim", 1);
	}
	void InActive(){
		// Re-enabling the collider before hiding leaves the target with a working collider if it
		// is activated again.
		if (tempGameObject.GetComponent<BoxCollider> () != null) {
			tempGameObject.GetComponent<BoxCollider> ().enabled = true;
		}
		tempGameObject.SetActive (false);
		uiControler.GetComponent<UIController> ().missionComplete.SetActive (false);
		uiControler.GetComponent<UIController> ().blurBackground.SetActive (false);

	}
	void ShowMissionComplete(){
		uiControler.GetComponent<UIController> ().missionComplete.SetActive (true);
		uiControler.GetComponent<UIController> ().blurBackground.SetActive (true);
		// Restores the camera object that was turned off on delivery.
		cnCamera.SetActive (true);
	}
	void MissionCompleteClose(){
		// Setting Close starts the panel's closing; InActive hides it 2.5 seconds later.
		uiControler.GetComponent<UIController> ().missionComplete.GetComponent<Animator> ().SetBool ("Close", true);

	}
		
}
