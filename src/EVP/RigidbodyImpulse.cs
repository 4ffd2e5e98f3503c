/*
 * On each press of the key, adds an instant velocity change of the given size to the attached
 * rigidbody along the normalized direction, regardless of mass.
 */
using UnityEngine;

namespace EVP{

	[RequireComponent (typeof (Rigidbody))]
	public class RigidbodyImpulse : MonoBehaviour{
		
		private Rigidbody m_rigidbody;

		public float velocity = 6f;
		public Vector3 direction = Vector3.up;
		public KeyCode key = KeyCode.E;

		void OnEnable(){
			m_rigidbody = GetComponent<Rigidbody> ();
		}
			
		void Update(){
			if(Input.GetKeyDown(key)){
				m_rigidbody.AddForce(direction.normalized*velocity,ForceMode.VelocityChange);
			}
		}
	}

}
