// Stand-in for the Unity engine (UnityEngine), not Unity itself: the members that src/, the example
// and the tests call, and a frame loop (Application.Frame) that plays the engine's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		/// <summary>
		/// Unity also treats destroyed objects as false; this stub tests only for a null reference.
		/// </summary>
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null);
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// Any tag string is accepted here, while Unity throws on assigning a tag not defined in
		/// its tag list.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public static GameObject Find(string name) {
			return all.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Only the flag changes; Unity would also call OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// With no component having the method this stub does nothing, while Unity's default
		/// SendMessage logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			if (activeSelf)
				foreach (Component component in components.ToArray())
					component.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

		internal void Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Application.invokes.Add(new Application.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() {
			Application.invokes.RemoveAll(i => i.owner == this);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		/// <summary>
		/// Objects have no parents here, so local position is world position; in Unity they differ
		/// under a parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void Rotate(Vector3 axis, float angle) {
			rotation.q *= N.Quaternion.CreateFromAxisAngle(axis.n, angle * Quaternion.Rad);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public bool freezeRotation;
	}

	/// <summary>
	/// A sphere of this radius around its object, for Physics.Linecast.
	/// </summary>
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public float distance;
	}

	public static class Physics {
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			N.Vector3 line = end.n - start.n;
			float length = line.Length();
			foreach (Collider c in GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>())) {
				N.Vector3 m = start.n - c.transform.position.n;
				float b = N.Vector3.Dot(m, line / length), outside = m.LengthSquared() - c.radius * c.radius, d = b * b - outside;
				float t = -b - (float)Math.Sqrt(d);
				if (outside > 0 && d >= 0 && t >= 0 && t <= length && t < hitInfo.distance)
					hitInfo.distance = t;
			}
			return hitInfo.distance <= length;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();

		/// <summary>
		/// Records the clip instead of playing it and ignores the volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) {
			played.Add(clip);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

		internal static Vector3 From(N.Vector3 v) {
			return new Vector3(v.X, v.Y, v.Z);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return From(a.n + b.n);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return N.Vector3.Distance(a.n, b.n);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion {
		internal const float Rad = (float)(Math.PI / 180);
		internal N.Quaternion q;

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) {
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad) };
		}

		public Vector3 eulerAngles {
			get {
				return new Vector3(
					Degrees(Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1))),
					Degrees(Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
					Degrees(Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
			}
		}

		static float Degrees(double radians) {
			float degrees = (float)(radians / Rad) % 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point) {
			return Vector3.From(N.Vector3.Transform(point.n, rotation.q));
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0, 1);
		}
	}

	public static class Time {
		public static float deltaTime;
		internal static float time;
	}

	public enum TouchPhase { Moved }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>
	/// touches and axes hold this frame's input; Application.Frame clears them at its end.
	/// </summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		/// <summary>
		/// Any name not set gives 0, while Unity throws for an axis name missing from its input
		/// settings.
		/// </summary>
		public static float GetAxis(string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in this dictionary for the process, not saved to disk as Unity saves
		/// them.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static int GetInt(string key) {
			int value;
			ints.TryGetValue(key, out value);
			return value;
		}
	}

	public static class Application {
		internal class Invocation {
			public MonoBehaviour owner;
			public string method;
			public float due, rate;
		}

		internal static List<Invocation> invokes = new List<Invocation>();
		public static string loadedLevelName = "";

		/// <summary>
		/// Clears every object at once and creates none; Unity would load the scene's own objects.
		/// </summary>
		public static void LoadLevel(string name) {
			GameObject.all.Clear();
			invokes.Clear();
			loadedLevelName = name;
		}

		/// <summary>
		/// Runs one frame of the given length: Start for the behaviours not yet started, Update, the
		/// invokes now due, the tweens, LateUpdate.
		/// </summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds;
			Each("Start", true);
			Each("Update", false);
			Time.time += seconds;
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
				if (invokes.Contains(i)) {
					if (i.rate > 0)
						i.due += i.rate;
					else
						invokes.Remove(i);
					i.owner.Call(i.method);
				}
			Holoville.HOTween.HOTween.Step(seconds);
			Each("LateUpdate", false);
			Input.touches = new Touch[0];
			Input.axes.Clear();
		}

		// Calls the method on each enabled behaviour of an active object that is not yet started
		// (starting) or is (not starting).
		static void Each(string methodName, bool starting) {
			foreach (GameObject o in GameObject.all.ToArray())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
					if (GameObject.all.Contains(o) && o.activeSelf && b.enabled && b.started != starting) {
						b.started = true;
						b.Call(methodName);
					}
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
