// Stand-in for the Unity engine (UnityEngine): objects, components, scripts and transforms, plain,
// with only the members that src/ and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// Only prefabs are instantiated: their builder makes the copy.
		public static Object Instantiate (Object original) {
			return Engine.Build (((GameObject)original).builder);
		}
		// The object goes at the end of the frame.
		public static void Destroy (Object obj) {
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal Func<GameObject> builder;
		bool activeValue = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public static GameObject Find (string name) {
			foreach (GameObject o in Engine.objects) {
				if (o.name == name && o.activeInHierarchy) return o;
			}
			return null;
		}

		public bool activeSelf { get { return activeValue; } }
		public bool activeInHierarchy {
			get { return activeValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active {
			get { return activeValue; }
			set { activeValue = value; Engine.Refresh (); }
		}
		// Destroyed, or under a destroyed parent.
		internal bool Gone {
			get { return destroyed || (transform.parent != null && transform.parent.gameObject.Gone); }
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T && !c.destroyed) return (T)c;
			}
			return null;
		}
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			c.Added ();
			Engine.Refresh ();
			return c;
		}

		// Calls the method by its name on each script of the object.
		internal void SendMessage (string method, object argument = null) {
			foreach (Component c in components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) b.Call (method, argument);
			}
		}

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		// Called when AddComponent has put it on its object.
		internal virtual void Added () { }
	}

	public class Behaviour : Component {
		bool enabledValue = true;
		public bool enabled {
			get { return enabledValue; }
			set { enabledValue = value; Engine.Refresh (); }
		}
	}

	public class MonoBehaviour : Behaviour {
		// live: enabled on an active object, as last told by OnEnable and OnDisable.
		internal bool awoken, live, started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}

		// Calls a method of the script by its name, as the engine and iTween do.
		internal void Call (string method, object argument = null) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { argument });
		}
	}

	// position is the parent's position + localPosition; rotation is the object's own.
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentValue;

		public Transform parent {
			get { return parentValue; }
			set { Vector3 keep = position; parentValue = value; position = keep; }
		}
		public Vector3 position {
			get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
			set { localPosition = parentValue == null ? value : value - parentValue.position; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 up { get { return rotation * new Vector3 (0, 1, 0); } }

		public void Translate (float x, float y, float z) {
			position = position + rotation * new Vector3 (x, y, z);
		}
		public Vector3 TransformPoint (Vector3 point) {
			return position + rotation * point;
		}
	}
}
