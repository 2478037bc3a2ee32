// Stand-in for the Unity engine: GameObject, Component, Behaviour, MonoBehaviour (messages, coroutines, Invoke), Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool activeSelfFlag = true;
		internal readonly bool template;
		readonly Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			template = Scene.building > 0;
			trans = new Transform();
			Attach(trans);
			if (!template) Scene.objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform => trans;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		/// <summary>
		/// A plain string comparison, so an undefined tag just gives false here, where Unity
		/// reports that the tag is not defined.
		/// </summary>
		public bool CompareTag(string t) => tag == t;
		public bool activeSelf => activeSelfFlag;
		/// <summary>Active here and in every parent (templates loaded by Resources are never active in the scene).</summary>
		public bool activeInHierarchy => !template && ActiveChain;
		internal bool ActiveChain => activeSelfFlag && (trans.parentT == null || trans.parentT.gameObject.ActiveChain);

		public void SetActive(bool value)
		{
			if (value == activeSelfFlag || destroyed) return;
			Scene.ChangeActivity(this, () => activeSelfFlag = value);
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool fromRoot = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			foreach (var go in Scene.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parentT; i--; }
				if (i < 0 && (!fromRoot || t == null)) return go;
			}
			return null;
		}

		void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (!template) Scene.Register(c);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return trans;
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (!template && Scene.suspendAwake == 0 && activeInHierarchy) Scene.Activate(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

		public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentsInChildren(typeof(T), includeInactive).FirstOrDefault();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var nodes = new List<GameObject>();
			Scene.Collect(this, nodes);
			return nodes.Where(n => includeInactive || n.ActiveChain).SelectMany(n => n.comps).Where(type.IsInstanceOfType).ToArray();
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = trans; t != null; t = t.parentT)
				if (t.gameObject.ActiveChain) { var c = t.gameObject.GetComponent(typeof(T)); if (c != null) return (T)(object)c; }
			return default;
		}

		/// <summary>
		/// Every overload here ignores the options, so a message with no receiving method is
		/// silently dropped, unlike Unity, which logs an error under RequireReceiver, its default.
		/// </summary>
		public void SendMessage(string methodName) => SendMessage(methodName, null);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => SendMessage(methodName, value);
		public void SendMessage(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return;
			foreach (var c in comps.ToArray()) if (!c.destroyed) Messages.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string methodName) => go.SendMessage(methodName, null);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (value == enabledFlag) return;
				enabledFlag = value;
				if (awoken && !destroyed && go.activeInHierarchy) Messages.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => enabledFlag && !destroyed && go.activeInHierarchy;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float resumeAt;
		internal bool done;
		internal int lastFrame;
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal bool Ready => wait switch
		{
			WaitForSeconds _ => Time.time >= resumeAt,
			WWW w => w.isDone,
			Coroutine c => c.done,
			_ => true,
		};

		internal void Advance()
		{
			lastFrame = Time.frameCount;
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e) { done = true; Messages.LogException(e); return; }
			object y = routine.Current;
			if (y is IEnumerator nested) y = owner.StartCoroutine(nested);
			if (y is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
			wait = y;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public bool useGUILayout { get; set; } = true;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (destroyed || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			Coroutine.running.Add(c);
			c.Advance();
			return c;
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in Coroutine.running) if (c.owner == (object)this && c.routine == routine) c.done = true;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines()
		{
			foreach (var c in Coroutine.running) if (c.owner == (object)this) c.done = true;
		}

		internal sealed class PendingInvoke { internal MonoBehaviour owner; internal string method; internal float at; }
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		public void Invoke(string methodName, float time) => invokes.Add(new PendingInvoke { owner = this, method = methodName, at = Time.time + time });
		public void CancelInvoke() => invokes.RemoveAll(i => i.owner == (object)this);
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
		public bool IsInvoking(string methodName) => invokes.Any(i => i.owner == (object)this && i.method == methodName);
		public bool IsInvoking() => invokes.Any(i => i.owner == (object)this);
	}

	/// <summary>Finds and calls Unity message methods (any access, inherited) by name.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out var r)) return r;
			r = Array.Empty<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethod && m.GetParameters().Length <= 1).ToArray();
				if (found.Length > 0) { r = found; break; }
			}
			return cache[(type, name)] = r;
		}

		internal static bool Has(Component c, string name) => Find(c.GetType(), name).Length > 0;

		/// <summary>Calls the most-derived method of that name; with an argument a one-parameter overload is preferred.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			var ms = Find(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = null;
			if (arg != null) m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg));
			m ??= ms.FirstOrDefault(x => x.GetParameters().Length == 0) ?? ms[0];
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				var ret = m.Invoke(c, args);
				if (ret is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return true;
		}

		internal static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 pos, scale = Vector3.one, euler;

		public Vector3 localPosition { get => pos; set => pos = value; }
		public Vector3 localScale { get => scale; set => scale = value; }
		public Vector3 localEulerAngles { get => euler; set => euler = value; }
		public Quaternion localRotation { get => Quaternion.Euler(euler); set => euler = value.eulerAngles; }
		public Vector3 eulerAngles
		{
			// Adds the parent's Euler angles component by component instead of composing rotations
			// as Unity does, so nested rotations about different axes give other angles than in
			// Unity.
			get => parentT == null ? euler : parentT.eulerAngles + euler;
			set => euler = parentT == null ? value : value - parentT.eulerAngles;
		}
		public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
		public Vector3 lossyScale => parentT == null ? scale : Vector3.Scale(parentT.lossyScale, scale);
		/// <summary>World position: parent world position + parent lossy scale x local (rotation is ignored).</summary>
		public Vector3 position
		{
			get => parentT == null ? pos : parentT.position + Vector3.Scale(parentT.lossyScale, pos);
			set
			{
				if (parentT == null) { pos = value; return; }
				Vector3 s = parentT.lossyScale, d = value - parentT.position;
				pos = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public Transform parent { get => parentT; set => SetParent(value); }
		/// <summary>Reparents keeping the local values (Unity would keep the world ones; the game resets locals after).</summary>
		public void SetParent(Transform p) => SetParent(p, false);
		/// <summary>
		/// The argument is ignored even when it is true: the locals always stay as they are, which
		/// Unity does only for false.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == (object)parentT) return;
			Scene.ChangeActivity(gameObject, () => { Detach(); if (p != null) Attach(p); });
		}
		internal void Detach() { parentT?.children.Remove(this); parentT = null; }
		internal void Attach(Transform p) { parentT = p; p.children.Add(this); }
		internal void CopyLocal(Transform t) { pos = t.pos; scale = t.scale; euler = t.euler; }

		public Transform root => parentT == null ? this : parentT.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>Child by name, or a path "a/b" below this transform.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == (object)p) return true; return false; }
		/// <summary>
		/// A root transform is left where it is here, while Unity moves a root object to the end of
		/// the scene's root order.
		/// </summary>
		public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }
		/// <summary>
		/// Adds the offset to the local position as is, ignoring rotation and parent scale, whereas
		/// Unity's Translate moves along the object's own axes in world units.
		/// </summary>
		public void Translate(Vector3 d) => localPosition += d;
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}
}
