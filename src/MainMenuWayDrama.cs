/*
 * Gives the PlayerController on this object the arsenal "Two Pistols" when it starts.
 */
using UnityEngine;

public class MainMenuWayDrama : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.GetComponent<PlayerController> ().SetArsenal("Two Pistols");
	}

	public void StepMoment(){
	}
}
