// Stand-in for the Unity engine: only what these scripts call, and the host's frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		/// <summary>
		/// A zero vector gives NaN components here, while Unity returns a zero vector for lengths
		/// that are too small.
		/// </summary>
		public Vector2 normalized { get { return this * (1 / Distance(this, new Vector2())); } }
		public static float Distance (Vector2 a, Vector2 b) { return float.Hypot(a.x - b.x, a.y - b.y); }
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + new Vector2(target.x - current.x, target.y - current.y) * (maxDistanceDelta / distance);
		}
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
		public static bool operator == (Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 forward = new Vector3(0, 0, 1);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static T Clamp<T> (T value, T min, T max) where T : System.Numerics.INumber<T> { return T.Clamp(value, min, max); }
		public static int FloorToInt (float f) { return (int)float.Floor(f); }
		public static int RoundToInt (float f) { return (int)float.Round(f); }
	}

	public static class Random {
		/// <summary>
		/// The fixed seed makes every run draw the same numbers, unlike Unity's generator.
		/// </summary>
		static System.Random random = new System.Random(1);
		public static float Range (float min, float max) { return min + (max - min) * random.NextSingle(); }
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Time { public static float deltaTime; }
	public enum KeyCode { M }
	public static class Input { internal static KeyCode[] keys; public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); } }

	public class GameObject {
		public string name;
		public Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform>(); }
		public static GameObject Find (string name) { return Engine.components.Find(c => c.gameObject.name == name)?.gameObject; }
		public T AddComponent<T> () where T : Component, new() {
			// Only OnEnable is called when a component is added, while Unity calls Awake before
			// it.
			T component = new T { gameObject = this };
			Engine.components.Add(component);
			(component as MonoBehaviour)?.Call("OnEnable");
			return component;
		}
		public T GetComponent<T> () where T : Component { return Engine.components.OfType<T>().FirstOrDefault(c => c.gameObject == this); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Parent is a plain field here, so moving a parent does not move its children, unlike
		/// Unity's transforms.
		/// </summary>
		public Transform parent;
		/// <summary>
		/// Only the z part of the axis counts, added straight onto eulerAngles.z, while Unity
		/// rotates about any axis in local space.
		/// </summary>
		public void Rotate (Vector3 axis, float angle) { eulerAngles.z += axis.z * angle; }
	}

	public class Material { public Color color = new Color(1, 1, 1, 1); }
	public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class Sprite {}
	public class ParticleSystem : Component {
		public int particleCount;
		public void Emit (int count) { particleCount += count; }
	}
	public class Rigidbody2D : Component { public Vector2 velocity; }
	public class Collider2D {}
	public class AudioSource : Component { public float pitch = 1; }
	public class TextMesh : Component { public string text; }
	public class WaitForEndOfFrame {}

	public class Coroutine { internal MonoBehaviour owner; internal string name; internal IEnumerator routine; internal bool done; }

	public class MonoBehaviour : Component {
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal bool started;
		internal void Call (string method) { GetType().GetMethod(method, Methods)?.Invoke(this, null); }
		public Coroutine StartCoroutine (IEnumerator routine) { return Run(routine, null); }
		public Coroutine StartCoroutine (string methodName, object value = null) {
			return Run((IEnumerator)GetType().GetMethod(methodName, Methods).Invoke(this, value == null ? null : new[] { value }), methodName);
		}
		public void StopCoroutine (string methodName) {
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this && c.name == methodName) c.done = true;
		}
		Coroutine Run (IEnumerator routine, string name) {
			Coroutine c = new Coroutine { owner = this, name = name, routine = routine };
			Engine.coroutines.Add(c);
			c.done = !routine.MoveNext();
			return c;
		}
	}

	public static class Engine {
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();

		public static void Frame (float deltaTime, params KeyCode[] keys) {
			Time.deltaTime = deltaTime;
			Input.keys = keys;
			Coroutine[] waiting = coroutines.ToArray();
			MonoBehaviour[] behaviours = components.OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in behaviours) if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in behaviours) b.Call("Update");
			// Bodies only drift by their velocity, with no collisions, and this runs after Update,
			// whereas Unity's physics step runs before it.
			foreach (Rigidbody2D body in components.OfType<Rigidbody2D>()) body.transform.position = body.transform.position + body.velocity * deltaTime;
			foreach (Coroutine c in waiting) if (!c.done && !(c.routine.Current is Coroutine other && !other.done)) c.done = !c.routine.MoveNext();
		}

		public static void Unload () {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>()) { b.Call("OnDisable"); b.Call("OnDestroy"); }
			components.Clear();
			coroutines.Clear();
		}
	}
}
