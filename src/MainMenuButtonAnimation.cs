/*
 * Reveals sibling objects one at a time: each call activates the next sibling using a static
 * counter shared by all instances, and resets it to zero after the last sibling.
 */
using UnityEngine;

public class MainMenuButtonAnimation : MonoBehaviour {

	public static int numberOfObjects = 0;

	// Use this for initialization
	void Start () {
	
	}

	public void EnableNextGameObject(){
		numberOfObjects++;
		transform.parent.GetChild(numberOfObjects).gameObject.SetActive(true);
		Debug.Log ("I am called");
		print (numberOfObjects);
		if (numberOfObjects == (transform.parent.childCount-1)) {
			numberOfObjects = 0;
		}
	}
}
