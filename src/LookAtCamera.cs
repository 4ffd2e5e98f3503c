/*
 * Turns this object toward whichever camera is active, checking the main camera first, and rotates
 * it only around the vertical axis. Start also adds a trigger box collider to the parent's first
 * child and disables its capsule collider.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	Transform cam;
	Transform carCamera;
	// Use this for initialization
	void Start () {
		cam = GameObject.Find ("Main Camera").transform;
		carCamera = GameObject.Find ("Ccam").transform.GetChild (0);
		transform.parent.transform.GetChild (0).GetComponent<CapsuleCollider> ().enabled = false;
		transform.parent.transform.GetChild (0).gameObject.AddComponent<BoxCollider>();
		transform.parent.transform.GetChild (0).GetComponent<BoxCollider> ().isTrigger = true;
	}


	void Update () {
		// If neither camera is active, the object keeps its last rotation.
		if (cam.gameObject.activeInHierarchy) {
			transform.LookAt (cam);
			transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);
		} 
		else if(carCamera.gameObject.activeInHierarchy){
			transform.LookAt (carCamera);
			transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y, 0);
		}
	}
}
