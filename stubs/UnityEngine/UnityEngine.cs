// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members the game's scripts call,
// and Host, which does the engine's part: one level's scene and its frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) {} }
	public class SerializeField : Attribute {}

	// Not a Unity API: empties the scene for a new level and steps frames.
	public static class Host {
		internal const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DoNotWrapExceptions;
		internal static List<GameObject> scene = new List<GameObject>();
		static List<(float at, GameObject owner, Action act)> jobs = new List<(float, GameObject, Action)>();

		public static void NewLevel() {
			scene.Clear();
			jobs.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Step(int frames = 1, float seconds = 0.02f) {
			for (int i = 0; i < frames; i++) {
				Time.deltaTime = seconds * Time.timeScale;
				Time.time += Time.deltaTime;
				Call(0, "Awake");
				Call(1, "Start");
				Call(2, "Update");
				foreach (var j in jobs.Where(j => j.at <= Time.time).ToList())
					if (jobs.Remove(j)) j.act();
			}
		}

		/// <summary>
		/// Awake runs at the first Step after a behaviour is added, and only if it is enabled;
		/// Unity calls Awake at once when an active object gets the script, enabled or not.
		/// </summary>
		static void Call(int state, string method) {
			foreach (var b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && b.state == state).ToList()) {
				if (state < 2) b.state++;
				b.GetType().GetMethod(method, F)?.Invoke(b, null);
			}
		}

		internal static IEnumerable<GameObject> Live() => scene.Where(g => g.activeInHierarchy);
		internal static void Later(GameObject owner, float t, Action act) => jobs.Add((Time.time + t, owner, act));

		internal static void Run(GameObject owner, IEnumerator routine) {
			// A yield of anything but WaitForSeconds made during Update resumes in the same Step's
			// job pass, not next frame as in Unity, and jobs keep running while the owner is
			// inactive, where Unity stops its coroutines.
			if (routine.MoveNext()) Later(owner, (routine.Current as WaitForSeconds)?.seconds ?? 0, () => Run(owner, routine));
		}

		internal static void Remove(GameObject g) {
			foreach (var c in g.transform.children.ToList()) Remove(c.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			scene.Remove(g);
			jobs.RemoveAll(j => j.owner == g);
		}
	}

	public class Object {
		public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var g = original.Clone(null);
			g.name += "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		public static void Destroy(GameObject obj, float t = 0) => Host.Later(obj, t, () => Host.Remove(obj));
		public static T FindObjectOfType<T>() where T : class => Host.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		public string name, tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only flips the flag; Unity would also call OnEnable, OnDisable and, on first activation,
		/// Awake.
		/// </summary>
		public void SetActive(bool value) => active = value;
		/// <summary>
		/// The Transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
		/// null here, unlike Unity.
		/// </summary>
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A message no component handles is dropped silently; Unity logs an error that it has no
		/// receiver.
		/// </summary>
		public void SendMessage(string method, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) {
				var m = b.GetType().GetMethod(method, Host.F);
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		internal GameObject Clone(Transform parent) {
			var g = new GameObject(name) { tag = tag, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			// MemberwiseClone shares every reference field with the original, whereas Unity copies
			// serialized data and repoints references inside the copied hierarchy.
			g.components.AddRange(components.Select(c => c.Copy(g)));
			foreach (var child in transform.children) child.gameObject.Clone(g.transform);
			return g;
		}

		public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// Any tag string just finds no match here; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal int state;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal Component Copy(GameObject g) {
			var c = (Component)MemberwiseClone();
			c.gameObject = g;
			c.state = 0;
			return c;
		}
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string method, float time) => Host.Later(gameObject, time, () => GetType().GetMethod(method, Host.F).Invoke(this, null));
		public void StartCoroutine(IEnumerator routine) => Host.Run(gameObject, routine);
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform p;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => p;
			set {
				Vector3 w = position;
				Quaternion r = rotation;
				p?.children.Remove(this);
				p = value;
				p?.children.Add(this);
				position = w;
				rotation = r;
			}
		}

		public Transform root => p == null ? this : p.root;
		public Vector3 position { get => p == null ? localPosition : p.position + p.rotation * localPosition; set => localPosition = p == null ? value : p.rotation.Inverse() * (value - p.position); }
		public Quaternion rotation { get => p == null ? localRotation : p.rotation * localRotation; set => localRotation = p == null ? value : p.rotation.Inverse() * value; }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		/// <summary>
		/// Angles come out between -180 and 180, unlike Unity's 0 to 360.
		/// </summary>
		public Vector3 eulerAngles => rotation.Euler();
		public Transform GetChild(int index) => children[index];
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion {
		const float Rad = MathF.PI / 180;
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		internal Quaternion Inverse() => new Quaternion(-x, -y, -z, w);

		static Quaternion Axis(float degrees, float x, float y, float z) {
			float s = MathF.Sin(degrees * Rad / 2);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * Rad / 2));
		}

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		internal Vector3 Euler() => new Vector3(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) / Rad,
			MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)) / Rad, MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z)) / Rad);
		public static Quaternion LookRotation(Vector3 d) => Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Rad, MathF.Atan2(d.x, d.z) / Rad, 0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1 : 1;
			float angle = MathF.Acos(MathF.Min(dot * sign, 1)), sin = MathF.Sin(angle);
			float u = sin < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / sin, v = (sin < 1e-5f ? t : MathF.Sin(t * angle) / sin) * sign;
			return new Quaternion(a.x * u + b.x * v, a.y * u + b.y * v, a.z * u + b.z * v, a.w * u + b.w * v);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * q.Inverse();
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf {
		public static float PingPong(float t, float length) => length - MathF.Abs(t % (2 * length) - length);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? (string)v : "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	// Loads a prefab that the build copies to Resources/; a blank placeholder loads as an empty object.
	public static class Resources {
		public static T Load<T>(string path) where T : Object {
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
			var prefab = new GameObject(path);
			Host.scene.Remove(prefab);
			return prefab as T;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider {}
	public class Light : Behaviour {}
	public class RuntimeAnimatorController : Object {}
	public class AudioClip : Object { public float length; }

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
		public void SetBool(string name, bool value) => parameters[name] = value;
		/// <summary>
		/// Stays true until SetBool clears it; Unity resets a trigger once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) => parameters[name] = true;
	}

	// Keeps what it is told; the host moves objects, the agent does not walk.
	public class NavMeshAgent : Behaviour {
		public float speed, stoppingDistance;
		public Vector3 destination;
		public bool isStopped;
		public Vector3 steeringTarget => destination;
		public void SetDestination(Vector3 target) => destination = target;
		public void Resume() => isStopped = false;
		public void Stop() => isStopped = true;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>
		/// The mode is ignored and velocity changes at once, as for a mass of 1; Unity applies the
		/// force at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
	}

	public class ParticleEmitter : Component {
		public int particleCount;
		public void Emit() => particleCount++;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public int plays;
		float end;
		public bool isPlaying => Time.time < end;
		public void Play() => PlayOneShot(clip);

		public void PlayOneShot(AudioClip clip) {
			plays++;
			end = Time.time + (clip == null ? 0 : clip.length);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}
