// A small working replacement of iTween, in the forms that src/ calls: each call adds a tween that
// waits "delay", moves position, scale or rotation (as Euler angles) linearly to its target over
// "time", then calls "oncomplete" by name on its object and removes itself. Easing is not kept.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	string kind;
	float elapsed;
	bool running;
	Vector3 from, to;

	public static Hashtable Hash (params object[] pairs) {
		Hashtable args = new Hashtable ();
		for (int i = 0; i < pairs.Length; i += 2) args [pairs [i]] = pairs [i + 1];
		return args;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Add (target, "position", args); }
	public static void MoveTo (GameObject target, Vector3 position, float time) { MoveTo (target, Hash ("position", position, "time", time)); }
	public static void MoveAdd (GameObject target, Vector3 amount, float time) { Add (target, "position", Hash ("amount", amount, "time", time)); }
	// Starts at the given point and ends where the object stood.
	public static void MoveFrom (GameObject target, Vector3 position, float time) {
		Vector3 end = target.transform.position;
		target.transform.position = position;
		MoveTo (target, end, time);
	}
	public static void ScaleTo (GameObject target, Hashtable args) { Add (target, "scale", args); }
	public static void ScaleTo (GameObject target, Vector3 scale, float time) { ScaleTo (target, Hash ("scale", scale, "time", time)); }
	public static void RotateAdd (GameObject target, Hashtable args) { Add (target, "rotation", args); }
	public static void RotateAdd (GameObject target, Vector3 amount, float time) { RotateAdd (target, Hash ("amount", amount, "time", time)); }
	public static void Stop (GameObject target) {
		foreach (Component c in target.components) if (c is iTween) Destroy (c);
	}

	static void Add (GameObject target, string kind, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.kind = kind;
		tween.args = args;
	}

	float Number (string key) {
		return args.Contains (key) ? Convert.ToSingle (args [key]) : 0;
	}

	Vector3 Value {
		get { return kind == "scale" ? transform.localScale : kind == "rotation" ? transform.eulerAngles : transform.position; }
		set {
			if (kind == "scale") transform.localScale = value;
			else if (kind == "rotation") transform.rotation = Quaternion.Euler (value);
			else transform.position = value;
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float delay = Number ("delay"), time = Number ("time");
		if (elapsed < delay - 0.001f) return;
		if (!running) {
			// A part of the target that the call doesn't give keeps its value.
			running = true;
			from = Value;
			to = args.Contains (kind) ? (Vector3)args [kind] : from;
			if (args.Contains ("amount")) to = from + (Vector3)args ["amount"];
			if (args.Contains ("x")) to.x = Number ("x");
			if (args.Contains ("y")) to.y = Number ("y");
			if (args.Contains ("z")) to.z = Number ("z");
		}
		float part = time > 0 ? Math.Min (1, (elapsed - delay) / time) : 1;
		Value = from + (to - from) * part;
		if (part < 1) return;
		if (args.Contains ("oncomplete")) gameObject.SendMessage ((string)args ["oncomplete"]);
		Destroy (this);
	}
}
