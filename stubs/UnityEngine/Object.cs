// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): objects in a hierarchy with components, as the game's scripts use them. Written from
// those calls; the frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// A destroyed object equals null and tests false, as in Unity.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) {
			return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity's ToString puts the type in parentheses after the name; this stub gives the name
		/// alone.
		/// </summary>
		public override string ToString() { return name; }

		/// Destroys the object at the end of the frame (the scripts destroy only GameObjects).
		public static void Destroy(Object o) { Engine.Destroy((GameObject)o); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, because a component throws on the cast. Unity
			// instead clones that component's GameObject and returns the matching component of the
			// copy.
			GameObject copy = Engine.Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject g in copy.Subtree().Where(g => g.activeInHierarchy).ToList()) Engine.Activated(g, true);
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		/// An object outside the scene (a loaded prefab) is neither found nor run.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (inScene) Engine.roots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (active == value) return;
			List<GameObject> changed = Subtree().Where(g => g.activeInHierarchy != value).ToList();
			active = value;
			foreach (GameObject g in changed.Where(g => g.activeInHierarchy == value)) Engine.Activated(g, value);
		}

		internal IEnumerable<GameObject> Subtree() {
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (GameObject g in child.gameObject.Subtree()) yield return g;
		}

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		internal void AddCopy(Component c) { Attach(c); }

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType);
			Attach(c);
			if (c is MonoBehaviour m && activeInHierarchy) Engine.Enabled(m, true);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// Calls the named message on each component that has it; the host delivers contacts this way.
		public void SendMessage(string methodName, object value = null) {
			int received = components.OfType<MonoBehaviour>().ToArray().Count(m => Engine.Call(m, methodName, value));
			if (received == 0) Engine.Print("SendMessage " + methodName + " has no receiver!");
		}

		/// An active object by name, at any depth.
		public static GameObject Find(string name) {
			// Names are compared whole, so a path with slashes finds only an object whose name
			// holds those slashes. Unity reads the slashes as a path through the hierarchy.
			return Engine.Objects(true).FirstOrDefault(g => g.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component CopyFor(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			owner.AddCopy(c);
			return c;
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && gameObject.activeInHierarchy) Engine.Enabled(m, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) { Debug.Log(message); }

		/// Calls the named method after the given seconds of scaled time.
		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, null, time); }

		public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName, false); }

		public void StartCoroutine(string methodName) {
			// This stub returns no Coroutine and starts the routine even while the object is
			// inactive. Unity logs an error for an inactive object and does not start the routine.
			IEnumerator routine = Engine.Method(GetType(), methodName)?.Invoke(this, null) as IEnumerator;
			if (routine != null) Engine.Resume(this, methodName, routine);
		}

		public void StopCoroutine(string methodName) { Engine.Cancel(this, methodName, true); }

		internal override Component CopyFor(GameObject owner) {
			MonoBehaviour m = (MonoBehaviour)base.CopyFor(owner);
			m.started = false;
			return m;
		}
	}

	public enum Space { Self }

	public class Transform : Component, IEnumerable {
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Transform up;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (up != null) up.children.Remove(this); else Engine.roots.Remove(gameObject);
				up = value;
				if (up != null) up.children.Add(this); else Engine.roots.Add(gameObject);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return up == null ? localPos : up.TransformPoint(localPos); }
			set { localPos = up == null ? value : up.InverseTransformPoint(value); }
		}
		public Quaternion rotation {
			get { return up == null ? localRot : up.rotation * localRot; }
			set { localRot = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
		}
		public Vector3 lossyScale { get { return up == null ? localScale : Vector3.Scale(up.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 d = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			position += TransformDirection(translation);
		}

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-5f) rotation = Quaternion.LookRotation(d);
		}

		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal override Component CopyFor(GameObject owner) {
			owner.transform.localPos = localPos;
			owner.transform.localRot = localRot;
			owner.transform.localScale = localScale;
			return owner.transform;
		}
	}
}
