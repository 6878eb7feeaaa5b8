// Stand-in for the Unity engine: only the members that the scripts and the start call, and Engine,
// which runs the frames. It renders nothing; a device or store call prints what it would do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
}

public class GameObject : Object {
	public static List<GameObject> all = new List<GameObject>();
	public string tag;
	public Transform transform;
	public List<Component> components = new List<Component>();
	bool active = true;

	public GameObject (string name, Transform parent = null) {
		this.name = name;
		all.Add(this);
		transform = AddComponent<Transform>();
		transform.parent = parent;
	}
	public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	/// <summary>
	/// Only this object's components get OnEnable, and only on an inactive-to-active change. Unity
	/// also enables scripts on children that become active, and sends OnDisable on deactivation.
	/// </summary>
	public void SetActive (bool value) {
		bool was = activeInHierarchy;
		active = value;
		if (!was && activeInHierarchy) SendMessage("OnEnable");
	}
	public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T> () where T : Component => (T)AddComponent(typeof(T));
	public Component AddComponent (Type type) {
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}
	/// <summary>
	/// A method that no component has is skipped in silence; Unity's SendMessage by default logs an
	/// error when nothing receives it.
	/// </summary>
	public void SendMessage (string method) {
		foreach (var c in components.ToArray()) Engine.Call(c, method);
	}
	public static GameObject Find (string name) => all.Find(g => g.name == name && g.activeInHierarchy);
	public static GameObject FindGameObjectWithTag (string tag) => all.Find(g => g.tag == tag && g.activeInHierarchy);
}

public class Component : Object {
	public GameObject gameObject;
	public override string name => gameObject.name;
	public Transform transform => gameObject.transform;
	public T GetComponent<T> () => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {
	internal bool started;
	public void Invoke (string method, float seconds) {
		Engine.After(seconds, () => Engine.Call(this, method));
	}
	public void StartCoroutine (string method) {
		Engine.Resume((IEnumerator)Engine.Call(this, method));
	}
}

public class WaitForSeconds {
	public float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

/// <summary>
/// The engine's part: scene loading through build, timers for Invoke and coroutines, and the frame.
/// </summary>
public static class Engine {
	public static Action<string> build;
	static List<(float at, Action run)> timers = new List<(float, Action)>();
	static HashSet<(Component, Component)> contacts = new HashSet<(Component, Component)>();

	internal static object Call (object o, string method) =>
		o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null);
	internal static void After (float seconds, Action run) { timers.Add((Time.time + seconds, run)); }
	internal static void Resume (IEnumerator e) {
		if (e.MoveNext()) After((e.Current as WaitForSeconds)?.seconds ?? 0f, () => Resume(e));
	}
	internal static List<T> Live<T> () => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
	static bool Alive (Component c) => GameObject.all.Contains(c.gameObject) && c.gameObject.activeInHierarchy;
	internal static void Load (string scene) {
		GameObject.all.Clear();
		timers.Clear();
		contacts.Clear();
		build?.Invoke(scene);
	}

