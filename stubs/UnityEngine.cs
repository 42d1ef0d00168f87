// A plain stand-in for the Unity engine, its UI module and the first-person controller of its standard assets, not
// the engine: the members that src/ and the example call, and a frame loop of its own (Engine.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		public static bool click, quit;
		public static string level;

		public static void Reset () {
			objects.Clear();
			quit = false;
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.None;
		}

		// Awake and Start where due, FixedUpdate, Update, Invokes and coroutines, LateUpdate, destroys.
		public static void Frame () {
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live()) if (b.stage == 0) { b.stage = 1; b.Call("Awake"); }
			foreach (MonoBehaviour b in Live()) if (b.stage == 1) { b.stage = 2; b.Call("Start"); }
			foreach (string m in new[] { "FixedUpdate", "Update", null, "LateUpdate" })
				foreach (MonoBehaviour b in Live()) if (m == null) b.Resume(); else b.Call(m);
			foreach (Object o in doomed) { o.dead = true; objects.Remove(o as GameObject); }
			doomed.Clear();
			click = false;
		}

		static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
				if (g.activeSelf) foreach (Component c in g.parts) if (c is MonoBehaviour b && b.enabled) live.Add(b);
			return live;
		}
	}

	public class Object {
		public virtual string name { get; set; }
		internal bool dead;
		internal virtual bool Dead { get { return dead; } }

		/// <summary>
		/// Only this object is marked dead here; Unity also destroys the children of a destroyed
		/// GameObject.
		/// </summary>
		public static void Destroy (Object o) { Engine.doomed.Add(o); }

		// As in the engine, a destroyed object equals null.
		public static bool operator == (Object a, Object b) { return ReferenceEquals(a, b) || Gone(a) && Gone(b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		static bool Gone (Object o) { return ReferenceEquals(o, null) || o.Dead; }
	}

	public class GameObject : Object {
		internal List<Component> parts = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			parts.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return parts.Find(c => c is T) as T; }
		public void SetActive (bool value) { activeSelf = value; }
		public void SendMessage (string method, object value) {
			// A message no component handles is ignored here, where Unity by default logs an
			// error.
			foreach (Component c in parts) if (c is MonoBehaviour b) b.Call(method, value);
		}
		public static GameObject Find (string name) { return Engine.objects.Find(g => g.name == name && g.activeSelf); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }
		internal override bool Dead { get { return gameObject.Dead; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		class Routine { public IEnumerator steps; public float wake; public bool invoke; }
		List<Routine> routines = new List<Routine>();
		internal int stage;

		internal object Call (string method, params object[] args) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, args);
		}

		public void StartCoroutine (string method, object value) {
			Routine r = new Routine { steps = (IEnumerator)Call(method, value) };
			routines.Add(r);
			Run(r);
		}
		public void StopAllCoroutines () { routines.RemoveAll(r => !r.invoke); }
		public void Invoke (string method, float time) {
			routines.Add(new Routine { steps = Later(method), wake = Time.time + time, invoke = true });
		}
		IEnumerator Later (string method) {
			Call(method);
			yield break;
		}

		void Run (Routine r) {
			if (!r.steps.MoveNext()) { routines.Remove(r); return; }
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wake = Time.time + (w == null ? Time.deltaTime / 2 : w.seconds);
		}

		internal void Resume () {
			foreach (Routine r in routines.ToArray()) if (routines.Contains(r) && r.wake <= Time.time) Run(r);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field here: unlike Unity's world position, it ignores the parent, so moving a
		/// parent leaves its children in place.
		/// </summary>
		public Vector3 position;
		public Transform parent;
		Quaternion local = Quaternion.identity;

		public Quaternion rotation {
			get { return parent == null ? local : parent.rotation * local; }
			set { local = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return local.eulerAngles; } set { local = Quaternion.Euler(value); } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// The axis is taken as a unit vector.
		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
		}

		// Z first, then X, then Y, in degrees.
		public static Quaternion Euler (Vector3 e) {
			return AngleAxis(e.y, new Vector3(0, 1, 0)) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, Vector3.forward);
		}
		public Vector3 eulerAngles {
			get {
				return new Vector3(Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
					Degrees(Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Degrees (double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
	}

	public struct Color {
		public float a;
		public static Color black { get { return new Color { a = 1 }; } }
		public static Color clear { get { return new Color(); } }
	}

	public static class Mathf {
		public static float Clamp01 (float value) { return Math.Clamp(value, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Time {
		/// <summary>
		/// deltaTime stays 0.02 for every frame here, where Unity measures each frame.
		/// </summary>
		public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class Input {
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.click; }
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Application {
		/// <summary>
		/// Here this only records the name and dooms every object; no scene is loaded, unlike
		/// Unity.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.level = name;
			Engine.doomed.AddRange(Engine.objects);
		}
		public static void Quit () { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// A settable field here; in Unity main is a read-only property that finds the camera
		/// tagged MainCamera.
		/// </summary>
		public static Camera main;
	}

	public class AudioClip : Object { }

	public static class AudioSource {
		/// <summary>
		/// Prints the clip's name here instead of playing it, as Unity does.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name); }
	}

	public class Collider : Component { }

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Color color;
	}
}

namespace UnityStandardAssets.Characters.FirstPerson {
	public class FirstPersonController : UnityEngine.MonoBehaviour {
		public float m_WalkSpeed;
	}
}
