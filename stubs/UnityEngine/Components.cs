// Stand-in for the Unity engine (UnityEngine): camera, sound and renderer components, plain, with
// only the members that src/ and the example call. Nothing is drawn or heard.
using System;
using System.Globalization;

namespace UnityEngine {
	// Orthographic, 100 px a unit around its position, looking along +z.
	public class Camera : Behaviour {
		public static Camera main { get { return GameObject.Find ("Main Camera").GetComponent<Camera> (); } }

		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3 (d.x * 100 + Screen.width / 2, d.y * 100 + Screen.height / 2, d.z);
		}
		public Ray ScreenPointToRay (Vector3 position) {
			Vector3 c = transform.position;
			Vector3 origin = new Vector3 (c.x + (position.x - Screen.width / 2) / 100f, c.y + (position.y - Screen.height / 2) / 100f, c.z);
			return new Ray (origin, new Vector3 (0, 0, 1));
		}
	}

	// Play prints a line in place of the sound.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public float pitch = 1;
		public bool mute;

		public void Play () {
			if (!mute) Console.WriteLine (string.Format (CultureInfo.InvariantCulture, "{0} plays, volume {1:0.##}, pitch {2:0.##}", name, volume, pitch));
		}
		public void Stop () { }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}
}
