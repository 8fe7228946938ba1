// Stand-in for the Unity engine, which is not here: only the members the game's scripts call,
// doing the work they rely on, and Engine, which plays Unity's own part (scene, frames, mouse).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>Copies an object with its children and components, as Unity copies a prefab.</summary>
		public static GameObject Instantiate(GameObject original) {
			var map = new Dictionary<object, object>();
			var copies = new List<Component>();
			GameObject copy = Copy(original, map, copies);
			foreach (Component c in copies)
				for (Type t = c.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			return copy;
		}

		static GameObject Copy(GameObject o, Dictionary<object, object> map, List<Component> copies) {
			var c = new GameObject(o.name) { activeSelf = o.activeSelf };
			c.transform.position = o.transform.position;
			c.transform.eulerAngles = o.transform.eulerAngles;
			map[o] = c;
			map[o.transform] = c.transform;
			foreach (Component k in o.components.Skip(1)) {
				Component k2 = k.Clone();
				if (k2 is MonoBehaviour m)
					m.started = false;
				c.components.Add(k2);
				copies.Add(k2);
				map[k] = k2;
			}
			foreach (Transform child in o.transform)
				Copy(child.gameObject, map, copies).transform.SetParent(c.transform);
			return c;
		}

		static object Remap(object v, Dictionary<object, object> map) {
			if (v is Object && map.TryGetValue(v, out object m))
				return m;
			if (v is Array a) {
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++)
					b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType) {
				var l2 = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l)
					l2.Add(Remap(e, map));
				return l2;
			}
			return v;
		}

		/// <summary>Takes an object and its children out of the scene.</summary>
		public static void Destroy(GameObject obj) {
			// Removal happens at once, unlike Unity, which destroys objects only after the current
			// frame's updates.
			foreach (Transform child in obj.transform)
				Destroy(child.gameObject);
			obj.transform.SetParent(null);
			Engine.objects.Remove(obj);
		}
	}

	public class GameObject : Object {
		public string name;
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public Transform transform => (Transform)components[0];
		/// <summary>Live: active, and under no inactive parent.</summary>
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes, and no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the routine to its first yield; Engine.Frame resumes it once a frame.</summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				Engine.waiting.Add(routine);
		}

		public static void print(object message) => Console.WriteLine(message);

		internal void Send(string message) =>
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 eulerAngles;
		Transform parentTr;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent { get => parentTr; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
		/// <summary>Walks a copy of the children, so they may be destroyed or moved meanwhile.</summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p) {
			parentTr?.children.Remove(this);
			parentTr = p;
			p?.children.Add(this);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color green => new Color(0, 1, 0);
		public static Color red => new Color(1, 0, 0);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random {
		static readonly System.Random rnd = new System.Random();
		public static int Range(int min, int max) => rnd.Next(min, max);
	}

	public static class Time {
		/// <summary>
		/// The frame time is fixed at 0.1 seconds, unlike Unity, where it changes from frame to
		/// frame.
		/// </summary>
		public static float deltaTime = 0.1f;
	}

	public static class Input {
		public static Vector3 mousePosition;
	}

	public class Camera {
		public static Camera main = new Camera();
		/// <summary>Screen and world are one here.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public struct RaycastHit2D {
		public Transform transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
	}

	public static class Physics2D {
		/// <summary>Finds the live 1 by 1 BoxCollider2D under the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			// The direction argument is ignored, unlike Unity, which casts along it. The first
			// matching object in creation order wins.
			GameObject o = Engine.objects.Find(g => g.activeInHierarchy && g.GetComponent<BoxCollider2D>()?.enabled == true
				&& Math.Abs(g.transform.position.x - origin.x) <= 0.5f && Math.Abs(g.transform.position.y - origin.y) <= 0.5f);
			return new RaycastHit2D { transform = o?.transform };
		}
	}

	public class BoxCollider2D : Behaviour { }

	public class SpriteRenderer : Behaviour {
		public Color color;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Only the object's name is printed, and no sound is played. The tests read this output to
		/// check which effect was played.
		/// </summary>
		public void Play() => Console.WriteLine("sound: " + gameObject.name);
	}

	public class WaitForEndOfFrame { }

	public static class Application {
		public static string loadedLevelName;
	}

	/// <summary>Keeps the values in a small file in the working folder, so they survive a restart.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Read().TryGetValue(key, out int v) ? v : 0;

		public static void SetInt(string key, int value) {
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Unity's own part: the scene, the frames and the mouse.</summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<IEnumerator> waiting = new List<IEnumerator>();
		static GameObject pressed;

		/// <summary>Loads a scene anew: empty, under that name.</summary>
		public static void Load(string name) {
			objects.Clear();
			waiting.Clear();
			Application.loadedLevelName = name;
		}

		/// <summary>Start once, then Update, on each enabled MonoBehaviour of a live object; then one step of each coroutine.</summary>
		public static void Frame() {
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started).ToList()) {
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in live)
				if (objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy)
					b.Send("Update");
			List<IEnumerator> resumed = waiting;
			waiting = new List<IEnumerator>();
			// Every yielded value, including WaitForEndOfFrame, just resumes the routine on the
			// next frame, unlike Unity, which honours what was yielded, such as WaitForSeconds.
			foreach (IEnumerator routine in resumed)
				if (routine.MoveNext())
					waiting.Add(routine);
		}

		/// <summary>Sends OnMouseDown to the object under Input.mousePosition.</summary>
		public static void MouseDown() {
			// No OnMouseDrag is sent while the button is held, unlike Unity. The pointer only
			// moves through Input.mousePosition.
			pressed = Physics2D.Raycast(Input.mousePosition, new Vector2()).transform?.gameObject;
			Send(pressed, "OnMouseDown");
		}

		/// <summary>Sends OnMouseUp to the object that took the press, as Unity does.</summary>
		public static void MouseUp() {
			Send(pressed, "OnMouseUp");
			pressed = null;
		}

		static void Send(GameObject o, string message) {
			foreach (MonoBehaviour b in o?.components.OfType<MonoBehaviour>().ToList() ?? new List<MonoBehaviour>())
				b.Send(message);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
