// Stand-in for the game engine's API (UnityEngine, UnityEngine.UI), which is not on these machines: only the members
// that src/ and the host call. It keeps the scene's objects and runs their lifecycle, frames and coroutines plainly;
// it renders nothing and simulates no physics (contacts are the host's to deliver).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {			// the host's handle on the stand-in, not part of the engine's API
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> BuildScene;		// the host builds a scene's objects when it loads
		public static bool quit;
		internal static string pending;
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
		static bool loading;

		public static bool Call(GameObject go, string method, params object[] args) {	// runs the method on each script that holds it
			bool found = false;
			foreach (Component c in go.components.ToArray()) found |= Run(c, method, args);
			return found;
		}

		internal static bool Run(Component c, string method, params object[] args) {
			MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) : null;
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : args);
			return m != null;
		}

		internal static void Enable(Component c) {
			if (loading) return;					// a scene being built wakes once it is done
			if (!c.awake) { c.awake = true; Run(c, "Awake"); }
			Run(c, "OnEnable");
		}

		public static void Frame() {				// one frame: Start where due, Update, coroutines, then a pending scene load
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (go.activeInHierarchy && c.awake && !c.started) { c.started = true; Run(c, "Start"); }
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy && objects.Contains(go)) Call(go, "Update");
			// Here a coroutine ends only when it finishes or its object is destroyed; Unity also
			// stops it when the object is deactivated.
			foreach (var r in routines.ToArray()) if (!objects.Contains(r.owner.gameObject) || !r.routine.MoveNext()) routines.Remove(r);
			Input.mouseDown = false;
			if (pending == null) return;
			Application.loadedLevelName = pending;
			pending = null;
			foreach (GameObject go in objects.ToArray()) if (!go.kept) Object.Destroy(go);
			Debug.Log("-- scene " + Application.loadedLevelName);
			loading = true;
			BuildScene(Application.loadedLevelName);
			loading = false;
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy && !c.awake) Enable(c);
		}
	}

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Removal here is immediate, calls no OnDestroy, and anything but a GameObject fails the
		/// cast; Unity defers destruction to the end of the frame, calls OnDestroy and also
		/// destroys components.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = (GameObject)obj;
			if (!Engine.objects.Remove(go)) return;
			go.SetActive(false);
			foreach (GameObject child in Engine.objects.Where(o => o.transform.parent == go.transform).ToArray()) Destroy(child);
		}

		/// <summary>
		/// Only the name, tag and position are copied, and rotation is ignored; Unity clones every
		/// component and child of the original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {	// a copy of a plain object: name, tag and place
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = ((GameObject)original).tag };
			copy.transform.position = position;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the object's own components get OnEnable or OnDisable here, even under an inactive
		/// parent; Unity passes them to children too and does not enable what stays inactive in the
		/// hierarchy.
		/// </summary>
		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (Component c in components.ToArray()) {
				if (value) Engine.Enable(c);
				else if (c.awake) Engine.Run(c, "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.Enable(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public void SendMessage(string methodName, object value = null) {
			if (!Engine.Call(this, methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake, started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public AudioSource audio => gameObject.GetComponent<AudioSource>();	// the old shortcut to the object's AudioSource
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {		// runs to its first yield now, then on each frame
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}

	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;
		public Vector3 localPosition { get => position; set => position = value; }	// positions do not nest here
	}

	public class RectTransform : Transform {}

	public record struct Vector3(float x, float y, float z = 0);
	public struct Quaternion { public static Quaternion identity; }

	public record struct Color(float r, float g, float b, float a) {
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = name; }		// takes effect at the end of the frame
		public static void Quit() { Engine.quit = true; Debug.Log("-- quit"); }
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class PlayerPrefs {				// kept in memory
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {			// prints what starts or sounds
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log("music: " + clip.name); }
		public void Stop() { if (isPlaying) Debug.Log("music: stopped"); isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;				// set by the host for one frame
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }

	public class Camera : Component {			// looks straight at the scene, one unit a pixel
		public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public static class Physics {
		static IEnumerable<Collider> Colliders() {
			return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider>()).Where(c => c != null);
		}

		/// <summary>
		/// maxDistance is ignored here, unlike Unity, which stops the cast at that distance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {	// hits the collider at the ray's x and y
			Vector3 p = ray.origin;
			hitInfo = new RaycastHit { collider = Colliders().FirstOrDefault(c => Math.Abs(c.transform.position.x - p.x) < 0.5f && Math.Abs(c.transform.position.y - p.y) < 0.5f) };
			return hitInfo.collider != null;
		}

		/// <summary>
		/// A collider counts here by its object's position alone; Unity tests the collider's shape
		/// against the sphere.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Colliders().Where(c => {
				Vector3 d = c.transform.position;
				return Math.Sqrt(Math.Pow(d.x - position.x, 2) + Math.Pow(d.y - position.y, 2) + Math.Pow(d.z - position.z, 2)) <= radius;
			}).ToArray();
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		public Rigidbody attachedRigidbody => gameObject.GetComponent<Rigidbody>();
	}

	public class Rigidbody : Component {
		/// <summary>
		/// Only logs the body's name and applies no force, unlike Unity.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { Debug.Log("pushed " + name); }
	}

	public class Collision { public GameObject gameObject; }
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
		public int fontSize;
	}

	public class Image : Component { public Color color = Color.white; }

	public class Button : Component {
		public bool interactable = true;
		public Action onClick;					// run by the host on a click
	}

	public class Toggle : Component {
		bool on = true;
		public Action<bool> onValueChanged;
		public bool isOn { get => on; set { if (on == value) return; on = value; onValueChanged?.Invoke(value); } }
	}
}
