// Stand-in for the vehicle kit's RigidbodyPause: pausing freezes the car's Rigidbody and keeps its
// velocity; resuming lets it go on with that velocity.
using UnityEngine;

namespace EVP {

	public class RigidbodyPause : MonoBehaviour {
		bool paused;
		Vector3 kept;

		public bool pause {
			get { return paused; }
			set {
				if (paused == value) return;
				paused = value;
				Rigidbody body = GetComponent<Rigidbody>();
				if (value) kept = body.velocity;
				body.velocity = value ? Vector3.zero : kept;
				body.isKinematic = value;
			}
		}
	}
}
