/*
 * Drives an AI car along waypoint children. Each frame it moves forward, turns toward waypoint i
 * and spins its four wheels. Trigger hits on waypoints advance i and loop the route. Collisions
 * with the player or other vehicles freeze the car until ten seconds after the contact ends.
 */
using UnityEngine;

public class Movin : MonoBehaviour {

	public float speed;
	float rotation_speed = 1500.0f;
	public Transform waypoints;
	public int i;

	static int count = 0;
	public float wheel_rotation_speed;
	public Transform[] wheels;

	bool flag;

	/// <summary>
	/// True while the car is stopped after a collision; Update only moves the car while it is
	/// false.
	/// </summary>
	bool drive;

	void Start(){
		i = 0;
	}

	void Update () {
		if (!drive) {
			transform.Translate (Vector3.forward * Time.deltaTime * speed);

			// Caps turning at 2 radians per second, so at 60 fps each frame turns at most about
			// 0.033 radians.
			float step = 2f * Time.deltaTime;
			Vector3 targetDir = waypoints.GetChild (i).position - transform.position;
			Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 100f);
			transform.rotation = Quaternion.LookRotation (newDir);

			// All four wheels must be assigned; each one spins speed × wheel_rotation_speed ×
			// deltaTime degrees about local X.
			wheels [0].transform.Rotate (speed * wheel_rotation_speed * Time.deltaTime, 0, 0);
			wheels [1].transform.Rotate (speed * wheel_rotation_speed * Time.deltaTime, 0, 0);
			wheels [2].transform.Rotate (speed * wheel_rotation_speed * Time.deltaTime, 0, 0);
			wheels [3].transform.Rotate (speed * wheel_rotation_speed * Time.deltaTime, 0, 0);
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "WaypointsT") {
			// The reached waypoint is hidden so it can't trigger again. After the last one, i
			// wraps to 0, the first two waypoints reappear at once, and On restores the rest after
			// two seconds.
			col.gameObject.SetActive (false);
			i++;
			if (waypoints.childCount == i) {
				i = 0;
				waypoints.GetChild (0).gameObject.SetActive (true);
				waypoints.GetChild (1).gameObject.SetActive (true);
				Invoke ("On", 2);
			}
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.name == "Player" || col.gameObject.tag == "TrafficCars" || col.gameObject.tag == "Driveable" || col.gameObject.tag == "Enemy") {

			drive = true;
			// Cancelling the pending restart keeps the car stopped if a new contact begins during
			// the ten-second wait.
			CancelInvoke ("StartCarAgain");
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;

		}
	}

	void OnCollisionExit(Collision col){
		if (col.gameObject.name == "Player" || col.gameObject.tag == "TrafficCars" || col.gameObject.tag == "Driveable" || col.gameObject.tag == "Enemy") {
			Invoke ("StartCarAgain",10);
		}
	}

	void On(){
		// Passing true includes inactive children, and the result also contains the parent itself.
		foreach (Transform c in waypoints.transform.GetComponentsInChildren<Transform>(true)) {
			c.gameObject.SetActive (true);
		}
	}

	void StartCarAgain(){
		drive = false;
		GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
	}
}
