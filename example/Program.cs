// Starts the game at StartSurface and plays the engine's part: each typed command is input for one
// frame, or a wait of several.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {
	public static void Main () {
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) Run (line);
	}

	// A fresh start: nothing saved, no input, a PC; StartSurface loaded and its first frame run.
	public static void Start () {
		Scenes.Register ();
		PlayerPrefs.DeleteAll ();
		// Input.Clear keeps a touch that has not ended as Stationary, so a touch from an earlier
		// run would last without this.
		Input.touches = new Touch[0];
		Application.platform = RuntimePlatform.WindowsPlayer;
		Engine.quit = false;
		Application.LoadLevel ("StartSurface");
		// LoadLevel only queues the scene. The first Frame builds it at its end, and the second
		// runs its scripts' Start and first Update.
		Engine.Frame ();
		Engine.Frame ();
	}

	public static void Run (string line) {
		string[] w = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// The second word names the object. For click, move and push, a missing object prints a
		// message and runs no frame.
		GameObject o = w.Length > 1 ? GameObject.Find (w [1]) : null;
		if (o == null && (w [0] == "click" || w [0] == "move" || w [0] == "push")) {
			Console.WriteLine ("No active object " + w [1]);
			return;
		}
		// Engine.Frame calls tap after each Start and before the physics step and Update.
		Action tap = null;
		switch (w [0]) {
		case "click":
			tap = o.GetComponent<tk2dUIItem> ().Click;
			break;
		case "mouse":
			Input.mousePosition = new Vector3 (Number (w [2]), Number (w [3]), 0);
			// Any first word other than down or up only moves the pointer. Input.Clear drops a
			// press or release after one frame.
			Input.mouseDown = w [1] == "down";
			Input.mouseUp = w [1] == "up";
			break;
		case "touch":
			// Any phase word not matched here counts as Ended, so "touch end 400 240" taps once
			// and the touch goes at the frame's end.
			TouchPhase phase = w [1] == "began" ? TouchPhase.Began : w [1] == "moved" ? TouchPhase.Moved : w [1] == "canceled" ? TouchPhase.Canceled : TouchPhase.Ended;
			Input.touches = new Touch[] { new Touch { position = new Vector2 (Number (w [2]), Number (w [3])), phase = phase } };
			break;
		case "key":
			// The key is always Escape, whatever follows the command.
			Input.keyUp = KeyCode.Escape;
			break;
		case "android":
			Application.platform = RuntimePlatform.Android;
			break;
		case "wait":
			for (int i = (int)Math.Round (Number (w [1]) / Time.deltaTime); i > 0 && !Engine.quit; i--) Engine.Frame ();
			return;
		case "move":
			o.transform.position = new Vector3 (Number (w [2]), Number (w [3]), Number (w [4]));
			// Only a turn about y is set, from an optional sixth word; without one the object
			// faces the default.
			o.transform.rotation = Quaternion.Euler (0, w.Length > 5 ? Number (w [5]) : 0, 0);
			break;
		case "push":
			o.rigidbody.velocity = new Vector3 (Number (w [2]), Number (w [3]), Number (w [4]));
			break;
		case "pref":
			int whole;
			// "pref Sound 1" saves an int, while "pref Volume 0.5" saves a float.
			if (int.TryParse (w [2], out whole)) PlayerPrefs.SetInt (w [1], whole);
			else PlayerPrefs.SetFloat (w [1], Number (w [2]));
			break;
		case "show":
			Show (w.Length > 1 ? w [1] : null);
			break;
		case "prefs":
			foreach (var pref in PlayerPrefs.saved) Console.WriteLine (pref.Key + " = " + pref.Value);
			break;
		case "quit":
			Engine.quit = true;
			return;
		default:
			Console.WriteLine ("Unknown command " + w [0]);
			return;
		}
		// Each command that reaches here runs exactly one frame.
		Engine.Frame (tap);
	}

	static float Number (string text) {
		// The invariant culture reads "0.5" the same in every locale. Text that is not a number
		// throws.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	// The scene, GameData's fields and each active object; or only the named object.
	static void Show (string name) {
		if (name == null) {
			Console.WriteLine ("Scene " + Application.loadedLevelName);
			foreach (FieldInfo field in typeof (GameData).GetFields ()) Console.WriteLine ("  GameData." + field.Name + " = " + field.GetValue (null));
		}
		foreach (GameObject o in Engine.objects) {
			if (!o.activeInHierarchy || (name != null && o.name != name)) continue;
			string path = o.name;
			// Walks up through the parents, giving for example "Page2/PageLock/Gear1".
			for (Transform p = o.transform.parent; p != null; p = p.parent) path = p.name + "/" + path;
			string text = "  " + path + " at " + o.transform.position + " scale " + o.transform.localScale + " rotation " + o.transform.eulerAngles;
			if (o.GetComponent<tk2dSprite> () != null) text += " sprite " + o.GetComponent<tk2dSprite> ().CurrentSprite.name;
			if (o.GetComponent<tk2dTextMesh> () != null) text += " text \"" + o.GetComponent<tk2dTextMesh> ().text + "\"";
			if (o.renderer != null && !o.renderer.enabled) text += " hidden";
			Console.WriteLine (text);
		}
	}
}
