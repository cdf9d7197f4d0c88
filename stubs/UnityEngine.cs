// Stand-in for the Unity engine's UnityEngine namespace: a plain replacement with only the members
// that src/, the example and the tests call, so that the game's scripts build and run here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0) { }
		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return new Vector3 (x / m, y / m, z / m); } }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public class GameObject {
		// The objects of the scene that is loaded now; the example starts each scene with a new list.
		public static readonly List<GameObject> live = new List<GameObject> ();
		public string name;
		public bool active = true;
		public Transform transform;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<RectTransform> ();
			live.Add (this);
		}
		public void SetActive (bool value) { active = value; }
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.Find (type.IsInstanceOfType); }
		public static GameObject Find (string name) { return live.Find (g => g.active && g.name == name); }
		// Calls the named method, public or private, on every component, as Unity's messages do.
		public void SendMessage (string methodName) {
			foreach (Component component in components) {
				MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
					method.Invoke (component, null);
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		public Vector3 position;
		readonly List<Transform> children = new List<Transform> ();
		public void SetParent (Transform parent) { parent.children.Add (this); }
		public Transform GetChild (int index) { return children[index]; }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}

	public static class RectTransformUtility {
		// Screen-space overlay: the local point is the screen point less the rect's position.
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = new Vector2 (screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	public class Camera : Behaviour { }

	public class AudioSource : Behaviour {
		public float volume = 1;
	}

	// The keyboard axes that the host holds.
	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}
	}

	// Says what the engine would do; LoadLevel keeps the loaded scene's name.
	public static class Application {
		public static string loadedLevelName;
		public static void OpenURL (string url) { Console.WriteLine ("Application.OpenURL: would open " + url); }
		public static void Quit () { Console.WriteLine ("Application.Quit: the game would quit"); }
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Console.WriteLine ("Application.LoadLevel: would load scene " + name);
		}
	}

	// Kept in PlayerPrefs.txt (key=value lines) in the working folder: read at first use and written
	// on each set, so that the values outlive a run as Unity's do.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs () {
			if (prefs == null)
				prefs = File.Exists (file) ? File.ReadLines (file).Where (l => l.Contains ('=')).ToDictionary (l => l.Substring (0, l.IndexOf ('=')), l => l.Substring (l.IndexOf ('=') + 1)) : new Dictionary<string, string> ();
			return prefs;
		}
		public static void SetString (string key, string value) {
			Prefs ()[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
		public static void SetInt (string key, int value) { SetString (key, value.ToString ()); }
		public static string GetString (string key) {
			string value;
			Prefs ().TryGetValue (key, out value);
			return value ?? "";
		}
		public static int GetInt (string key) {
			int value;
			int.TryParse (GetString (key), out value);
			return value;
		}
	}
}
