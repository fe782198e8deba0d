// Stand-in for the Unity engine (UnityEngine): objects, components, the frame loop, coroutines and
// SendMessage. A plain headless replacement written from what src/ calls; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && Dead(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// ToString gives only the name here. Unity's adds the type in brackets, as in "Name
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }
		/// <summary>
		/// Only a GameObject can be copied here, since a component argument fails the cast. Unity
		/// copies a component's whole object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = Engine.Clone((GameObject)original, null);
			// The position and rotation are set after the copy has been woken, so its Awake and
			// OnEnable still see the prefab's values. Unity places the copy before Awake runs.
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, awake;
		bool _active = true;

		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name) : this() { this.name = name; Engine.Register(this); awake = true; }
		GameObject() { transform = new Transform { gameObject = this }; }
		/// <summary>An object outside the scene: a prefab asset, or a copy not yet activated.</summary>
		internal static GameObject Detached(string name) { return new GameObject { name = name }; }

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Deactivating calls no OnDisable, and reactivating calls no second OnEnable, because each
		/// component wakes only once. Unity calls OnDisable and OnEnable on every change.
		/// </summary>
		public void SetActive(bool value) { _active = value; if (value && inScene) Engine.Wake(this); }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			if (type.IsInstanceOfType(transform)) return transform;
			return components.FirstOrDefault(type.IsInstanceOfType);
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			foreach (var child in transform.children)
				if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (awake && activeInHierarchy) Engine.WakeComponent(c);
			return c;
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }
		public void SendMessageUpwards(string methodName)
		{
			bool received = false;
			for (var t = transform; t != null; t = t.parent) received |= Engine.Send(t.gameObject, methodName, null, false);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Only an exact name matches. A path with '/' is not split, as Unity's Find does.
		/// </summary>
		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessageUpwards(string methodName) { gameObject.SendMessageUpwards(methodName); }

		/// <summary>Called when the component's object first becomes active in the scene.</summary>
		internal virtual void Woken() { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled calls neither OnEnable nor OnDisable here, unlike Unity. It only stops
		/// Start and Update through Live.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Engine.Invoke(this, Engine.FindMethod(GetType(), methodName), null);
			return Engine.StartRoutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopRoutines(this, methodName); }
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			// Parent rotation is ignored: only parent scale and position count. Unity also applies
			// the parent's rotation.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return _parent; }
			set { Vector3 p = position; SetParent(value); position = p; }
		}
		internal void SetParent(Transform p)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
		}
		public Transform GetChild(int index) { return children[index]; }
		public int GetChildCount() { return children.Count; }
		/// <summary>
		/// Only a direct child's exact name matches. Unity's Transform.Find also takes a path such
		/// as "a/b".
		/// </summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object wait;
		internal int since;
		internal float until;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	/// <summary>
	/// The frame loop (not a Unity type): the start program calls Step once per 1/60 s frame.
	/// A frame runs pending Starts, the host's input, every Update, the coroutines, then the
	/// destroys that are due.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static int frame;
		/// <summary>Where everything the game and the stand-ins print goes.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>The host's input for the next frame, run after Start and before Update.</summary>
		public static Action HostInput;

		public static IEnumerable<GameObject> Objects { get { return scene.Where(g => g.activeInHierarchy); } }

		public static void Step()
		{
			frame++;
			Time.Advance();
			foreach (var b in behaviours.ToArray())
			{
				if (b.started || !Live(b)) continue;
				b.started = true;
				if (Invoke(b, FindMethod(b.GetType(), "Start"), null) is IEnumerator e) b.StartCoroutine(e);
			}
			var input = HostInput;
			HostInput = null;
			if (input != null) Guard(input);
			foreach (var b in behaviours.ToArray())
				if (b.started && Live(b)) Invoke(b, FindMethod(b.GetType(), "Update"), null);
			foreach (var c in routines.ToArray())
				if (!c.done && Ready(c)) Advance(c);
			foreach (var t in timed.ToArray())
				if (t.Value <= Time.time) { timed.Remove(t); doomed.Add(t.Key); }
			UnityEngine.Input.held.Clear();
			while (doomed.Count > 0)
			{
				var now = doomed.ToArray();
				doomed.Clear();
				foreach (var o in now) Kill(o);
			}
		}

		static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		internal static void Register(GameObject g) { g.inScene = true; scene.Add(g); }

		/// <summary>Wakes every component of an active object and its children: Awake, then OnEnable.</summary>
		internal static void Wake(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			g.awake = true;
			foreach (var c in g.components.ToArray()) WakeComponent(c);
			foreach (var child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.awoken) return;
				b.awoken = true;
				behaviours.Add(b);
				Invoke(b, FindMethod(b.GetType(), "Awake"), null);
				if (b.enabled && !b.destroyed) Invoke(b, FindMethod(b.GetType(), "OnEnable"), null);
			}
			c.Woken();
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			if (delay > 0) timed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			else doomed.Add(obj);
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed || o is Transform) return;
			var g = o as GameObject;
			if (g != null)
			{
				foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
				foreach (var c in g.components.ToArray()) Kill(c);
				g.transform.SetParent(null);
				scene.Remove(g);
				g.transform.destroyed = true;
			}
			else
			{
				var c = (Component)o;
				var b = c as MonoBehaviour;
				if (b != null && b.awoken)
				{
					// Destroying calls OnDisable, and only while the script is live, but never
					// OnDestroy, which Unity calls on each destroyed script.
					if (Live(b)) Invoke(b, FindMethod(b.GetType(), "OnDisable"), null);
					behaviours.Remove(b);
					foreach (var r in routines.Where(r => r.owner == b).ToArray()) { r.done = true; routines.Remove(r); }
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		/// <summary>Deep-copies a GameObject tree; see the README.</summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			GameObject root = Copy(original, map);
			foreach (var pair in map)
			{
				var from = pair.Key as Component;
				if (from == null || from is Transform) continue;
				// Only public fields are copied. Unity also copies private fields marked
				// SerializeField, and it copies serializable lists and classes. Here those are
				// shared between the original and the copy, and only arrays are cloned.
				foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(pair.Value, MapReference(f.GetValue(from), map));
			}
			root.name = original.name + "(Clone)";
			if (parent != null) root.transform.SetParent(parent);
			Activate(root);
			return root;
		}

		static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
		{
			var g = GameObject.Detached(s.name);
			g.tag = s.tag;
			if (!s.activeSelf) g.SetActive(false);
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localScale = s.transform.localScale;
			g.transform.rotation = s.transform.rotation;
			map[s] = g;
			map[s.transform] = g.transform;
			foreach (var c in s.components)
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var child in s.transform.children) Copy(child.gameObject, map).transform.SetParent(g.transform);
			return g;
		}

		static object MapReference(object value, Dictionary<Object, Object> map)
		{
			var o = value as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out var copy) ? copy : o;
			var array = value as Array;
			if (array == null) return value;
			var result = (Array)array.Clone();
			for (int i = 0; i < result.Length; i++) result.SetValue(MapReference(array.GetValue(i), map), i);
			return result;
		}

		static void Activate(GameObject root)
		{
			var all = new List<GameObject>();
			Collect(root, all);
			foreach (var g in all) Register(g);
			Wake(root);
		}

		static void Collect(GameObject g, List<GameObject> all)
		{
			all.Add(g);
			foreach (var child in g.transform.children) Collect(child.gameObject, all);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var c = new Coroutine { owner = owner, routine = routine, method = method };
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopRoutines(MonoBehaviour owner, string method)
		{
			foreach (var r in routines.Where(r => r.owner == owner && r.method == method).ToArray()) { r.done = true; routines.Remove(r); }
		}

		static bool Ready(Coroutine c)
		{
			var inner = c.wait as Coroutine;
			if (inner != null && !inner.done) return false;
			if (frame <= c.since) return false;
			return !(c.wait is WaitForSeconds) || Time.time >= c.until;
		}

		static void Advance(Coroutine c)
		{
			bool more = false;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); }
			if (c.done) return;
			if (!more)
			{
				c.done = true;
				routines.Remove(c);
				foreach (var w in c.waiters) if (!w.done) Advance(w);
				return;
			}
			c.wait = c.routine.Current;
			c.since = frame;
			if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
			var inner = c.wait as Coroutine;
			if (inner != null && !inner.done) inner.waiters.Add(c);
		}

		/// <summary>Calls methodName on every component of g, whatever its access; see the README.</summary>
		internal static bool Send(GameObject g, string methodName, object arg, bool requireReceiver)
		{
			bool received = false;
			foreach (var c in g.components.ToArray())
			{
				var m = FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				var ps = m.GetParameters();
				object[] args = null;
				if (ps.Length > 0)
				{
					args = new object[ps.Length];
					for (int i = 0; i < ps.Length; i++)
						args[i] = i == 0 && (arg != null || !ps[i].HasDefaultValue) ? ConvertArg(arg, ps[i].ParameterType) : ps[i].DefaultValue;
				}
				if (Invoke(c, m, args) is IEnumerator e && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(e);
			}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
			return received;
		}

		static object ConvertArg(object arg, Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(arg)) return arg;
			if (type.IsEnum) return Enum.Parse(type, arg.ToString());
			return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out var found)) return found;
			for (var t = type; found == null && t != null && t != typeof(Component); t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && !m.IsGenericMethod);
			return methods[key] = found;
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return null;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Report(e); }
		}

		static void Report(Exception e)
		{
			string where = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ") || l.Contains(" at ")) ?? "";
			Output("Exception: " + e.GetType().Name + ": " + e.Message + " " + where.Trim());
		}

		/// <summary>A component class by its name, from any loaded assembly (prefabs, AddComponent(string)).</summary>
		internal static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t == null) throw new ArgumentException("no component class " + name);
			return types[name] = t;
		}
	}
}
