// Stand-in for the Unity engine: only the members that src/ calls and the few that the host in host/
// drives them by. Nothing is drawn; the loaded scene is a list of objects and "the next frame" is one
// queue of pending actions, both run by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		// A copy of the object with copies of its components and children, in the loaded scene.
		public static GameObject Instantiate(GameObject original) {
			GameObject copy = new GameObject(original.name);
			copy.SetActive(original.activeSelf);
			foreach (Component c in original.components.Skip(1)) {
				copy.components.Add(c.CopyTo(copy));
			}
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Transform child in original.transform) {
				Instantiate(child.gameObject).transform.SetParent(copy.transform, false);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Public lists start empty, as Unity's serializer gives them.
			foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType.IsGenericType && f.GetValue(c) == null)) {
				f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) {
				return null;
			}
			T found = GetComponent<T>();
			foreach (Transform child in transform) {
				found = found ?? child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		// The first active object of the loaded scene with that name, or null.
		public static GameObject Find(string name) {
			return SceneManager.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		// Calls the named method, private ones too, on each script of this object.
		public void SendMessage(string method) {
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name {
			get => gameObject.name;
			set => gameObject.name = value;
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the routine to its first yield now, and on from there on the next frame.
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				SceneManager.pending.Enqueue(() => StartCoroutine(routine));
			}
			return new Coroutine();
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Coroutine {
	}

	public class WaitForSeconds {
		public WaitForSeconds(float seconds) {
		}
	}

	public class Transform : Component, IEnumerable {
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		// The scripts and the host keep the local position (worldPositionStays false).
		public void SetParent(Transform newParent, bool worldPositionStays) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public IEnumerator GetEnumerator() {
			return children.ToList().GetEnumerator();
		}
	}

	public class Animator : Component {
		// Each state's clip event, set per state by the scene as the animation asset would hold it.
		public readonly Dictionary<string, string> events = new Dictionary<string, string>();

		public void Play(string state) {
			if (events.TryGetValue(state, out string method)) {
				SceneManager.pending.Enqueue(() => gameObject.SendMessage(method));
			}
		}
	}

	public class Camera : Component {
		public float aspect;
	}

	public class Canvas : Component {
	}

	public class Sprite : Object {
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		// The max is excluded.
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

		public static int GetInt(string key) {
			return saved.TryGetValue(key, out object value) ? (int)value : 0;
		}

		public static void SetInt(string key, int value) {
			saved[key] = value;
		}

		public static string GetString(string key) {
			return saved.TryGetValue(key, out object value) ? (string)value : "";
		}

		public static void SetString(string key, string value) {
			saved[key] = value;
		}
	}

	// Sprites are the files of Resources/ beside the program, named after the file.
	public static class Resources {
		static string Folder(string path) => Path.Combine(AppContext.BaseDirectory, "Resources", path);

		public static Object[] LoadAll(string path, Type type) {
			return Directory.GetFiles(Folder(path)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}

		public static T Load<T>(string path) where T : Object {
			string file = Folder(path + ".png");
			return File.Exists(file) ? new Sprite { name = Path.GetFileName(path) } as T : null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		// The host reads the requested scene, and keeps the loaded scene's name, objects and next frame here.
		public static string requested;
		public static Scene active;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Queue<Action> pending = new Queue<Action>();

		public static void LoadScene(string name) {
			requested = name;
		}

		public static Scene GetActiveScene() {
			return active;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class GridLayoutGroup : Component {
		public int constraintCount;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction listeners;

		public void AddListener(UnityAction call) {
			listeners += call;
		}

		public void Invoke() {
			listeners?.Invoke();
		}
	}
}
