/*
 * Pins this map arrow over the driveable vehicle each frame, following its x and z position and
 * its rotation while keeping the arrow's own height.
 */
using UnityEngine;

public class ArrowMap : MonoBehaviour {
	public GameObject vehicles;
	public Transform currentVehicle;

	void OnEnable () {
		foreach (Transform child in vehicles.transform) {
			// If several children are driveable, the last one wins.
			if (child.GetComponent<Crash>().flagDriveable == true) {
				currentVehicle = child;
			}
		}
	}

	
	// Update is called once per frame
	void Update () {

		if (currentVehicle != null) {
			this.transform.position = new Vector3 (currentVehicle.transform.position.x, this.transform.position.y, currentVehicle.transform.position.z);
			this.transform.eulerAngles = currentVehicle.localEulerAngles;
		}


	}
}
