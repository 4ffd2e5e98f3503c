/*
 * Casts a ray each physics step from the first child of this object and turns the crosshair red
 * while it rests on an Enemy, Pedestrian or PackageDilivery target closer than 19 units. The enemy
 * under the ray is stored in currentEnemy, which Controler.FireMoment reads to deal damage. Firing
 * comes from the PlayerPrefs key FireButton, which Controler's pointer handlers set. Shooting
 * either non-enemy target shows game-over UI, sets Aim to 1 and loads the GameOver scene after 2.5
 * seconds.
 */
using UnityEngine;

public class AimPoint : MonoBehaviour {

	public Texture2D aimWhite;
	public Texture2D aimRed;
	public GameObject currentEnemy;
	public GameObject convictKill;
	public bool active;
	private Rect position;
	private GameObject cam;
	private GameObject player;
	private GameObject can;
	public bool onceTemp;


	void Start (){

		can = GameObject.Find ("Canvas");
		cam = this.gameObject;
		// Centers the crosshair once. For a 1920x1080 screen and a 64x64 texture the rect starts
		// at (928, 508).
		position = new Rect((Screen.width - this.aimWhite.width) /2 , (Screen.height- this.aimWhite.height)/2 , this.aimWhite.width, this.aimWhite.height); 
		// The parent must carry Controler, whose weapon flag OnGUI reads.
		player = this.transform.parent.gameObject;
		PlayerPrefs.SetInt ("FireButton", 0);

		}


	void FixedUpdate () {

		RaycastHit hit;
		Vector3 forward = cam.transform.GetChild (0).transform.TransformDirection (Vector3.forward);
		if (Physics.Raycast (cam.transform.GetChild (0).transform.position, forward, out hit, Mathf.Infinity)) {
			if (hit.collider.tag == "Enemy" || hit.collider.tag == "Pedestrian" || hit.collider.tag == "PackageDilivery") {
				// A tagged hit at 19 units or farther, or no hit at all, leaves active and
				// currentEnemy as they were.
				if (hit.distance < 19) {
					active = true;
					if (hit.collider.tag == "Enemy") {

						PlayerPrefs.SetString ("CurrentEnemy", hit.collider.gameObject.name);
						currentEnemy = hit.collider.gameObject;

						if (PlayerPrefs.GetInt ("FireButton") == 1 && currentEnemy.GetComponent<EnemyControler> ().isAliveE) {
						} else if (!currentEnemy.GetComponent<EnemyControler> ().isAliveE) {
							active = false;
						}
					} else if (PlayerPrefs.GetInt ("FireButton") == 1 && !onceTemp && hit.collider.tag == "Pedestrian") {
						print ("You kill the prisnor GAME OVER");
						// These are the same two canvas children that Controler activates when the
						// player dies.
						can.transform.GetChild (10).gameObject.SetActive (true);
						can.transform.GetChild (14).gameObject.SetActive (true);
						PlayerPrefs.SetInt ("Aim", 1);
						Invoke ("LoadGameOver", 2.5f);
						hit.collider.gameObject.GetComponent<Animator> ().SetTrigger ("IsDead");
						hit.collider.gameObject.GetComponent<Padestrains> ().enabled = false;
						hit.collider.gameObject.GetComponent<BoxCollider> ().enabled = false;
						hit.collider.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
						// onceTemp stops a held fire button from repeating the game-over sequence
						// on later steps.
						onceTemp = true;

					} else if (PlayerPrefs.GetInt ("FireButton") == 1 && !onceTemp && hit.collider.tag == "PackageDilivery") {
						print ("You kill the prisnor GAME OVER");
						can.transform.GetChild (10).gameObject.SetActive (true);
						can.transform.GetChild (14).gameObject.SetActive (true);
						PlayerPrefs.SetInt ("Aim", 1);
						Invoke ("LoadGameOver", 2.5f);
						// Here the Animator sits on the first child rather than on the hit object
						// itself.
						hit.collider.gameObject.transform.GetChild (0).gameObject.GetComponent<Animator> ().SetTrigger ("IsDead");
						hit.collider.gameObject.GetComponent<BoxCollider> ().enabled = false;
					}
				}
			} else {
				active = false;
				currentEnemy = null;
				PlayerPrefs.SetString ("CurrentEnemy", null);

			}
		}
		Vector3 fwd = cam.transform.GetChild (0).transform.TransformDirection (Vector3.forward)*19;
		Debug.DrawRay (cam.transform.GetChild (0).transform.position, fwd, Color.red);
		}
		
	void OnGUI(){
		// Mission zones, death and game over set Aim to 1, which hides the crosshair.
		if (player.GetComponent<Controler> ().weapon && PlayerPrefs.GetInt ("Aim") == 0) {
			
			if (!active) {
				
				GUI.DrawTexture (position, aimWhite, ScaleMode.ScaleToFit);


			} else if (active) {
				
				GUI.DrawTexture (position, aimRed, ScaleMode.ScaleToFit);
			}
		}
	}

	void LoadGameOver(){

			PlayerPrefs.SetInt ("Condition",2);
			Application.LoadLevel ("GameOver");

	}
}
