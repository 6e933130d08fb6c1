// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts, the example
// and the tests call. It renders nothing; it does the engine's plain work that the scripts rely on:
// objects and their active state, the life cycle, frames, coroutines, messages, scene loads and prefs.
// Host holds the calls that the engine itself makes, for the program that plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {

		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static List<GameObject> objects = new List<GameObject> ();
		internal static HashSet<GameObject> kept = new HashSet<GameObject> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static List<Routine> routines = new List<Routine> ();
		static HashSet<Assembly> scriptAssemblies = new HashSet<Assembly> ();
		static List<(FieldInfo, object)> firstStatics = new List<(FieldInfo, object)> ();
		static Dictionary<(Type, string), MethodInfo> callbacks = new Dictionary<(Type, string), MethodInfo> ();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		internal static bool building;

		class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public float wait;
		}

		/// <summary>
		/// The loaded scene's objects and the kept ones, in creation order, inactive ones too.
		/// </summary>
		public static IEnumerable<GameObject> Objects {
			get { return objects; }
		}

		public static void RegisterScene (string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// Ends every object but the kept ones, with OnDestroy for their woken behaviours, builds the
		/// scene, then wakes its active objects in creation order, once all of them hold their fields.
		/// </summary>
		public static void LoadScene (string name) {
			foreach (GameObject o in objects.Where (o => !kept.Contains (o.Root))) {
				foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour> ().Where (b => b.awoken)) {
					Call (b, "OnDestroy");
				}
				o.destroyed = true;
			}
			objects.RemoveAll (o => o.destroyed);
			routines.RemoveAll (r => r.owner.gameObject.destroyed);
			int first = objects.Count;
			building = true;
			try {
				scenes[name] ();
			} finally {
				building = false;
			}
			foreach (GameObject o in objects.GetRange (first, objects.Count - first)) {
				if (o.activeInHierarchy) {
					Activate (o, false);
				}
			}
		}

		/// <summary>
		/// A new launch: every object goes, and the scripts' static fields get back the values they had
		/// before any script ran, as in Unity's fresh scripting domain. Saved prefs stay.
		/// </summary>
		public static void Restart () {
			foreach (GameObject o in objects) {
				o.destroyed = true;
			}
			objects.Clear ();
			kept.Clear ();
			routines.Clear ();
			PlayerPrefs.values = null;
			foreach ((FieldInfo field, object value) in firstStatics) {
				field.SetValue (null, value);
			}
		}

		public static void PressKey (KeyCode key) {
			keysDown.Add (key);
		}

		/// <summary>
		/// Start for behaviours that have not started, then FixedUpdate and Update for those on active
		/// objects, then the coroutines that were waiting when the frame began.
		/// </summary>
		public static void RunFrame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Routine[] waiting = routines.ToArray ();
			foreach (string step in new[] { "Start", "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour b in objects.ToArray ().SelectMany (o => o.GetComponents<MonoBehaviour> ())) {
					if (b.gameObject.destroyed || !b.gameObject.activeInHierarchy) {
						continue;
					}
					if (step != "Start") {
						Call (b, step);
					} else if (!b.started) {
						b.started = true;
						Call (b, step);
					}
				}
			}
			foreach (Routine r in waiting) {
				if (routines.Contains (r) && (r.wait -= deltaTime) <= 0) {
					Step (r);
				}
			}
			keysDown.Clear ();
		}

		internal static void Register (GameObject o) {
			objects.Add (o);
		}

		/// <summary>
		/// The first component of a scripts' assembly is added before any script runs: its static
		/// values are kept then, for Restart.
		/// </summary>
		internal static void Added (Component c) {
			Assembly scripts = c.GetType ().Assembly;
			if (scripts != typeof (Host).Assembly && scriptAssemblies.Add (scripts)) {
				foreach (FieldInfo field in scripts.GetTypes ().SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))) {
					if (!field.IsInitOnly && !field.IsLiteral) {
						firstStatics.Add ((field, field.GetValue (null)));
					}
				}
			}
			if (c is MonoBehaviour b && !building && c.gameObject.activeInHierarchy) {
				Wake (b);
			}
		}

		/// <summary>
		/// Awake once, then OnEnable, for an object that has just become active; with its active
		/// children when asked.
		/// </summary>
		internal static void Activate (GameObject o, bool withChildren) {
			foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour> ()) {
				Wake (b);
			}
			if (withChildren) {
				foreach (Transform child in o.transform.children.ToArray ()) {
					if (child.gameObject.activeSelf) {
						Activate (child.gameObject, true);
					}
				}
			}
		}

		static void Wake (MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (!b.onEnableCalled) {
				b.onEnableCalled = true;
				Call (b, "OnEnable");
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones too; an exception is logged and the game goes
		/// on, as in Unity.
		/// </summary>
		internal static bool Call (object target, string method, params object[] args) {
			if (!callbacks.TryGetValue ((target.GetType (), method), out MethodInfo m)) {
				m = target.GetType ().GetMethods (AnyInstance).FirstOrDefault (x => x.Name == method && x.GetParameters ().Length <= 1);
				callbacks[(target.GetType (), method)] = m;
			}
			if (m == null) {
				return false;
			}
			try {
				object result = m.Invoke (target, m.GetParameters ().Length == 0 ? null : args.Take (1).ToArray ());
				if (result is IEnumerator steps) {
					Routine r = new Routine { owner = (MonoBehaviour)target, name = method, steps = steps };
					routines.Add (r);
					Step (r);
				}
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
			return true;
		}

		internal static void StopRoutines (MonoBehaviour owner, string name) {
			routines.RemoveAll (r => r.owner == owner && r.name == name);
		}

		static void Step (Routine r) {
			bool more = false;
			try {
				more = r.steps.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e.GetType ().Name + ": " + e.Message);
			}
			if (more) {
				r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0f;
			} else {
				routines.Remove (r);
			}
		}

		internal static GameObject Copy (GameObject source, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (source.name);
			copy.activeSelf = source.activeSelf;
			copies[source] = copy;
			copy.transform.localPosition = source.transform.localPosition;
			copies[source.transform] = copy.transform;
			foreach (Component c in source.GetComponents<Component> ().Where (c => !(c is Transform))) {
				Component twin = c.Twin ();
				twin.gameObject = copy;
				copy.components.Add (twin);
				copies[c] = twin;
			}
			foreach (Transform child in source.transform.children) {
				Copy (child.gameObject, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		/// <summary>
		/// A copy's fields that point into the original point at the same place in the copy.
		/// </summary>
		internal static void Relink (Dictionary<Object, Object> copies) {
			foreach (Component c in copies.Values.OfType<Component> ()) {
				for (Type t = c.GetType (); t != null; t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (AnyInstance | BindingFlags.DeclaredOnly)) {
						if (f.GetValue (c) is Object o && copies.TryGetValue (o, out Object twin)) {
							f.SetValue (c, twin);
						}
					}
				}
			}
		}
	}

	public class Object {

		public virtual string name { get; set; }

		/// <summary>
		/// Copies the object with its components and children to the scene's root; an active copy
		/// wakes at once.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Host.Copy (source, copies);
			Host.Relink (copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			if (copy.activeSelf && !Host.building) {
				Host.Activate (copy, true);
			}
			return (T)copies[original];
		}

		public static void DontDestroyOnLoad (Object target) {
			Host.kept.Add ((target as GameObject ?? (target as Component).gameObject).Root);
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public Transform transform { get; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Host.Register (this);
		}

		public bool activeSelf {
			get { return active; }
			internal set { active = value; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root {
			get { return transform.parent == null ? this : transform.parent.gameObject.Root; }
		}

		public void SetActive (bool value) {
			bool wasActive = activeInHierarchy;
			active = value;
			if (!wasActive && activeInHierarchy && !Host.building) {
				Host.Activate (this, true);
			} else if (wasActive && !activeInHierarchy) {
				foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour> ()) {
					b.onEnableCalled = false;
				}
			}
		}

		/// <summary>
		/// Adds first what the type's RequireComponent names; at run time the new behaviour wakes at
		/// once.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			return (T)AddComponent (typeof (T));
		}

		Component AddComponent (Type type) {
			foreach (RequireComponent required in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (!components.Any (c => required.type.IsInstanceOfType (c))) {
					AddComponent (required.type);
				}
			}
			Component added = (Component)Activator.CreateInstance (type);
			added.gameObject = this;
			components.Add (added);
			Host.Added (added);
			return added;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () {
			return components.OfType<T> ().ToArray ();
		}

		/// <summary>
		/// This object's components and those of its active children, depth first.
		/// </summary>
		public T[] GetComponentsInChildren<T> () {
			return components.OfType<T> ().Concat (transform.children.Where (c => c.gameObject.activeSelf).SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public void SendMessage (string methodName) {
			SendMessage (methodName, null);
		}

		/// <summary>
		/// Calls the named method on every component that has it; none having it is logged as an error.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToArray ()) {
				received |= Host.Call (c, methodName, value);
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Twin () {
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component {

		internal bool awoken;
		internal bool onEnableCalled;
		internal bool started;

		/// <summary>
		/// Runs the named method's first step now, the rest in later frames.
		/// </summary>
		public void StartCoroutine (string methodName) {
			Host.Call (this, methodName);
		}

		public void StopCoroutine (string methodName) {
			Host.StopRoutines (this, methodName);
		}

		internal override Component Twin () {
			MonoBehaviour twin = (MonoBehaviour)base.Twin ();
			twin.awoken = twin.onEnableCalled = twin.started = false;
			return twin;
		}
	}

	public class Transform : Component {

		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			eulerAngles = new Vector3 (eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
		}

		public void Rotate (Vector3 eulers, Space relativeTo) {
			Rotate (eulers.x, eulers.y, eulers.z);
		}

		public void LookAt (Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			double toDegrees = 180 / Math.PI;
			eulerAngles = new Vector3 ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * toDegrees), (float)(Math.Atan2 (d.x, d.z) * toDegrees), 0);
		}
	}

	public class RectTransform : Transform {

		public Vector2 sizeDelta;

		public Rect rect {
			get { return new Rect (0, 0, sizeDelta.x, sizeDelta.y); }
		}
	}

	public struct Rect {

		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion {

		public static Quaternion identity {
			get { return new Quaternion (); }
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public enum Space { World, Self }

	public static class Time {

		public static float deltaTime { get; internal set; }
	}

	public static class Random {

		static System.Random random = new System.Random ();

		public static int Range (int minInclusive, int maxExclusive) {
			return random.Next (minInclusive, maxExclusive);
		}
	}

	public static class Mathf {

		public static float Clamp (float value, float min, float max) {
			return Math.Min (Math.Max (value, min), max);
		}

		public static float Clamp01 (float value) {
			return Clamp (value, 0, 1);
		}
	}

	/// <summary>
	/// Kept in a file in the working folder, so progress survives a restart.
	/// </summary>
	public static class PlayerPrefs {

		const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					foreach (string line in File.Exists (FileName) ? File.ReadAllLines (FileName) : new string[0]) {
						int split = line.LastIndexOf ('=');
						values[line.Substring (0, split)] = int.Parse (line.Substring (split + 1), CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static int GetInt (string key) {
			return Values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value) {
			Values[key] = value;
		}

		public static void Save () {
			File.WriteAllLines (FileName, Values.Select (p => p.Key + "=" + p.Value.ToString (CultureInfo.InvariantCulture)));
		}

		public static void DeleteAll () {
			values = new Dictionary<string, int> ();
			File.Delete (FileName);
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.WriteLine ("Error: " + message);
		}
	}

	public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application {

		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxPlayer; }
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("OpenURL " + url);
		}
	}

	public enum KeyCode { Return, LeftControl, RightControl }

	/// <summary>
	/// A key that the host pressed counts as down and held for that one frame.
	/// </summary>
	public static class Input {

		public static bool GetKey (KeyCode key) {
			return Host.keysDown.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return Host.keysDown.Contains (key);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public float volume = 1f;

		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine ("Sound " + clip.name);
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {

		internal Type type;

		public RequireComponent (Type requiredComponent) {
			type = requiredComponent;
		}
	}

	public class Material : Object {

		Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public Material (string name) {
			this.name = name;
		}

		public Material (Material source) {
			name = source.name;
			colors = new Dictionary<string, Color> (source.colors);
		}

		public void SetColor (string name, Color value) {
			colors[name] = value;
		}

		public Color GetColor (string name) {
			return colors.TryGetValue (name, out Color value) ? value : new Color ();
		}
	}

	public class MeshRenderer : Component {

		public Material[] sharedMaterials = new Material[0];
		Material[] own;

		/// <summary>
		/// The renderer's own copies of its materials, made on first use and named as Unity names
		/// them.
		/// </summary>
		public Material[] materials {
			get {
				if (own == null) {
					own = sharedMaterials.Select (m => new Material (m) { name = m.name + " (Instance)" }).ToArray ();
				}
				return own;
			}
		}

		internal override Component Twin () {
			MeshRenderer twin = (MeshRenderer)base.Twin ();
			twin.own = null;
			return twin;
		}
	}

	public class Rigidbody : Component {

		public bool isKinematic;
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {

		public static void LoadScene (string sceneName) {
			Console.WriteLine ("LoadScene " + sceneName);
			Host.LoadScene (sceneName);
		}
	}
}
