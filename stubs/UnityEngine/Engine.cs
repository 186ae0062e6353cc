/*
 * Stand-in for the Unity engine: only the members that the game's scripts call, each doing plainly
 * what Unity does with it, and Host, the engine's own loop that the example and the tests drive
 * (the build list of scenes, loading one, running frames, clicks and button presses). Nothing is
 * drawn: sprites are names, and positions are plain sums of the parents' positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		/// <summary>
		/// Clones a GameObject with its components and children; for a component, returns the
		/// clone's component of the same type.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var go = original as GameObject ?? ((Component)(Object)original).gameObject;
			var clone = Host.Clone(go);
			clone.name = go.name + "(Clone)";
			if (Host.playing) Host.Wake(clone);
			return original is GameObject ? (T)(Object)clone : (T)(Object)clone.comps[go.comps.IndexOf((Component)(Object)original)];
		}
		public static void Destroy(Object obj) { Host.doomed.Add((GameObject)obj); }
		public static void DestroyImmediate(Object obj) { Host.Remove((GameObject)obj); }
	}

	public class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool active = true, destroyed;
		public string tag = "Untagged";
		public GameObject() : this("New Game Object") {}
		/// <summary>
		/// Joins the current scene; typeof(RectTransform) among the types makes it a UI object.
		/// </summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Host.objects.Add(this);
		}
		internal void Attach(Component c) { c.go = this; comps.Add(c); }
		public Transform transform { get { return (Transform)comps[0]; } }
		public T GetComponent<T>() { return comps.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			Attach(c);
			if (Host.playing) Host.Wake(this);
			return c;
		}
		/// <summary>Turning an object on wakes its scripts that have not woken yet, as Unity does.</summary>
		public void SetActive(bool value) {
			active = value;
			if (value && Host.playing) Host.Wake(this);
		}
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object {
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken, started;
		/// <summary>
		/// Runs the routine to its first yield at once; Host resumes it on later frames.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			var r = new Host.Routine { owner = this, steps = routine };
			Host.routines.Add(r);
			Host.Step(r);
		}
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.repeats.Add(new Host.Repeat { owner = this, method = Host.Method(this, methodName), next = Time.now + time, rate = repeatRate });
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		[NonSerialized] Transform _parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		/// <summary>
		/// Setting the parent keeps the world position, as Unity does.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set { var p = position; SetParent(value); position = p; }
		}
		internal void SetParent(Transform value) {
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}
		public int childCount { get { return children.Count; } }
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	/// <summary>
	/// The engine's loop, for the example and the tests: scenes, frames, clicks and presses.
	/// </summary>
	public static class Host {
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public double until; }
		internal class Repeat { public MonoBehaviour owner; public MethodInfo method; public double next; public float rate; }
		/// <summary>The build list: each entry builds one scene.</summary>
		public static List<Action> scenes = new List<Action>();
		/// <summary>The current scene's objects, children included.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static bool playing;
		internal static int frameCount, levelToLoad = -1;
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Repeat> repeats = new List<Repeat>();

		/// <summary>Takes an object out of the scene and keeps it for Resources.Load.</summary>
		public static void Prefab(GameObject go) {
			objects.Remove(go);
			prefabs[go.name] = go;
		}
		/// <summary>Destroys the current scene, builds scene i and wakes its active objects.</summary>
		public static void LoadScene(int i) {
			foreach (var g in objects.ToArray()) Remove(g);
			routines.Clear();
			repeats.Clear();
			levelToLoad = -1;
			Application.loadedLevel = i;
			playing = false;
			scenes[i]();
			playing = true;
			foreach (var g in objects.ToArray()) Wake(g);
		}
		public static void Wait(float seconds) {
			for (int i = 0; i < Math.Round(seconds * 60); i++) Frame();
		}
		/// <summary>A mouse click at screen pixel x, y during the next frame, which then runs.</summary>
		public static void Click(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.clicked = true;
			Frame();
		}
		/// <summary>Presses the active button of that name, then runs one frame.</summary>
		public static bool Press(string name) {
			var b = objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<UI.Button>()).FirstOrDefault(x => x != null && x.enabled);
			if (b == null) return false;
			Try(b.onClick.Invoke);
			Frame();
			return true;
		}
		public static void Frame() {
			frameCount++;
			Time.now += Time.deltaTime;
			Send("Start", b => !b.started && (b.started = true));
			Send("FixedUpdate", b => true);
			Send("Update", b => true);
			foreach (var r in repeats.ToArray()) {
				if (r.owner.gameObject.destroyed) repeats.Remove(r);
				for (; !r.owner.gameObject.destroyed && Time.now >= r.next; r.next += r.rate) Try(() => r.method.Invoke(r.owner, null));
			}
			foreach (var r in routines.ToArray()) {
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frameCount && Time.now >= r.until) Step(r);
			}
			foreach (var g in doomed.ToArray()) Remove(g);
			doomed.Clear();
			Input.clicked = false;
			if (levelToLoad >= 0) LoadScene(levelToLoad);
		}
		static void Send(string message, Func<MonoBehaviour, bool> when) {
			foreach (var b in objects.ToArray().SelectMany(g => g.comps.OfType<MonoBehaviour>().ToArray())) {
				if (b.enabled && b.gameObject.activeInHierarchy && when(b)) Call(b, message);
			}
		}
		/// <summary>Awake, once, for each script of an active object and its children.</summary>
		internal static void Wake(GameObject go) {
			if (!go.activeInHierarchy) return;
			foreach (var b in go.comps.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray()) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (var c in go.transform.children.ToArray()) Wake(c.gameObject);
		}
		internal static MethodInfo Method(MonoBehaviour b, string name) {
			return b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		}
		static void Call(MonoBehaviour b, string message) {
			var m = Method(b, message);
			if (m != null) Try(() => m.Invoke(b, null));
		}
		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		static void Try(Action a) {
			try { a(); } catch (Exception e) { Debug.Log((e as TargetInvocationException)?.InnerException ?? e); }
		}
		internal static void Step(Routine r) {
			bool more = false;
			Try(() => more = r.steps.MoveNext());
			if (!more) { routines.Remove(r); return; }
			r.frame = frameCount;
			var w = r.steps.Current as WaitForSeconds;
			r.until = w == null ? 0 : Time.now + w.seconds;
		}
		internal static GameObject Clone(GameObject go) {
			var c = new GameObject(go.name) { tag = go.tag, active = go.active };
			c.comps.Clear();
			foreach (var k in go.comps) {
				var n = (Component)Activator.CreateInstance(k.GetType());
				for (var t = k.GetType(); t != typeof(object); t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0)) {
						var v = f.GetValue(k);
						f.SetValue(n, v is Array a ? a.Clone() : v);
					}
				}
				c.Attach(n);
			}
			foreach (var ch in go.transform.children) Clone(ch.gameObject).transform.SetParent(c.transform);
			return c;
		}
		/// <summary>Destroys an object and its children at once, calling OnDestroy.</summary>
		internal static void Remove(GameObject go) {
			if (go.destroyed) return;
			foreach (var c in go.transform.children.ToArray()) Remove(c.gameObject);
			foreach (var b in go.comps.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy");
			go.destroyed = true;
			go.transform.SetParent(null);
			objects.Remove(go);
		}
	}
}
