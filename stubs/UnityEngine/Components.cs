// Stand-in for the Unity engine's built-in components and assets that the game's scripts call: cameras,
// renderers, sound, animators, rigidbodies, colliders and raycasts. Written from those calls; nothing is
// drawn, no physics solver runs (contacts come from the host), and no animation clip plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Sprite : Object { }

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object { }

	public class PhysicMaterial : Object { }

	public class SpriteRenderer : Component { }

	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60f;

		/// The enabled camera tagged MainCamera on an active object.
		public static Camera main {
			get {
				return Engine.Objects(true).Where(g => g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}

		/// Pixels of a pinhole projection; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + p.x * focal / p.z, Screen.height / 2f + p.y * focal / p.z, p.z);
		}
	}

	public class AudioListener : Behaviour {
		public static bool pause;
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour {
		public bool mute;

		/// Prints the clip heard: from an enabled, unmuted source on an active object, while the
		/// listener is not paused.
		public void PlayOneShot(AudioClip clip) {
			if (enabled && !mute && gameObject.activeInHierarchy && !AudioListener.pause && clip) Engine.Print("sound " + clip.name);
		}
	}

	/// Parameters only: no state machine runs. The host may give the controller's part, which sets
	/// parameters from the others each frame, before OnAnimatorMove.
	public class Animator : Behaviour {
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		Action<Animator> controller;

		public void Control(Action<Animator> rules) { controller = rules; }

		internal void Apply() { if (enabled && controller != null) controller(this); }

		public IDictionary<string, object> parameters { get { return values; } }

		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetTrigger(string name) { values[name] = true; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
	}

	public class Animation : Behaviour {
		/// The clip last cross-faded to.
		public string playing;

		public void CrossFade(string animation) { playing = animation; }
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public enum ForceMode { Acceleration, VelocityChange }

	/// Its velocity moves its object every physics step, with gravity down to the ground plane y = 0.
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode) {
			if (mode == ForceMode.Acceleration) force = force * Time.fixedDeltaTime;
			velocity += force;
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode) {
			AddForce(transform.TransformDirection(force), mode);
		}

		internal void Step(float dt) {
			if (isKinematic || constraints == RigidbodyConstraints.FreezeAll) return;
			Vector3 p = transform.position;
			if (useGravity && p.y > 0) velocity += new Vector3(0, -9.81f * dt, 0);
			p += velocity * dt;
			if (p.y < 0) {
				p.y = 0;
				if (velocity.y < 0) velocity.y = 0;
			}
			transform.position = p;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;

		internal virtual Vector3 Box() { return Vector3.one; }
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 Box() { return size; }
	}

	/// Along y; a ray meets the box around it.
	public class CapsuleCollider : Collider {
		public float radius = 0.5f;
		public float height = 2f;

		internal override Vector3 Box() { return new Vector3(2 * radius, height, 2 * radius); }
	}

	/// A contact, as the host sends it.
	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;

		public Collision(GameObject other, Vector3 relativeVelocity) {
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		/// The nearest enabled collider of an active object along the ray, triggers too: the box around
		/// its object, not on layer 2 (Ignore Raycast), nor one the ray starts inside.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.Objects(true).Where(g => g.layer != 2).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled)) {
				Vector3 o = origin - c.transform.TransformPoint(c.center), h = Vector3.Scale(c.Box(), c.transform.lossyScale) / 2;
				float[] from = { o.x, o.y, o.z }, along = { d.x, d.y, d.z }, half = { Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z) };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs(along[i]) < 1e-8f) {
						if (Math.Abs(from[i]) > half[i]) near = float.PositiveInfinity;
						continue;
					}
					float t1 = (-half[i] - from[i]) / along[i], t2 = (half[i] - from[i]) / along[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near < 0 || near > far || near >= maxDistance || (hitInfo.collider != null && near >= hitInfo.distance)) continue;
				hitInfo = new RaycastHit { collider = c, distance = near };
			}
			return hitInfo.collider != null;
		}

		internal static void Step(float dt) {
			foreach (Rigidbody body in Engine.Objects(true).SelectMany(g => g.components.OfType<Rigidbody>())) body.Step(dt);
		}
	}
}
