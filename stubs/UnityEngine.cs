// A plain stand-in for the Unity engine, which is a host and is not rebuilt: only the members that
// the game's scripts call, and the frame loop (Engine) that the host drives in the engine's place.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Escape }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	// Held as Euler angles in degrees, applied z, then x, then y, as Unity applies them.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double x = q.eulerAngles.x * Math.PI / 180, y = q.eulerAngles.y * Math.PI / 180, z = q.eulerAngles.z * Math.PI / 180;
			v = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			v = new Vector3(v.x, (float)(v.y * Math.Cos(x) - v.z * Math.Sin(x)), (float)(v.y * Math.Sin(x) + v.z * Math.Cos(x)));
			return new Vector3((float)(v.x * Math.Cos(y) + v.z * Math.Sin(y)), v.y, (float)(v.z * Math.Cos(y) - v.x * Math.Sin(y)));
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"({x}, {y}, {width}, {height})";
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	// Only translation and scale: the game's GUI matrix has no rotation.
	public struct Matrix4x4 {
		public Vector3 position, scale;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// This draws whole-degree Euler angles independently on each axis, unlike Unity's
		/// Random.rotation, which is uniform over all rotations.
		/// </summary>
		public static Quaternion rotation => Quaternion.Euler(random.Next(360), random.Next(360), random.Next(360));
	}

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Component c in source.components)
				if (!(c is Transform)) copy.AddComponent(c.GetType());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) {
			Engine.destroys.Add((obj, Time.time + t));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera" && o.GetComponent<Camera>()?.enabled == true)?.GetComponent<Camera>();

		// Every caller asks for the viewport's centre, which lies along the camera's forward.
		public Ray ViewportPointToRay(Vector3 point) => new Ray { origin = transform.position, direction = transform.forward };
	}

	public class Animator : Behaviour {
		public SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) => bools.GetValueOrDefault(name);
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public int plays;
		public void Play() { plays++; }
	}

	// Unit mass: a force or torque is taken as one impulse on the velocity or spin.
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public void AddForce(Vector3 force) { velocity += force; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque; }
	}

	public class Texture2D : Object { }
	public class Material : Object { }
	public class PhysicMaterial : Object { }
	public class GUIStyle { }

	public static class Physics {
		// The stand-in has no colliders, so a ray hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			return false;
		}
	}

	public static class Resources {
		public static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		/// <summary>
		/// The type argument is ignored and only names registered in prefabs are found; Unity loads
		/// from Resources folders and gives null when the asset is not of the given type.
		/// </summary>
		public static Object Load(string path, Type type) => prefabs.GetValueOrDefault(path);
	}

	public static class PlayerPrefs {
		public static Dictionary<string, string> values = new Dictionary<string, string>();
		public static string GetString(string key) => values.GetValueOrDefault(key, "");
		public static void SetString(string key, string value) { values[key] = value; }
		/// <summary>
		/// This does nothing: values live only in memory and Engine.Start clears them, while
		/// Unity's PlayerPrefs keeps them between runs.
		/// </summary>
		public static void Save() { }
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public static class Screen {
		public static int width = 1280, height = 800;
	}

	public static class Input {
		public static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => held.Contains(name) && !last.Contains(name);
		public static bool GetButtonUp(string name) => !held.Contains(name) && last.Contains(name);
		public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		public static int depth;
		public static List<(Texture2D texture, Rect rect)> drawn = new List<(Texture2D, Rect)>();
		// Where the host dragged a slider's thumb, until the next slider takes it.
		public static float? thumbTo;

		public static void DrawTexture(Rect r, Texture2D texture) {
			Vector3 p = matrix.position, s = matrix.scale;
			drawn.Add((texture, new Rect(r.x * s.x + p.x, r.y * s.y + p.y, r.width * s.x, r.height * s.y)));
		}

		public static float VerticalSlider(Rect r, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) {
			// Nothing is drawn, and the rectangle, styles and mouse are ignored; the value changes
			// only when the host has set thumbTo, clamped to the slider's range, whereas Unity
			// draws the slider and follows the user's drag.
			if (thumbTo.HasValue) value = Mathf.Clamp(thumbTo.Value, Math.Min(topValue, bottomValue), Math.Max(topValue, bottomValue));
			thumbTo = null;
			return value;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Application {
		public static void LoadLevel(int index) { Engine.next = index; }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	// The engine's part: the host registers its scenes, starts, and runs frames.
	public static class Engine {
		public static List<Action> scenes = new List<Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static int level, next = -1;
		public static bool quit;
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();

		// A new run: every setting and input forgotten, level 0 loaded.
		public static void Start(params Action[] levels) {
			scenes = new List<Action>(levels);
			PlayerPrefs.values.Clear();
			Input.held.Clear();
			Input.last.Clear();
			Input.axes.Clear();
			Screen.width = 1280;
			Screen.height = 800;
			GUI.thumbTo = null;
			quit = false;
			Load(0);
		}

		public static void Load(int index) {
			objects = new List<GameObject>();
			destroys.Clear();
			GUI.drawn.Clear();
			level = index;
			next = -1;
			scenes[index]();
		}

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components)
					if (c is MonoBehaviour b) behaviours.Add(b);
			foreach (MonoBehaviour b in behaviours)
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours) Call(b, "Update");
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in behaviours) Call(b, "OnGUI");
			foreach ((Object obj, float due) d in destroys.ToArray())
				if (d.due <= Time.time) { objects.Remove(d.obj as GameObject); destroys.Remove(d); }
			Input.last = new HashSet<string>(Input.held);
			if (next >= 0) Load(next);
		}

		static void Call(MonoBehaviour b, string method) {
			b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
		}
	}
}
