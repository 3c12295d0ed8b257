// Stand-in for the Unity engine: its objects and frame loop, run for real by the host in example/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static string[] levels = new string[0];
		public static Action<string> build;
		internal static List<(GameObject, float)> destroys = new List<(GameObject, float)>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator it;
			public float wake;
			public int frame;
		}

		// Drops every object and builds the level by index or name, as a level load does.
		public static void Load(object level) {
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); routines.Clear(); destroys.Clear(); touching.Clear();
			Application.pending = null;
			int index = level is int i ? i : Array.IndexOf(levels, level);
			Application.loadedLevel = index;
			Application.loadedLevelName = level as string ?? (index < levels.Length ? levels[index] : "");
			build(Application.loadedLevelName);
		}

		public static void Frame() {
			for (int i = 0; i < objects.Count; i++)
				if (objects[i].activeInHierarchy) Wake(objects[i]);
			// FixedUpdate runs exactly once a frame with the same step as Update, where Unity runs
			// it on its own fixed step, zero or more times a frame.
			Each("FixedUpdate");
			Collide();
			Each("Update");
			List<Routine> due = routines;
			routines = new List<Routine>();
			foreach (Routine r in due) {
				if (r.owner.gameObject.destroyed) continue;
				if (r.frame < Time.frameCount && Time.time >= r.wake) Advance(r);
				else routines.Add(r);
			}
			foreach (Component c in Live())
				if (c is Animation a) a.Step(Time.deltaTime);
			Camera main = Camera.main;
			if (main != null)
				foreach (Component c in main.gameObject.components.ToArray()) Call(c, "OnPreRender");
			foreach ((GameObject, float) d in destroys.ToArray())
				if (d.Item2 <= Time.time) { destroys.Remove(d); Remove(d.Item1); }
			if (Application.pending != null) Load(Application.pending);
			Input.last = new List<KeyCode>(Input.keys);
			Time.time += Time.deltaTime;
			Time.frameCount++;
		}

		internal static List<Component> Live() {
			List<Component> live = new List<Component>();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy) live.AddRange(g.components);
			return live;
		}

		internal static void Wake(GameObject g) {
			foreach (Component c in g.components.ToArray())
				if (!c.awake) { c.awake = true; Call(c, "Awake"); }
		}

		// Start comes before a behaviour's first step; disabled ones and those on inactive objects are passed over.
		static void Each(string method) {
			foreach (Component c in Live())
				if (c is Behaviour b && b.enabled && b.gameObject.activeInHierarchy) {
					if (!b.started) { b.started = true; Call(b, "Start"); }
					Call(b, method);
				}
		}

		// Boxes that start to overlap after the physics step tell both objects once, until they part.
		static void Collide() {
			// Any two boxes count here, with no trigger flag or Rigidbody as Unity needs, and no
			// OnTriggerExit is sent when they part.
			List<BoxCollider> boxes = Live().OfType<BoxCollider>().ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					if (!boxes[i].Overlaps(boxes[j])) touching.Remove((boxes[i], boxes[j]));
					else if (touching.Add((boxes[i], boxes[j]))) {
						boxes[i].gameObject.SendMessage("OnTriggerEnter", boxes[j]);
						boxes[j].gameObject.SendMessage("OnTriggerEnter", boxes[i]);
					}
				}
		}

		static void Remove(GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			g.transform.parent?.children.Remove(g.transform);
			foreach (Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
		}

		internal static void Advance(Routine r) {
			if (!r.it.MoveNext()) return;
			r.wake = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			r.frame = Time.frameCount;
			routines.Add(r);
		}

		internal static void Call(Component c, string name, params object[] args) {
			if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
				methods[(c.GetType(), name)] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == args.Length) m.Invoke(c, args);
		}
	}

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Clone(original as GameObject ?? ((Component)original).gameObject, null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return original is Transform ? clone.transform : clone;
		}

		static GameObject Clone(GameObject g, Transform parent) {
			GameObject clone = new GameObject(g.name + "(Clone)") { tag = g.tag, active = g.active };
			clone.transform.parent = parent;
			clone.transform.localPosition = g.transform.localPosition;
			clone.transform.localRotation = g.transform.localRotation;
			foreach (Component c in g.components)
				if (!(c is Transform)) {
					Component copy = (Component)c.MemberwiseClone();
					copy.gameObject = clone;
					copy.awake = false;
					if (copy is Behaviour b) b.started = false;
					clone.components.Add(copy);
				}
			foreach (Transform child in g.transform.children.ToArray()) Clone(child.gameObject, clone.transform);
			return clone;
		}

		public static void Destroy(Object obj, float t) {
			// Only a GameObject can be given, and a component throws an invalid cast here, where
			// Unity's Destroy also removes single components.
			Engine.destroys.Add(((GameObject)obj, Time.time + t));
		}

		public static Object FindObjectOfType(Type type) {
			return Engine.Live().Find(type.IsInstanceOfType);
		}

		// The array is of the asked type, as the engine's is.
		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Engine.Live().FindAll(type.IsInstanceOfType).ToArray();
			Array array = Array.CreateInstance(type, found.Length);
			Array.Copy(found, array, found.Length);
			return (Object[])array;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool active = true, destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) {
			active = value;
			if (activeInHierarchy) Engine.Wake(this);
		}

		/// <summary>
		/// A component without the method, or whose method takes another number of arguments, is
		/// passed over silently; Unity's SendMessage by default logs an error when nothing receives
		/// it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return gameObject.components.Find(type.IsInstanceOfType);
		}

		public Component GetComponentInChildren(Type type) {
			return GetComponent(type) ?? transform.children.Select(t => t.GetComponentInChildren(type)).FirstOrDefault(c => c != null);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		// Runs to the first yield; the rest goes on from the frame loop while the object lives.
		public void StartCoroutine(IEnumerator routine) {
			Engine.Advance(new Engine.Routine { owner = this, it = routine });
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.Inverse() * value; }
		}

		public void Translate(Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) {
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate(float x, float y, float z) {
			Rotate(new Vector3(x, y, z));
		}

		// Turns the forward axis toward the target, keeping the world's up.
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			float deg = 180 / MathF.PI;
			rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * deg, MathF.Atan2(d.x, d.z) * deg, 0);
		}
	}
}
