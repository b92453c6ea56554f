// Stand-in for the Unity engine: runs the game's scripts outside Unity. It keeps the open scene's
// objects, sends the engine's messages in a fixed frame loop (Engine) and runs coroutines. It draws
// and plays nothing, but prints a line for what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// True for any reference that is not null, unlike Unity, where a destroyed object also
		/// counts as false.
		/// </summary>
		public static implicit operator bool (Object o) {
			return (object) o != null;
		}

		/// <summary>A copy of a GameObject with its components and children, active and in the scene;
		/// references inside the copied hierarchy point into the copy.</summary>
		public static Object Instantiate (Object original) {
			var map = new Dictionary<object, object> ();
			// The copy keeps the original's name, and the top copy is always active. Unity instead
			// appends "(Clone)" to the name and keeps the original's active state. Only a
			// GameObject can be passed here, while Unity also accepts a component.
			GameObject copy = ((GameObject) original).Copy (null, map);
			foreach (Component c in map.Values.OfType<Component> ()) {
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value != null && map.ContainsKey (value)) f.SetValue (c, map[value]);
					}
				}
			}
			return copy;
		}

		public static void DontDestroyOnLoad (Object target) {
			(target as GameObject ?? ((Component) target).gameObject).root.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject () : this ("New Game Object") {}

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add (this);
		}

		internal GameObject root {
			get { return transform.parent == null ? this : transform.parent.gameObject.root; }
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Camera camera { get { return GetComponent<Camera> (); } }

		public void SetActive (bool value) {
			if (value != activeSelf) Debug.Log (name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>
		/// Awake waits for the next Engine.Frame, unlike Unity, which calls Awake inside
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.scene.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}

		public void SendMessage (string methodName, object value = null) {
			if (!Send (methodName, value)) Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Calls the method, private ones too, on every behaviour that has it; a returned
		/// IEnumerator runs as a coroutine. False when no behaviour has it.</summary>
		internal bool Send (string methodName, object value) {
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) {
				MethodInfo m = b.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m == null) continue;
				received = true;
				ParameterInfo[] p = m.GetParameters ();
				Engine.Guard (() => Engine.Invoke (b, m, p.Length == 0 ? null : new[] { p[0].ParameterType.IsInstanceOfType (value) ? value : Convert.ChangeType (value, p[0].ParameterType, CultureInfo.InvariantCulture) }));
			}
			return received;
		}

		internal GameObject Copy (Transform parent, Dictionary<object, object> map) {
			var copy = new GameObject (name) { tag = tag };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.eulerAngles = transform.eulerAngles;
			if (parent != null) copy.activeSelf = activeSelf;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components) {
				Component k = c.Clone (copy);
				copy.components.Add (k);
				map[c] = k;
			}
			foreach (GameObject child in Engine.scene.Where (g => g.transform.parent == transform).ToList ()) child.Copy (copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component Clone (GameObject owner) {
			var c = (Component) MemberwiseClone ();
			c.gameObject = owner;
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (new Engine.Routine { owner = this, steps = routine });
		}
	}

	/// <summary>Turns only about the up axis, kept exact in eulerAngles.y; a parent moves its
	/// children but does not turn them.</summary>
	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set { Vector3 world = position; parentTransform = value; position = world; }
		}

		public Vector3 forward { get { return TransformDirection (Vector3.forward); } }

		public Vector3 TransformDirection (Vector3 direction) {
			double a = eulerAngles.y * Math.PI / 180;
			return new Vector3 ((float) (direction.x * Math.Cos (a) + direction.z * Math.Sin (a)), direction.y, (float) (direction.z * Math.Cos (a) - direction.x * Math.Sin (a)));
		}

		public void Rotate (Vector3 angles) {
			eulerAngles = eulerAngles + angles;
		}

		public void Translate (Vector3 translation) {
			position = position + TransformDirection (translation);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }

		public Vector3 normalized {
			get { float m = Distance (this, new Vector3 ()); return m > 0 ? this * (1 / m) : this; }
		}

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance (Vector3 a, Vector3 b) { return (float) Math.Sqrt (Dot (a - b, a - b)); }

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	/// <summary>The engine's own part, called by the host: the frame loop, key input and a reset
	/// of the world.</summary>
	public static class Engine {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public double resumeAt;
		}

		internal static readonly List<GameObject> scene = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static KeyCode? nextKeyUp;
		static double time;

		/// <summary>Every object of the open scene, inactive ones too.</summary>
		public static IEnumerable<GameObject> Objects { get { return scene; } }

		public static void ReleaseKey (KeyCode key) {
			nextKeyUp = key;
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / Time.deltaTime); i++) Frame ();
		}

		public static void Frame () {
			time += Time.deltaTime;
			Input.released = nextKeyUp;
			nextKeyUp = null;
			foreach (MonoBehaviour b in Live ()) if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
			foreach (MonoBehaviour b in Live ()) if (!b.started && b.enabled) { b.started = true; Call (b, "Start"); }
			foreach (MonoBehaviour b in Live ()) if (b.enabled) Call (b, "FixedUpdate");
			Triggers ();
			foreach (MonoBehaviour b in Live ()) if (b.enabled) Call (b, "Update");
			// A routine of a hidden object only pauses and resumes once its object is active
			// again. Unity instead stops the coroutines of a deactivated object.
			foreach (Routine r in routines.ToList ()) {
				if (!scene.Contains (r.owner.gameObject)) routines.Remove (r);
				else if (r.owner.gameObject.activeInHierarchy && time + 1e-6 >= r.resumeAt) Resume (r);
			}
			Input.released = null;
		}

		public static void Reset () {
			scene.Clear ();
			routines.Clear ();
			touching.Clear ();
			PlayerPrefs.DeleteAll ();
			time = 0;
			nextKeyUp = Input.released = null;
			Application.loadedLevelName = "";
			Application.quit = false;
			StartApp.StartAppWrapper.adLoaded = false;
			Unibiller.Reset ();
		}

		internal static void Guard (Action call) {
			try {
				call ();
			} catch (Exception e) {
				e = e is TargetInvocationException ? e.InnerException : e;
				Debug.Log (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		internal static void Resume (Routine r) {
			routines.Remove (r);
			bool more = false;
			Guard (() => more = r.steps.MoveNext ());
			if (!more) return;
			var wait = r.steps.Current as WaitForSeconds;
			r.resumeAt = time + (wait == null ? Time.deltaTime : wait.seconds);
			routines.Add (r);
		}

		// Behaviours of active objects still in the scene, checked as each is reached.
		static IEnumerable<MonoBehaviour> Live () {
			foreach (GameObject g in scene.ToList ())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ())
					if (scene.Contains (g) && g.activeInHierarchy) yield return b;
		}

		static void Call (MonoBehaviour b, string methodName) {
			MethodInfo m = b.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null) Guard (() => Invoke (b, m, null));
		}

		internal static void Invoke (MonoBehaviour b, MethodInfo m, object[] args) {
			if (m.Invoke (b, args) is IEnumerator routine) b.StartCoroutine (routine);
		}

		/// <summary>
		/// Only OnTriggerEnter is sent, once for each side of a new touch, with no Rigidbody or
		/// isTrigger needed. Unity also sends OnTriggerStay and OnTriggerExit.
		/// </summary>
		static void Triggers () {
			List<Collider> colliders = scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Collider> ()).ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			foreach (Collider a in colliders) {
				foreach (Collider b in colliders) {
					if (a.gameObject == b.gameObject || Vector3.Distance (a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b))) a.gameObject.Send ("OnTriggerEnter", b);
				}
			}
			touching = now;
		}
	}

	public static class Time {
		/// <summary>
		/// The same 0.02 seconds every frame, unlike Unity, where deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the run, unlike Unity, which saves them between sessions.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key) { return values.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key) { return values.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Random {
		static readonly System.Random generator = new System.Random ();

		public static int Range (int min, int max) {
			return generator.Next (min, max);
		}
	}

	public static class Mathf {
		public static int CeilToInt (float f) { return (int) Math.Ceiling (f); }
		public static int Min (int a, int b) { return Math.Min (a, b); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static KeyCode? released;

		public static bool GetKeyUp (KeyCode key) {
			return released == key;
		}
	}

	public class AudioClip : Object {}

	/// <summary>Plays nothing; PlayOneShot prints the clip's name as the sound a player would hear.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool playOnAwake = true;
		public float minDistance = 1;
		public float dopplerLevel = 1;

		/// <summary>
		/// Does nothing and prints nothing, unlike Unity, which plays the clip.
		/// </summary>
		public void Play () {}

		public void PlayOneShot (AudioClip sound) {
			Debug.Log ("Sound: " + sound.name);
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { GameObject g = Engine.scene.FirstOrDefault (o => o.tag == "MainCamera" && o.activeInHierarchy); return g == null ? null : g.camera; }
		}
	}

	public enum WrapMode { Default, Loop }

	public class Animation : Behaviour {
		public WrapMode wrapMode;
	}

	public class LODGroup : Component {}

	/// <summary>A sphere: two colliders touch when their positions are nearer than the sum of their radii.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class HideInInspector : Attribute {}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {}
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static bool quit;

		/// <summary>Scenes are not written, so loading one only removes the objects that
		/// DontDestroyOnLoad did not keep.</summary>
		public static void LoadLevel (string name) {
			Debug.Log ("Scene loaded: " + name);
			loadedLevelName = name;
			Engine.scene.RemoveAll (g => !g.root.kept);
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			return new AsyncOperation { level = name };
		}

		public static void Quit () {
			Debug.Log ("Application quit");
			quit = true;
		}
	}

	/// <summary>A level that is ready at once: progress stays at 0.9 until activation is allowed,
	/// and then the level loads.</summary>
	public class AsyncOperation {
		internal string level;
		public float progress = 0.9f;
		public bool isDone;

		public bool allowSceneActivation {
			get { return isDone; }
			set { if (value && !isDone) { isDone = true; Application.LoadLevel (level); } }
		}
	}
}
