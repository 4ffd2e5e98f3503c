// Stand-in for the vehicle kit's car controller: every physics step it reads the PlayerPrefs that
// UIController writes and drives the car's Rigidbody. Race 1 or -1 pushes it forward or back, steer
// (-1 to 1) turns it about its up axis, Break 1 stops it, Boost 1 pushes harder. A paused car stays.
using UnityEngine;

namespace EVP {

	[RequireComponent(typeof(Rigidbody))]
	public class VehicleDrive : MonoBehaviour {
		public float acceleration = 8f;
		public float boostAcceleration = 16f;
		public float turnSpeed = 60f;

		void FixedUpdate() {
			if (GetComponent<RigidbodyPause>().pause) return;
			Rigidbody body = GetComponent<Rigidbody>();
			transform.Rotate(Vector3.up, PlayerPrefs.GetFloat("steer") * turnSpeed * Time.fixedDeltaTime);
			float speed = Vector3.Dot(body.velocity, transform.forward);
			speed += (PlayerPrefs.GetFloat("Race") * acceleration + PlayerPrefs.GetFloat("Boost") * boostAcceleration) * Time.fixedDeltaTime;
			if (PlayerPrefs.GetFloat("Break") == 1f) speed = 0f;
			body.velocity = transform.forward * speed + new Vector3(0f, body.velocity.y, 0f);
		}
	}
}
