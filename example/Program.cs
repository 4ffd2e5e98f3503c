// Does Unity's part for the game: loads its first scene, runs the frames and takes a player's input as
// typed commands, one a line, from standard input (README: Start).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program {

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Engine.Load("GameBox");
		string line;
		while (!Engine.Quitted && (line = Console.ReadLine()) != null) {
			string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			try {
				Run(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine("can't read: " + line);
			}
		}
	}

	static void Run(string[] w) {
		switch (w[0]) {
			case "wait":
				Engine.Run(float.Parse(w[1]));
				break;
			case "load":
				Engine.Load(w[1]);
				Engine.Frame();
				break;
			case "send":
				GameObject target = Find(w[1]), other = w.Length > 3 ? Find(w[3]) : null;
				if (target != null && (w.Length < 4 || other != null)) Send(target, w[2], other, w.Length > 4 ? float.Parse(w[4]) : 0f);
				break;
			case "stay":
				GameObject stayer = Find(w[1]), staying = Find(w[2]);
				if (stayer != null && staying != null) Stay(stayer, staying, float.Parse(w[3]));
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(w[1], out key)) Console.WriteLine("unknown key: " + w[1]);
				else Press(key);
				break;
			case "axis":
				Input.SetAxis(w[1], float.Parse(w[2]));
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1]), 0f, 0f);
				break;
			case "pref":
				if (w.Length > 2) Pref(w[1], w[2]);
				else Console.WriteLine(w[1] + " = " + (PlayerPrefs.Get(w[1]) ?? "(unset)"));
				break;
			case "screen":
				Screen.width = int.Parse(w[1]);
				Screen.height = int.Parse(w[2]);
				break;
			case "show":
				GameObject shown = Find(w[1]);
				if (shown != null) Show(shown);
				break;
			default:
				Console.WriteLine("unknown command: " + w[0]);
				break;
		}
	}

	/// The object at a slash path of names from a root object, active or not.
	public static GameObject Find(string path) {
		string[] names = path.Split('/');
		Transform t = Engine.Roots.Select(g => g.transform).FirstOrDefault(g => g.name == names[0]);
		foreach (string name in names.Skip(1)) {
			if (t == null) break;
			t = t.Cast<Transform>().FirstOrDefault(c => c.name == name);
		}
		if (t == null) Console.WriteLine("no object at " + path);
		return t == null ? null : t.gameObject;
	}

	/// What Unity does for a click, a pointer or animation event, or a contact with other at a relative speed.
	public static void Send(GameObject target, string message, GameObject other = null, float speed = 0f) {
		object arg = null;
		if (other != null) arg = message.StartsWith("OnCollision") ? new Collision(other, Vector3.forward * speed) : (object)other.GetComponent<Collider>();
		target.SendMessage(message, arg);
		Engine.EndFrame();
	}

	/// Runs the frames, with OnTriggerStay from other on every physics step while it is active.
	public static void Stay(GameObject target, GameObject other, float seconds) {
		Action stay = () => { if (other.activeInHierarchy) target.SendMessage("OnTriggerStay", other.GetComponent<Collider>()); };
		Engine.Stepped += stay;
		Engine.Run(seconds);
		Engine.Stepped -= stay;
	}

	/// Runs one frame with the key pressed.
	public static void Press(KeyCode key) {
		Input.Press(key);
		Engine.Frame();
	}

	/// Stores a whole number as int, a decimal as float, else a string.
	public static void Pref(string key, string value) {
		int i;
		float f;
		if (int.TryParse(value, out i)) PlayerPrefs.SetInt(key, i);
		else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) PlayerPrefs.SetFloat(key, f);
		else PlayerPrefs.SetString(key, value);
	}

	/// The object's state (its position, rotation and local scale to four places), and each
	/// component's public fields and properties of its own class.
	static void Show(GameObject g) {
		Transform t = g.transform;
		Console.WriteLine(g.name + ": " + (g.activeSelf ? "active" : "inactive") + ", position " + Places(t.position) + ", rotation " + Places(t.eulerAngles) + ", scale " + Places(t.localScale));
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform))) {
			Type type = c.GetType();
			BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			var members = type.GetFields(own).Select(f => f.Name + "=" + Format(f.GetValue(c)))
				.Concat(type.GetProperties(own).Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name + "=" + Format(p.GetValue(c))));
			string state = c is Behaviour b && !b.enabled ? " (disabled)" : "";
			Console.WriteLine("  " + type.Name + state + ": " + string.Join(", ", members));
		}
	}

	static string Places(Vector3 v) { return string.Format("({0:0.####}, {1:0.####}, {2:0.####})", v.x, v.y, v.z); }

	static string Format(object value) {
		if (value == null || (value is UnityEngine.Object o && !o)) return "null";
		if (value is UnityEngine.Object) return value.ToString();
		if (value is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Format(d[k]))) + "}";
		if (value is IEnumerable e && !(value is string)) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		return value is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
	}
}
