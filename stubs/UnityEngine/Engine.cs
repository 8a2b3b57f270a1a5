// Stand-in for the Unity engine (UnityEngine): the frame loop, scenes and prefabs that the host
// registers and drives, and the engine's static services, plain, with only the members that src/
// and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		internal static string nextScene;
		internal static List<AsyncOperation> loads = new List<AsyncOperation> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static int building;

		public static void AddScene (string name, Action builder) {
			scenes [name] = builder;
		}
		// A prefab stands outside the scene; Instantiate runs its builder.
		public static GameObject AddPrefab (string name, Func<GameObject> builder) {
			GameObject prefab = new GameObject (name);
			objects.Remove (prefab);
			prefab.builder = builder;
			prefabs [name] = prefab;
			return prefab;
		}

		// What a builder adds gets Awake and OnEnable when the builder returns.
		internal static GameObject Build (Func<GameObject> builder) {
			building++;
			GameObject root = builder ();
			building--;
			Refresh ();
			return root;
		}

		// Sends Awake, OnEnable and OnDisable where a script's state has changed.
		internal static void Refresh () {
			if (building > 0) return;
			foreach (GameObject o in objects.ToArray ()) {
				foreach (Component c in o.components.ToArray ()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null) continue;
					bool live = b.enabled && o.activeInHierarchy && !b.destroyed;
					if (live == b.live) continue;
					b.live = live;
					if (live && !b.awoken) {
						b.awoken = true;
						b.Call ("Awake");
					}
					b.Call (live ? "OnEnable" : "OnDisable");
				}
			}
		}

		// The components of T on active objects.
		internal static List<T> All<T> () where T : Component {
			List<T> found = new List<T> ();
			foreach (GameObject o in objects.ToArray ()) {
				if (!o.activeInHierarchy) continue;
				foreach (Component c in o.components.ToArray ()) {
					if (c is T && !c.destroyed) found.Add ((T)c);
				}
			}
			return found;
		}

		// One frame: Start, the host's input (as the UI takes taps in its Update), the physics step,
		// Update, coroutines, then destroyed objects go and a requested scene replaces the current one.
		public static void Frame (Action input = null) {
			foreach (MonoBehaviour b in All<MonoBehaviour> ()) {
				if (b.live && !b.started) {
					b.started = true;
					b.Call ("Start");
				}
			}
			if (input != null) input ();
			Physics.Step ();
			foreach (MonoBehaviour b in All<MonoBehaviour> ()) {
				if (b.live && b.started && !b.destroyed) b.Call ("Update");
			}
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!c.Step ()) coroutines.Remove (c);
			}
			foreach (AsyncOperation load in loads.ToArray ()) load.Step ();
			objects.RemoveAll (o => o.Gone);
			foreach (GameObject o in objects) o.components.RemoveAll (c => c.destroyed);
			Input.Clear ();
			Time.frame++;
			if (nextScene != null) Load ();
		}

		static void Load () {
			string name = nextScene;
			nextScene = null;
			Action builder;
			if (!scenes.TryGetValue (name, out builder)) {
				Console.WriteLine ("No scene " + name);
				return;
			}
			objects.Clear ();
			coroutines.Clear ();
			loads.Clear ();
			Physics.touching.Clear ();
			Application.loadedLevelName = name;
			Build (delegate { builder (); return null; });
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (c.Next ()) coroutines.Add (c);
		}

		class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			float until;
			AsyncOperation load;

			// Runs to the next yield; false at the end.
			public bool Next () {
				if (!routine.MoveNext ()) return false;
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				until = wait == null ? 0 : Time.time + wait.seconds;
				load = routine.Current as AsyncOperation;
				return true;
			}
			// False when it has ended or its object is inactive or gone.
			public bool Step () {
				if (owner.destroyed || owner.gameObject.Gone || !owner.gameObject.activeInHierarchy) return false;
				if (Time.time < until - 0.001f || (load != null && !load.isDone)) return true;
				return Next ();
			}
		}
	}

	public static class Time {
		internal static int frame;
		public static float deltaTime = 0.02f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get { return frame * deltaTime; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape, Menu }
	public enum RuntimePlatform { WindowsPlayer, Android }
	public enum SystemLanguage { English, Chinese }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// State that the host sets; a press, release or key lasts one frame.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode keyUp;
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches [index]; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
		public static bool GetKeyUp (KeyCode key) { return key == keyUp; }

		internal static void Clear () {
			mouseDown = mouseUp = false;
			keyUp = KeyCode.None;
			touches = Array.FindAll (touches, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
			for (int i = 0; i < touches.Length; i++) touches [i].phase = TouchPhase.Stationary;
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Its progress rises a quarter a frame; at 1 the scene loads.
	public class AsyncOperation {
		public float progress;
		public bool isDone;
		internal string scene;

		internal void Step () {
			progress += 0.25f;
			if (progress < 1) return;
			isDone = true;
			Engine.loads.Remove (this);
			Application.LoadLevel (scene);
		}
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName;
		public static SystemLanguage systemLanguage {
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
		}

		// The scene replaces the current one at the end of the frame.
		public static void LoadLevel (string name) {
			Engine.nextScene = name;
		}
		public static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation load = new AsyncOperation { scene = name };
			Engine.loads.Add (load);
			return load;
		}
		public static void OpenURL (string url) {
			Console.WriteLine ("Open URL " + url);
		}
		public static void Quit () {
			Console.WriteLine ("Quit");
			Engine.quit = true;
		}
	}

	public static class Resources {
		public static Object Load (string path) { return Engine.prefabs [path]; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		public static SortedDictionary<string, object> saved = new SortedDictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) {
			object value;
			return saved.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}
		public static float GetFloat (string key, float defaultValue) {
			object value;
			return saved.TryGetValue (key, out value) && value is float ? (float)value : defaultValue;
		}
		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetFloat (string key, float value) { saved [key] = value; }
		public static void DeleteAll () { saved.Clear (); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class GUI {
		public static void Label (Rect position, string text) { }
	}

	public static class Handheld {
		public static void Vibrate () { Console.WriteLine ("Vibrate"); }
	}
}
