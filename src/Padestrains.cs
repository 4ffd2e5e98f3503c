/*
 * Turns a pedestrian toward successive child waypoints while the animator's Speed parameter drives
 * its forward motion. Touching a vehicle, enemy or the player stops it. A fast hit from a drivable
 * vehicle kills it and loads a game-over scene 2.5 seconds later.
 */
using UnityEngine;

public class Padestrains : MonoBehaviour
{

	public GameObject wayPoints;

	private Animator anim;

	private GameObject can;

	public int index;

	public bool stop;

	private void Start()
	{
		anim = GetComponent<Animator>();
		can = GameObject.Find("Canvas");
	}

	private void Update()
	{
		if (!stop)
		{
			Patroling();
		}
	}


	public void Patroling()
	{
		transform.LookAt(wayPoints.transform.GetChild(index).transform.position);
		// Only yaw is kept, so the pedestrian stays upright when waypoints sit at different
		// heights.
		transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, 0f);
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "WaypointsP")
		{
			// After the last waypoint, the index wraps to the first: with three children it runs
			// 0, 1, 2, 0.
			if (index == wayPoints.transform.childCount - 1)
			{
				index = 0;
			}
			else if (index < wayPoints.transform.childCount - 1)
			{
				index++;
			}
		}
	}

	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Driveable" || col.gameObject.tag == "Enemy" || col.gameObject.name == "Player" || col.gameObject.tag == "TrafficCars")
		{
			stop = true;
			anim.SetBool("Idle", true);
			// Relative speed above 8 counts as a deadly hit; slower contact only makes the
			// pedestrian idle.
			if (col.gameObject.tag == "Driveable" && col.relativeVelocity.magnitude > 8f)
			{
				anim.SetTrigger("IsDead");
				GetComponent<Padestrains>().enabled = false;
				print("You hit the wrong person GameOver");
				can.transform.GetChild(10).gameObject.SetActive(true);
				can.transform.GetChild(14).gameObject.SetActive(true);
				PlayerPrefs.SetInt("SreeringHandel", 0);
				Invoke("LoadGameOver", 2.5f);
			}
			if (col.gameObject.name == "Player")
			{
				// Freezing every axis keeps the player from shoving the body around.
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			}
		}
	}

	private void OnAnimatorMove()
	{
		// Root motion is applied by hand: the pedestrian moves forward by Speed times frame time.
		if (anim.GetFloat("Speed") > 0f)
		{
			transform.Translate(Vector3.forward * Time.deltaTime * anim.GetFloat("Speed"), Space.Self);
		}
	}

	private void LoadGameOver()
	{
		PlayerPrefs.SetInt("Condition", 2);
		Application.LoadLevel("GameOver");
	}
}
