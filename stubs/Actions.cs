// Stand-in for the character pack's animation actions: Run puts the character's Animator into its run.
using UnityEngine;

public class Actions : MonoBehaviour {

	public void Run() {
		GetComponent<Animator>().SetFloat("Speed", 1f);
	}
}
