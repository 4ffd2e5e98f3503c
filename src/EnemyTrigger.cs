/*
 * Passes the Player entering or leaving this child trigger to the parent EnemyControler's
 * triggerArea, which switches it between patrolling and attacking.
 */
using UnityEngine;

public class EnemyTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	

	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Player") {
			transform.parent.GetComponent<EnemyControler> ().triggerArea = true;
		}
	}
		
	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "Player") {
			transform.parent.GetComponent<EnemyControler> ().triggerArea = false;
		} 
	}
}
