// A stand-in for the Unity engine: textures, sound, animator, camera and GUI textures. Nothing is
// rendered or played: sounds are printed, and GUI textures are recorded with the drawn controls.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) { Engine.Log("Sound: " + (clip ? clip.name : "none")); }
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	/// <summary>
	/// The host gives the controller as rules "when bool X turns true, enter state S".
	/// </summary>
	public class Animator : Behaviour {
		public float speed = 1;
		private Dictionary<string, string> transitions = new Dictionary<string, string>();
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private string state = string.Empty;

		// host
		public void AddTransition(string boolName, string stateName) { transitions[boolName] = stateName; }

		public static int StringToHash(string name) {
			int hash = 17;
			foreach (char c in name) {
				hash = unchecked(hash * 31 + c);
			}
			return hash;
		}

		public void SetBool(string name, bool value) {
			bool before;
			bools.TryGetValue(name, out before);
			bools[name] = value;
			if (value && !before && transitions.ContainsKey(name)) {
				state = transitions[name];
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = StringToHash(state) }; }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.camera : null;
			}
		}

		private float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unitsPerPixel + Screen.width / 2f, (w.y - c.y) / unitsPerPixel + Screen.height / 2f, w.z - c.z);
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		// host: the place on screen in pixels, origin bottom left
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }

		internal static void DrawAll() {
			GUI.Reset();
			foreach (GUITexture t in Engine.Live<GUITexture>().Where(t => t.enabled)) {
				Rect r = t.pixelInset;
				GUI.Record("GUITexture", new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height), null, t.texture);
			}
		}
	}
}
