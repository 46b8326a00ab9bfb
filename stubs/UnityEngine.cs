// Stand-in for the Unity engine: only what the game's scripts call, written from those calls.
// Engine plays the engine's part: Awake/OnEnable when a behaviour comes alive, Start before
// its first frame, coroutines resumed frame by frame, and OnApplicationFocus to every behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		// Copies the GameObject with its children and their components' fields; a field that
		// points inside the copied hierarchy points at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<object, object>();
			GameObject copy = Clone((GameObject)original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray()) {
				if (!(pair.Key is Component) || pair.Key is Transform)
					continue;
				for (Type type = pair.Key.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(pair.Key);
						field.SetValue(pair.Value, value != null && map.ContainsKey(value) ? map[value] : value);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awaken(copy);
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<object, object> map) {
			var copy = new GameObject(original.name) { active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components.Skip(1)) {
				var added = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(added);
				map[component] = added;
			}
			foreach (Transform child in original.transform.children) {
				Transform childCopy = Clone(child.gameObject, map).transform;
				childCopy._parent = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		/// <summary>
		/// Does nothing here; in Unity it keeps the object alive when another scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Turning an object off calls no OnDisable here, which Unity would call on its active
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) {
			if (active == value)
				return;
			active = value;
			Engine.Awaken(this);
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.behaviours.Add((MonoBehaviour)component);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Attach(component);
			if (component is MonoBehaviour && activeInHierarchy)
				Engine.Enable((MonoBehaviour)(object)component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		/// <summary>
		/// Returns nothing here, whereas Unity returns a Coroutine that StopCoroutine can take.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(routine);
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	// Children follow their parent; setting parent keeps the world position and rotation.
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return _parent; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (_parent != null)
					_parent.children.Remove(this);
				_parent = value;
				if (value != null)
					value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion {
		System.Numerics.Quaternion q;
		const float Deg = MathF.PI / 180f;

		Quaternion(System.Numerics.Quaternion q) { this.q = q; }

		public static Quaternion identity { get { return new Quaternion(System.Numerics.Quaternion.Identity); } }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion(System.Numerics.Quaternion.CreateFromYawPitchRoll(euler.y * Deg, euler.x * Deg, euler.z * Deg));
		}

		public Vector3 eulerAngles {
			get {
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1f, 1f));
				float y = MathF.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(float radians) { return (radians / Deg + 360f) % 360f; }

		public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(System.Numerics.Quaternion.Inverse(rotation.q)); }

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }

		public static Vector3 operator *(Quaternion rotation, Vector3 v) {
			System.Numerics.Vector3 r = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation.q);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Random {
		static System.Random random = new System.Random();
		/// <summary>
		/// Never returns 1 here, while Unity's value range includes 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class Mathf {
		public static float Round(float f) { return MathF.Round(f); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class TextAsset : Object {
		public string text;
	}

	// Reads the game's src/Assets/Resources files, copied beside the build.
	public static class Resources {
		/// <summary>
		/// Only text files load here, and any T other than TextAsset gives null; Unity loads an
		/// asset of the requested type.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	// Saved state, kept in a plain "key=value" file outside the checkout (VELDANIA_PREFS names another).
	public static class PlayerPrefs {
		public static string path = Environment.GetEnvironmentVariable("VELDANIA_PREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".veldania", "PlayerPrefs.txt");
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values { get { if (values == null) Load(); return values; } }

		public static void Load() {
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path)) {
					int separator = line.IndexOf('=');
					if (separator >= 0)
						values[line.Substring(0, separator)] = line.Substring(separator + 1);
				}
		}

		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string value) ? value : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		/// <summary>
		/// All values share one string map here, so GetInt on a key written by SetString parses
		/// that text and can throw, whereas Unity keeps the types apart and returns the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static float GetFloat(string key, float defaultValue) { return float.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetFloat(string key, float value) { SetString(key, value.ToString()); }
		public static void DeleteAll() { values = new Dictionary<string, string>(); }

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	// The engine's frame loop, driven by the example and the tests.
	public static class Engine {
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<float, IEnumerator>> routines = new List<KeyValuePair<float, IEnumerator>>();
		// Game time adds up frame lengths in floats: a time this close counts as reached.
		const float Tolerance = 0.0001f;

		/// <summary>
		/// Frames here call Start and resume coroutines but never Update or LateUpdate, which Unity
		/// calls on each active behaviour every frame.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (KeyValuePair<float, IEnumerator> routine in routines.ToArray()) {
				if (Time.time + Tolerance >= routine.Key) {
					routines.Remove(routine);
					Step(routine.Value);
				}
			}
		}

		public static void Run(float seconds, float deltaTime) {
			for (float end = Time.time + seconds - Tolerance; Time.time < end;)
				Frame(deltaTime);
		}

		public static void Focus(bool focus) {
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
				if (behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "OnApplicationFocus", focus);
		}

		// A new scene: no behaviours, no coroutines, game time at zero.
		public static void Clear() {
			behaviours.Clear();
			routines.Clear();
			Time.time = 0;
		}

		internal static void Step(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add(new KeyValuePair<float, IEnumerator>(Time.time + (routine.Current is WaitForSeconds ? ((WaitForSeconds)routine.Current).seconds : 0), routine));
		}

		internal static void Enable(MonoBehaviour behaviour) {
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			Call(behaviour, "OnEnable");
		}

		internal static void Awaken(GameObject gameObject) {
			if (!gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
				Enable(behaviour);
			foreach (Transform child in gameObject.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		static void Call(MonoBehaviour behaviour, string method, params object[] args) {
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
