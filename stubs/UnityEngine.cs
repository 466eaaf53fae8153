// Stand-in for the Unity engine, not Unity itself: the members that the game's scripts call, plus the
// seams that the host needs (build a scene, open it, run a frame, send a message). No rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		// The first script of that type on an active object of the scene.
		public static Object FindObjectOfType(Type type) {
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		// Clones a prefab into the scene, with copies of its components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var prefab = (GameObject)original;
			var clone = new GameObject(prefab.name + "(Clone)");
			foreach (var c in prefab.components) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			GameObject.scene.Add(clone);
			return clone;
		}
	}

	public class GameObject : Object {

		// The loaded scene's objects; prefabs are kept out of it.
		public static List<GameObject> scene = new List<GameObject>();

		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public static GameObject Find(string name) {
			return scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public void SetActiveRecursively(bool state) {
			activeSelf = state;
			foreach (var child in scene.Where(g => g.transform.parent == transform))
				child.SetActiveRecursively(state);
		}

		// Calls the method, private ones too, on each script of this object.
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToList())
				Application.Call(c, methodName, value);
		}
	}

	public class Transform {

		public GameObject gameObject;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		Transform parentTransform;

		// A new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set { var p = position; parentTransform = value; position = p; }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class MonoBehaviour : Component {

		public bool enabled = true;
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Application.Step(routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Material : Object {
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	public static class Input {

		// The key that the host holds down for this frame.
		public static KeyCode? down;

		public static bool GetKeyDown(KeyCode key) { return down == key; }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	// Kept in a file, as Unity does: PLAYERPREFS names it, else PlayerPrefs.txt in the working folder.
	public static class PlayerPrefs {

		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Read() {
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]);
		}

		static string Get(string key, string missing) {
			string value;
			return Read().TryGetValue(key, out value) ? value : missing;
		}

		static void Set(string key, string value) {
			var all = Read();
			all[key] = value;
			File.WriteAllLines(path, all.Select(p => p.Key + "\t" + p.Value));
		}

		public static string GetString(string key) { return Get(key, ""); }

		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key) { return int.Parse(Get(key, "0"), CultureInfo.InvariantCulture); }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static float GetFloat(string key) { return float.Parse(Get(key, "0"), CultureInfo.InvariantCulture); }
	}

	public static class Application {

		public static string loadedLevelName;

		// The host's part: builds the named scene's objects.
		public static Action<string> build;

		static string next;

		// Running coroutines, with the scaled seconds each still waits.
		static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) {
			next = name;
		}

		// Drops the old scene's objects and coroutines, builds the new scene and starts its scripts.
		public static void Open(string name) {
			GameObject.scene.Clear();
			routines.Clear();
			next = null;
			loadedLevelName = name;
			build(name);
			Starts();
		}

		// One frame: Start where due, the host's input, Update, then coroutines; a load ends it.
		public static void Frame(float seconds, Action input = null) {
			Time.deltaTime = seconds * Time.timeScale;
			var waiting = routines.Keys.ToList();
			Starts();
			if (input != null) input();
			foreach (var b in Behaviours())
				if (b.started && Live(b)) Call(b, "Update", null);
			foreach (var r in waiting) {
				routines[r] -= Time.deltaTime;
				// A little slack for the rounding of the frames' float seconds.
				if (routines[r] <= 1e-4f) Step(r);
			}
			Input.down = null;
			if (next != null) Open(next);
		}

		internal static void Step(IEnumerator routine) {
			if (routine.MoveNext()) {
				var wait = routine.Current as WaitForSeconds;
				routines[routine] = wait == null ? 0 : wait.seconds;
			} else {
				routines.Remove(routine);
			}
		}

		static void Starts() {
			foreach (var b in Behaviours())
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
		}

		static List<MonoBehaviour> Behaviours() {
			return GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		static bool Live(MonoBehaviour b) {
			return b.enabled && b.gameObject.activeInHierarchy;
		}

		// As Unity does, a script's exception is logged and the game goes on.
		internal static void Call(object target, string name, object arg) {
			var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.Log(e.InnerException);
			}
		}
	}
}
