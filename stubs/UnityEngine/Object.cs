// Stand-in for the Unity engine: Object (fake null, Destroy, Instantiate with reference remapping), attributes, yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objName = "";
		internal bool destroyed, dying;

		public string name
		{
			get => this is Component c ? c.gameObject.name : objName;
			set { if (this is Component c) c.gameObject.name = value; else objName = value ?? ""; }
		}
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override bool Equals(object o) => ReferenceEquals(this, o) || (o is null && destroyed);
		public override int GetHashCode() => id;

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) UnityHost.pendingDestroys.Add((obj, Time.time + t));
		}
		public static void DestroyObject(Object obj) => Destroy(obj, 0f);
		public static void DestroyObject(Object obj, float t) => Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub: prefab templates are never destroyed,
		/// whatever the flag. Unity destroys an asset when the flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject g) Scene.DestroyGameObject(g);
			else if (obj is Component c) Scene.DestroyComponent(c);
			else obj.destroyed = true;
		}
		/// <summary>
		/// Empty in this stub, as it has no scene loading. Unity keeps the target alive across
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (var go in Scene.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				foreach (var c in go.comps) if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject g) return Scene.CloneTree(g, out _);
			if (original is Component c)
			{
				Scene.CloneTree(c.gameObject, out var map);
				return map[c];
			}
			var copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}

	/// <summary>The scene: live objects in creation order, activation, destruction and cloning rules.</summary>
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider2D> colliders = new List<Collider2D>();
		internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		internal static int building;      // > 0 while a prefab file is read: new objects are templates
		internal static int suspendAwake;  // > 0 while a clone tree is built

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour m) behaviours.Add(m);
			if (c is Collider2D col) colliders.Add(col);
			if (c is Rigidbody2D rb) bodies.Add(rb);
		}

		internal static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(o => o.destroyed);
			colliders.RemoveAll(o => o.destroyed);
			bodies.RemoveAll(o => o.destroyed);
		}

		internal static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (var t in go.transform.children) Collect(t.gameObject, into);
		}

		/// <summary>Runs a change that may switch objects on or off in the hierarchy and sends Awake/OnEnable/OnDisable.</summary>
		internal static void ChangeActivity(GameObject root, Action change)
		{
			var nodes = new List<GameObject>();
			Collect(root, nodes);
			var before = nodes.Select(n => n.activeInHierarchy).ToArray();
			change();
			for (int i = 0; i < nodes.Count; i++)
				if (before[i] && !nodes[i].activeInHierarchy) Deactivated(nodes[i]);
			for (int i = 0; i < nodes.Count; i++)
				if (!before[i] && nodes[i].activeInHierarchy) Activated(nodes[i]);
		}

		internal static void Activated(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
			{
				if (c.destroyed || !go.activeInHierarchy) return;
				Activate(c);
			}
		}

		internal static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Messages.Call(c, "Awake");
			}
			if (c is Behaviour b && b.enabledFlag && !c.destroyed && c.gameObject.activeInHierarchy)
				Messages.Call(c, "OnEnable");
		}

		static void Deactivated(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
			{
				if (c is Behaviour b && b.enabledFlag && c.awoken && !c.destroyed) Messages.Call(c, "OnDisable");
				if (c is MonoBehaviour m) m.StopAllCoroutines();
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.template || go.dying) return;
			var nodes = new List<GameObject>();
			Collect(go, nodes);
			foreach (var n in nodes) n.dying = true;
			foreach (var n in nodes)
			{
				bool active = n.activeInHierarchy;
				foreach (var c in n.comps.ToArray())
				{
					if (c.destroyed) continue;
					if (active && c is Behaviour b && b.enabledFlag && c.awoken) Messages.Call(c, "OnDisable");
					if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
					if (c.awoken) Messages.Call(c, "OnDestroy");
				}
			}
			go.transform.Detach();
			foreach (var n in nodes)
			{
				n.destroyed = true;
				foreach (var c in n.comps) c.destroyed = true;
			}
		}

		internal static void DestroyComponent(Component c)
		{
			// A Transform is skipped silently in this stub. Unity logs an error when asked to
			// destroy a Transform.
			if (c is Transform || c.gameObject.template || c.dying) return;
			c.dying = true;
			if (c is Behaviour b && b.enabledFlag && c.awoken && c.gameObject.activeInHierarchy) Messages.Call(c, "OnDisable");
			if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
			if (c.awoken) Messages.Call(c, "OnDestroy");
			c.gameObject.comps.Remove(c);
			c.destroyed = true;
		}

		// ---- Instantiate ----
		internal static GameObject CloneTree(GameObject src, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>();
			GameObject root;
			suspendAwake++;
			try
			{
				root = CloneNode(src, null, map);
				foreach (var kv in map)
					if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			}
			finally { suspendAwake--; }
			root.name = src.name + "(Clone)";
			if (root.activeInHierarchy)
			{
				var nodes = new List<GameObject>();
				Collect(root, nodes);
				foreach (var n in nodes) if (n.activeInHierarchy && !n.destroyed) Activated(n);
			}
			return root;
		}

		static GameObject CloneNode(GameObject src, GameObject parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { activeSelfFlag = src.activeSelfFlag, tag = src.tag, layer = src.layer };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.CopyLocal(src.transform);
			if (parent != null) go.transform.Attach(parent.transform);
			foreach (var c in src.comps)
			{
				if (c is Transform) continue;
				var nc = go.AddComponent(c.GetType());
				if (nc is Behaviour nb) nb.enabledFlag = ((Behaviour)c).enabledFlag;
				map[c] = nc;
			}
			foreach (var t in src.transform.children) CloneNode(t.gameObject, go, map);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (var f in SerializedFields(src.GetType()))
			{
				var v = CloneValue(f.GetValue(src), f.FieldType, map, depth);
				if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
			}
		}

		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>Instance fields Unity would serialize: public or [SerializeField], declared below the engine base classes.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var r)) return r;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || t.Namespace == "UnityEngine") && IsSerializable(f.FieldType))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
		}

		static object CloneValue(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			// A null field of a serializable class stays null in the copy. Unity's serializer does
			// not keep null for custom classes: the clone gets a fresh instance.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (type.IsArray)
			{
				var a = (Array)v;
				var na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), type.GetElementType(), map, depth), i);
				return na;
			}
			if (v is IList list && type.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(type);
				foreach (var e in list) nl.Add(CloneValue(e, type.GetGenericArguments()[0], map, depth));
				return nl;
			}
			if (type.IsValueType || v is string) return v;
			if (depth > 7) return null;
			var copy = Activator.CreateInstance(v.GetType(), true);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}
}