	/// <summary>
	/// One frame: bodies move and touch, started scripts update, due timers run, then new scripts start.
	/// </summary>
	public static void Step () {
		Time.time += Time.deltaTime;
		foreach (var body in Live<Rigidbody>()) {
			body.transform.position += body.velocity * Time.deltaTime;
			var c = body.GetComponent<SphereCollider>();
			foreach (var o in Live<SphereCollider>()) {
				if (o == c) continue;
				if ((o.transform.position - c.transform.position).magnitude >= o.radius + c.radius) contacts.Remove((c, o));
				else if (contacts.Add((c, o))) {
					c.gameObject.SendMessage("OnCollisionEnter");
					o.gameObject.SendMessage("OnCollisionEnter");
				}
			}
		}
		foreach (var b in Live<MonoBehaviour>()) if (b.started && Alive(b)) Call(b, "Update");
		foreach (var t in timers.ToArray()) if (t.at <= Time.time + Time.deltaTime / 2 && timers.Remove(t)) t.run();
		foreach (var b in Live<MonoBehaviour>()) if (!b.started && Alive(b)) {
			b.started = true;
			Call(b, "Start");
		}
	}
}

public static class Time {
	public static float time;
	/// <summary>
	/// A fixed 0.02 s frame, unlike Unity, where deltaTime is measured each frame.
	/// </summary>
	public static float deltaTime = 0.02f;
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1f;
	public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public float magnitude => (float)Math.Sqrt(Dot(this, this));
	public Vector3 normalized => this * (1f / magnitude);
}

/// <summary>
/// A rotation kept as the direction it faces.
/// </summary>
public struct Quaternion {
	public Vector3 forward;
	public static Quaternion LookRotation (Vector3 direction) => new Quaternion { forward = direction.normalized };
	/// <summary>
	/// Blends the two facing directions in a straight line with t clamped, where Unity interpolates
	/// along the arc between rotations.
	/// </summary>
	public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => LookRotation(a.forward + (b.forward - a.forward) * Math.Clamp(t, 0f, 1f));
}

public class Transform : Component {
	public Transform parent;
	public Quaternion rotation = Quaternion.LookRotation(Vector3.forward);
	Vector3 local;
	/// <summary>
	/// World position is the parent's position plus an offset; unlike Unity, the parent's rotation
	/// and scale are not applied.
	/// </summary>
	public Vector3 position {
		get => parent == null ? local : parent.position + local;
		set => local = parent == null ? value : value - parent.position;
	}
	public Vector3 forward => rotation.forward;
	public void LookAt (Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
}

public static class Mathf {
	public static int FloorToInt (float f) => (int)Math.Floor(f);
}

public static class Debug {
	public static void Log (object message) { Console.WriteLine(message); }
}

/// <summary>
/// Kept in prefs.txt in the working directory, one key=value a line.
/// </summary>
public static class PlayerPrefs {
	const string file = "prefs.txt";
	static Dictionary<string, string> Read () =>
		File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
	static void Set (string key, object value) {
		var prefs = Read();
		prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
		File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
	}
	public static bool HasKey (string key) => Read().ContainsKey(key);
	public static int GetInt (string key) => Read().TryGetValue(key, out var v) ? int.Parse(v) : 0;
	public static float GetFloat (string key) => Read().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0f;
	public static void SetInt (string key, int value) { Set(key, value); }
	public static void SetFloat (string key, float value) { Set(key, value); }
}

public static class Application {
	public static string loadedLevelName;
	public static void LoadLevel (string name) {
		Console.WriteLine("Loading level " + name);
		loadedLevelName = name;
		Engine.Load(name);
	}
	public static void OpenURL (string url) { Console.WriteLine("Open " + url + " (nothing is opened here)"); }
}

public enum AndroidActivityIndicatorStyle { Small }

/// <summary>
/// A device stand-in: the activity indicator is only printed.
/// </summary>
public static class Handheld {
	static AndroidActivityIndicatorStyle style;
	public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle s) { style = s; }
	public static void StartActivityIndicator () { Console.WriteLine("Activity indicator (" + style + ") started"); }
}

public class AudioSource : Component {
	public float volume = 1f;
	public bool mute;
}

public class Animator : Component {
	Dictionary<string, bool> bools = new Dictionary<string, bool>();
	public void SetBool (string name, bool value) { bools[name] = value; }
	public bool GetBool (string name) => bools.TryGetValue(name, out var v) && v;
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class Collider : Component {
}

public class SphereCollider : Collider {
	public float radius = 0.5f;
}

public struct RaycastHit {
	public Collider collider;
	public Transform transform => collider.transform;
}

public static class Physics {
	/// <summary>
	/// The nearest active sphere in front of origin along direction; one that holds origin is passed.
	/// </summary>
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) {
		hit = new RaycastHit();
		float best = float.MaxValue;
		foreach (var c in Engine.Live<SphereCollider>()) {
			Vector3 toCentre = c.transform.position - origin;
			float along = Vector3.Dot(toCentre, direction.normalized);
			float inside = c.radius * c.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
			float entry = along - (float)Math.Sqrt(Math.Max(inside, 0f));
			if (inside >= 0f && entry >= 0f && entry < best) {
				best = entry;
				hit.collider = c;
			}
		}
		return hit.collider != null;
	}
}
}
