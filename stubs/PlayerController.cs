// Stand-in for the character pack's weapon holder: named weapon sets, each a name and the gun objects
// it shows. SetArsenal shows the named set's guns and hides the others'.
using UnityEngine;

public class PlayerController : MonoBehaviour {

	[System.Serializable]
	public class Arsenal {
		public string name;
		public GameObject[] guns;
	}

	public Arsenal[] arsenal;

	public void SetArsenal(string name) {
		foreach (Arsenal set in arsenal)
			foreach (GameObject gun in set.guns) gun.SetActive(false);
		foreach (Arsenal set in arsenal)
			if (set.name == name)
				foreach (GameObject gun in set.guns) gun.SetActive(true);
	}
}
