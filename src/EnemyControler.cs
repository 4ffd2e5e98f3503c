/*
 * Controls one enemy soldier. It patrols waypoints, stands still, or shoots bursts at the player
 * while the player is inside its trigger area, and Update picks the behaviour each frame. After
 * three shots the enemy stands for a random 5 to 8 seconds before FireCounterReset allows the next
 * burst. On death it spawns a ragdoll, resets itself and deactivates. The shared static counter
 * ends the gang mission at the third death and raises CloseDialougeEvent.
 */
using UnityEngine;
using System;

public class EnemyControler : MonoBehaviour {

	public GameObject wayPoints;

	Animator anim;
	AudioSource adu;
	AudioClip fire;
	GameObject muzzlePosition;
	GameObject player;
	public int life;
	/// <summary>
	/// When this is false, Update treats it as a death on the next frame.
	/// </summary>
	public bool isAliveE;
	public bool triggerArea;
	Transform ragDoll;
	Transform can;
	/// <summary>
	/// 0 patrols and 1 stands; Range with int bounds (0, 2) yields only 0 or 1. Bumping into
	/// another Enemy sets it to 1.
	/// </summary>
	public int random;
	public int index;
	/// <summary>
	/// Shared by every enemy; the third death clears the mission and sets it back to 0.
	/// </summary>
	public static int flagDeadEnemyCounter;
	/// <summary>
	/// Shots in the current burst; reaching 3 ends the burst.
	/// </summary>
	public int fireCounter;



	// Use this for initialization
	void Start () {
		can = GameObject.Find ("Canvas").transform;
		 ragDoll = GameObject.Find ("RagDoll").transform;
		anim = GetComponent<Animator> ();
		adu = this.gameObject.AddComponent<AudioSource> ();
		fire =Resources.Load("AK47") as AudioClip;
		// The muzzle is found by a fixed path of child indices, so it depends on the model's
		// hierarchy staying the same.
		muzzlePosition = transform.GetChild (0).transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).gameObject;
		player =GameObject.Find ("Player"); 
		isAliveE = true;
		random = UnityEngine.Random.Range (0,2);
		randomResetTime = UnityEngine.Random.Range (5f,8f);
		index = 0;

	}
	
	// Update is called once per frame
	void Update () {

		if (triggerArea && isAliveE && player.GetComponent<Controler>().isAlive) {
			LookPlayer ();

			if (fireCounter < 3) {
				Fire ();
			} else { 
				// flagInvoke keeps the reset from being scheduled again on every frame of the
				// pause.
				if (!flagInvoke) {
				Stand ();
				Invoke ("FireCounterReset",randomResetTime);
					flagInvoke = true;
			}
			}
		} else if (isAliveE && random ==0){
			Patroling ();
		}
		else if (random == 1) {
			Stand ();
		}

		// isAliveE and life are reset before deactivation, so the enemy is ready if it is enabled
		// again.
		if (!isAliveE) {
			flagDeadEnemyCounter +=1;
			GameObject g = Instantiate (Resources.Load ("Marine_troop Ragdoll gun") as GameObject, transform.position, transform.rotation) as GameObject;
			g.transform.parent = ragDoll;
			isAliveE = true;
			life = 3;
			triggerArea = false;
			this.gameObject.SetActive (false); 
			if (flagDeadEnemyCounter == 3) {
				print ("Mission Clear Gang");
				flagDeadEnemyCounter = 0;
				can.transform.GetChild (10).gameObject.SetActive (true);
				can.transform.GetChild (13).gameObject.SetActive (true);
				CloseDialougeEvent();
				// Reactivates every child of the parent, then hides the parent itself.
				foreach (Transform t in this.transform.parent.GetComponent<Transform>()) {
					t.gameObject.SetActive (true);
				}
				this.transform.parent.gameObject.SetActive (false);
			}
		}

	}


	void OnAnimatorMove(){
		// Moves the enemy forward at the Speed parameter's rate, only while that rate is positive.
		if (anim.GetFloat ("Speed") > 0) {
			this.transform.Translate (Vector3.forward * Time.deltaTime*anim.GetFloat("Speed"),Space.Self);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "waypoints") {
			// Each waypoint trigger moves index on and wraps after the last one: with 4 waypoints,
			// index 3 goes to 0.
			if (index == wayPoints.transform.childCount - 1) {
				index = 0;
			}else if(index < wayPoints.transform.childCount - 1){
				index = index + 1;
			}
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.name == "Player") {
			anim.SetFloat ("Run",0);
		}

		if (col.gameObject.tag == "Enemy") {
			random =1;
		}

	}

	void OnCollisionExit(Collision col){
		
		if (col.gameObject.name == "Player") {
			// The patrol run starts again 3.5 seconds after the player stops touching the enemy.
			Invoke ("Walk",3.5f);
		}
	}

	void MuzzleDestroy(){
		print ("Muzzle Destroy Enemy");
		// Destroys the first child of the muzzle object, which is the flash FireMomentEnemy added
		// 0.15 seconds earlier.
		Destroy (transform.GetChild (0).transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).transform.GetChild (2).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).transform.GetChild (0).gameObject);       
	}


	/// <summary>
	/// Each call counts one shot toward the burst and costs the player one life. The life is taken
	/// first, so the bar shows what is left: life 50 becomes 49, and the bar 0.98.
	/// </summary>
	public void FireMomentEnemy(){
		print ("FireMomentEnemy");
		adu.PlayOneShot (fire);
		GameObject g = Instantiate (Resources.Load("Gun"), new Vector3(0f, 0f, 0f), Quaternion.identity)as GameObject;
		g.transform.parent = muzzlePosition.transform;
		g.transform.localPosition = new Vector3(0f, 0f, 0f);
		g.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		Invoke ("MuzzleDestroy", .15f);
		fireCounter = fireCounter + 1;
		if (player.GetComponent<Controler> ().life > 0) {
			player.GetComponent<Controler> ().life = player.GetComponent<Controler> ().life -1;
			float t = player.GetComponent<Controler> ().life;
			t = t / 50f;
			can.transform.GetChild (9).transform.GetChild (0).transform.localScale= new Vector3(t, .8f, 1f);
		}
	}

	public void LookPlayer(){
		transform.LookAt (player.transform.position);
		// Keeps only the yaw, so the enemy turns toward the player without tilting.
		transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);
	}

	public void Fire(){
		anim.SetBool ("Fire", true);
	}

	public void Walk(){
		anim.SetFloat ("Run", 1f);
	}

	public void Stand(){
		anim.SetBool ("Fire", false);
		anim.SetFloat ("Run", 0f);
	}

	public void Patroling(){
		anim.SetBool ("Fire", false);
		Walk ();

		transform.LookAt (wayPoints.transform.GetChild(index).transform.position);
		transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);

	}

	public void FireCounterReset(){
		fireCounter = 0;
		flagInvoke = false;
	}

	bool flagInvoke;
	/// <summary>
	/// Picked once in Start, so each enemy keeps the same pause length.
	/// </summary>
	float randomResetTime;

	public delegate void CloseDialouge();
	/// <summary>
	/// Raised when the third enemy in a mission dies.
	/// </summary>
	public static event CloseDialouge CloseDialougeEvent;
}
