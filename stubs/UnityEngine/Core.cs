// Stand-in for UnityEngine's core: objects, components, the scene, the frame loop, coroutines, time, input, debug and application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Player.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Player.Copy(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Player.Copy(original, null, null); }
		public static void Destroy(Object obj, float t = 0f) { if (obj) Player.destroys.Add((obj, Time.time + t)); }
		public static void DestroyObject(Object obj, float t = 0f) { Destroy(obj, t); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			return Player.components.Where(c => type.IsInstanceOfType(c) && c.gameObject.InScene && c.gameObject.activeInHierarchy).ToArray<Object>();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }

		internal virtual void EngineFrame() { }
		internal virtual void AfterCopy() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done, atEndOfFrame;
		internal int afterFrame;
		internal float untilTime;
		internal Coroutine waitFor;
		internal CustomYieldInstruction waitOn;

		internal bool Due(bool endOfFrame)
		{
			if (atEndOfFrame) return endOfFrame;
			if (endOfFrame || Player.FrameCount <= afterFrame || Time.time < untilTime) return false;
			if (waitFor != null && !waitFor.done) return false;
			return waitOn == null || !waitOn.keepWaiting;
		}

		internal void Step()
		{
			atEndOfFrame = false; waitFor = null; waitOn = null; untilTime = 0f;
			afterFrame = Player.FrameCount;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e) { done = true; Player.Report(e); return; }
			object y = routine.Current;
			if (y is WaitForSeconds w) untilTime = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) atEndOfFrame = true;
			else if (y is Coroutine c) waitFor = c;
			else if (y is CustomYieldInstruction ci) waitOn = ci;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			return StartCoroutine((IEnumerator)Player.Call(this, methodName, value, true), methodName);
		}
		Coroutine StartCoroutine(IEnumerator routine, string method)
		{
			var c = new Coroutine { owner = this, routine = routine, method = method };
			c.Step();
			if (!c.done) Player.coroutines.Add(c);
			return c;
		}
		public void StopCoroutine(string methodName)
		{
			foreach (var c in Player.coroutines) if (c.owner == (object)this && c.method == methodName) c.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (var c in Player.coroutines) if (c.owner == (object)this) c.done = true;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true, isPrefab;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Player.objects.Add(this);
		}
		public GameObject() : this("New Game Object") { }

		internal bool InScene { get { return !destroyed && !transform.root.gameObject.isPrefab; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		/// <summary>
		/// Turning an object on only runs Awake on components not yet awoken, and turning it off
		/// sends nothing. This stub never sends OnEnable or OnDisable, unlike Unity, which sends
		/// them when a component becomes active or inactive.
		/// </summary>
		public void SetActive(bool value)
		{
			activeFlag = value;
			if (!Player.loading && value && activeInHierarchy) Player.AwakeTree(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Player.components.Add(c);
			if (!Player.loading && InScene && activeInHierarchy) Player.Awake(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() where T : Component { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : Component
		{
			return Tree(false).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		}
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var child in transform.children.ToArray())
				foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToArray())
			{
				if (c.destroyed || Player.Method(c.GetType(), methodName) == null) continue;
				received = true;
				try
				{
					var r = Player.Call(c, methodName, value, false);
					if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
				}
				catch (Exception e) { Player.Report(e); }
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				var parts = name.Trim('/').Split('/');
				foreach (var root in Player.Roots().Where(g => g.name == parts[0]))
				{
					var t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Player.objects.FirstOrDefault(g => g.name == name && g.InScene && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.Where(g => g.tag == tag && g.InScene && g.activeInHierarchy).ToArray();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp = Vector3.zero, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform p;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return p == null ? lp : p.TransformPoint(lp); }
			set { lp = p == null ? value : p.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return p == null ? lr : p.rotation * lr; }
			set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
		}
		public Vector3 lossyScale { get { return p == null ? ls : Vector3.Scale(p.lossyScale, ls); } }
		public Matrix4x4 localToWorldMatrix
		{
			get { var m = Matrix4x4.TRS(lp, lr, ls); return p == null ? m : p.localToWorldMatrix * m; }
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }
		public Vector3 TransformPoint(Vector3 v) { return localToWorldMatrix.MultiplyPoint3x4(v); }
		public Vector3 InverseTransformPoint(Vector3 v) { return worldToLocalMatrix.MultiplyPoint3x4(v); }
		public Vector3 TransformDirection(Vector3 v) { return rotation * v; }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform parent
		{
			get { return p; }
			set
			{
				for (var t = value; t != null; t = t.p) if (t == this) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (p != null) p.children.Remove(this);
				p = value;
				if (p != null) p.children.Add(this);
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(ps.x == 0 ? scale.x : scale.x / ps.x, ps.y == 0 ? scale.y : scale.y / ps.y, ps.z == 0 ? scale.z : scale.z / ps.z);
				if (!Player.loading && gameObject.InScene && gameObject.activeInHierarchy) Player.AwakeTree(gameObject);
			}
		}
		public Transform root { get { return p == null ? this : p.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void LookAt(Vector3 target)
		{
			if (target != position) rotation = Quaternion.LookRotation(target - position, Vector3.up);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Changes only in Player.Step, always by a fixed sixtieth of a second times timeScale,
		/// unlike Unity, where deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>
	/// Holds only a subset of keys, numbered in order from zero, unlike Unity's KeyCode, which has
	/// many more keys and gives each its own fixed value. GetMouseButton relies on Mouse0, Mouse1
	/// and Mouse2 being consecutive.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, RightControl, LeftControl,
		Mouse0, Mouse1, Mouse2
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 lastMouse;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (mousePosition.x - lastMouse.x) * 0.1f;
			if (axisName == "Mouse Y") return (mousePosition.y - lastMouse.y) * 0.1f;
			// Any other name gives the value set through Player.SetAxis during this frame, else 0.
			// Unity instead throws an ArgumentException for an axis that is not set up, and it
			// smooths key-driven axes over time.
			return axes.TryGetValue(axisName, out var v) ? v : 0f;
		}
		/// <summary>
		/// Always zero, and touches is always empty, in this stub, unlike Unity, which reports the
		/// current touches.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Player.Print("warning: " + message); }
		public static void LogError(object message) { Player.Print("error: " + message); }
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f) { }
	}

	public static class Application
	{
		internal static bool reload;
		/// <summary>
		/// Always false here, unlike Unity, where it is true when running inside the Editor.
		/// </summary>
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always 0 in this stub, unlike Unity, where it is the index of the level last loaded.
		/// </summary>
		public static int loadedLevel { get { return 0; } }
		/// <summary>
		/// The index is ignored: this stub only flags a reload, and Player.Step then rebuilds the
		/// same scene through SceneBuilder at the end of that frame. Unity instead loads the level
		/// with the given index.
		/// </summary>
		public static void LoadLevel(int index) { reload = true; }
		/// <summary>
		/// Only prints a line naming the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Player.Print("open url " + url); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	// The host's side of the engine: the scene, the frame loop and the input it feeds.
	public static class Player
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public const float FrameTime = 1f / 60f;
		public static int FrameCount { get; private set; }
		public static int ErrorCount { get; private set; }
		public static TextWriter Out = Console.Out;
		public static Action SceneBuilder;
		public static event Action BeginGUI, EndGUI;

		public static void Print(string line)
		{
			Out.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + line);
		}

		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			ErrorCount++;
			Print("EXCEPTION " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Destroys the current scene and builds a new one with SceneBuilder; Awake runs after the whole build.
		public static void LoadScene()
		{
			foreach (var g in objects.Where(g => g.transform.parent == null && g.InScene).ToArray()) Kill(g);
			Sweep();
			coroutines.Clear();
			destroys.Clear();
			loading = true;
			try { SceneBuilder(); }
			finally { loading = false; }
			foreach (var c in components.ToArray())
				if (c.gameObject.InScene && c.gameObject.activeInHierarchy) Awake(c);
		}

		// A root object outside the scene, which Instantiate copies into it.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { isPrefab = true };
		}

		// Waits, in real time, for the requests still in flight, then runs a frame so that their coroutines go on.
		public static void Settle()
		{
			if (WWW.inFlight.Count == 0) return;
			Task.WaitAll(WWW.inFlight.ToArray(), 10000);
			WWW.inFlight.Clear();
			Step();
		}

		public static void KeyDown(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
		public static void KeyUp(KeyCode key) { if (Input.held.Remove(key)) Input.up.Add(key); }
		public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		public static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			FrameCount++;
			var live = Live().ToArray();
			foreach (var c in live) Awake(c);
			var behaviours = live.OfType<MonoBehaviour>().ToArray();
			foreach (var m in behaviours)
				if (Runs(m) && !m.started) { m.started = true; Run(m, "Start"); }
			foreach (var m in behaviours) if (Runs(m) && m.started) Run(m, "Update");
			foreach (var c in live) if (!c.destroyed && c.gameObject.activeInHierarchy) c.EngineFrame();
			RunCoroutines(false);
			foreach (var m in behaviours) if (Runs(m) && m.started) Run(m, "LateUpdate");
			BeginGUI?.Invoke();
			// Runs OnGUI once per frame, unlike Unity, which calls it once per GUI event, usually
			// a layout pass and a repaint pass each frame. This loop also never calls FixedUpdate.
			foreach (var m in behaviours) if (Runs(m) && m.started) Run(m, "OnGUI");
			EndGUI?.Invoke();
			RunCoroutines(true);
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time) { destroys.Remove(d); Kill(d.obj); }
			Sweep();
			Input.down.Clear(); Input.up.Clear(); Input.axes.Clear();
			Input.lastMouse = Input.mousePosition;
			if (Application.reload) { Application.reload = false; LoadScene(); }
		}

		static IEnumerable<Component> Live()
		{
			return components.ToArray().Where(c => !c.destroyed && c.gameObject.InScene && c.gameObject.activeInHierarchy);
		}
		static bool Runs(MonoBehaviour m)
		{
			return m.enabled && m.awoken && !m.destroyed && m.gameObject.activeInHierarchy;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.Due(endOfFrame)) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AwakeTree(GameObject g)
		{
			foreach (var o in g.Tree(false).ToArray())
				foreach (var c in o.components.ToArray()) Awake(c);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken && c.gameObject.InScene)
			{
				m.awoken = true;
				Run(m, "Awake");
			}
		}

		static void Run(MonoBehaviour m, string method)
		{
			if (m.destroyed || Method(m.GetType(), method) == null) return;
			try
			{
				if (Call(m, method, null, false) is IEnumerator e) m.StartCoroutine(e);
			}
			catch (Exception e) { Report(e); }
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var mi)) return mi;
			for (var t = type; t != null && mi == null; t = t.BaseType)
				mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = mi;
		}

		internal static object Call(Component c, string name, object value, bool rethrow)
		{
			var mi = Method(c.GetType(), name);
			if (mi == null) throw new MissingMethodException(c.GetType().Name, name);
			var ps = mi.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try { return mi.Invoke(c, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var x in g.Tree(true).ToArray())
				{
					foreach (var c in x.components) Gone(c);
					x.destroyed = true;
				}
				g.transform.p?.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				Gone(c);
				c.gameObject.components.Remove(c);
			}
		}

		static void Gone(Component c)
		{
			if (c is MonoBehaviour m && m.awoken && !m.destroyed) Run(m, "OnDestroy");
			c.destroyed = true;
		}

		static void Sweep()
		{
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			foreach (var c in coroutines) if (!c.owner) c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		// The object at a path ("A/B/C", matched below any object named A) or with a name, active or not:
		// the scene's first, else a prefab's.
		public static GameObject Lookup(string path)
		{
			var parts = path.Trim('/').Split(new[] { '/' }, 2);
			var found = objects.Where(g => !g.destroyed && g.name == parts[0])
				.Select(g => parts.Length == 1 ? g : g.transform.Find(parts[1])?.gameObject).Where(g => g != null);
			return found.FirstOrDefault(g => g.InScene) ?? found.FirstOrDefault();
		}

		internal static IEnumerable<GameObject> Roots()
		{
			return objects.Where(g => g.transform.parent == null && g.InScene && g.activeInHierarchy);
		}

		internal static Object Copy(Object original, Vector3? position, Quaternion? rotation)
		{
			var source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject Clone(GameObject g, Transform parent)
			{
				var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, activeFlag = g.activeFlag };
				map[g] = n;
				map[g.transform] = n.transform;
				if (parent != null) { n.transform.p = parent; parent.children.Add(n.transform); }
				n.transform.lp = g.transform.lp; n.transform.lr = g.transform.lr; n.transform.ls = g.transform.ls;
				foreach (var c in g.components.Where(c => !(c is Transform) && !c.destroyed))
				{
					var nc = (Component)Activator.CreateInstance(c.GetType());
					nc.gameObject = n;
					n.components.Add(nc);
					components.Add(nc);
					map[c] = nc;
					pairs.Add((c, nc));
				}
				foreach (var child in g.transform.children.ToArray()) Clone(child.gameObject, n.transform);
				return n;
			}
			var copy = Clone(source, null);
			copy.name = source.name + "(Clone)";
			foreach (var (from, to) in pairs)
			{
				bool engine = from.GetType().Assembly == typeof(Object).Assembly;
				for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
				to.AfterCopy();
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!loading && copy.InScene && copy.activeInHierarchy) AwakeTree(copy);
			return original is Component ? map[original] : copy;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) nl.Add(Remap(x, map));
				return nl;
			}
			// Any other value, such as an instance of a serializable class or a dictionary, is
			// shared by reference between original and copy. Unity's Instantiate instead gives the
			// copy new instances of serialized class fields, and it leaves fields it does not
			// serialize, such as dictionaries, at their initial values.
			return v;
		}
	}
}
