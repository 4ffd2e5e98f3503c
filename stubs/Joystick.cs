// Stand-in for the on-screen joystick under CNcam: every frame while its object is active it writes the
// joystick's axes to the PlayerPrefs "xaxis" and "yaxis" that Controler reads. Here a touch on it is
// Input.GetAxis("Horizontal") and ("Vertical"), which the host sets.
using UnityEngine;

public class Joystick : MonoBehaviour {

	void Update() {
		PlayerPrefs.SetFloat("xaxis", Input.GetAxis("Horizontal"));
		PlayerPrefs.SetFloat("yaxis", Input.GetAxis("Vertical"));
	}
}
