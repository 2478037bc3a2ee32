// Stand-in for NGUI: UIButton (a tap runs its onClick "Component.Method" entries) and UIEventTrigger.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	// Entries "Component.Method": the component is looked up on this object and its ancestors first, else any active one in the scene.
	public List<string> onClick = new List<string>();

	static readonly Dictionary<string, Type> types_ = new Dictionary<string, Type>();

	public void Click()
	{
		if (!isEnabled) return;
		GameObject go = gameObject;
		if (onClick != null)
		{
			foreach (string entry in onClick.ToArray())
			{
				if (this == null) return;
				Run(entry);
			}
		}
		if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	void Run(string entry)
	{
		int dot = entry == null ? -1 : entry.LastIndexOf('.');
		if (dot <= 0) { Debug.LogWarning("UIButton " + name + ": bad onClick entry '" + entry + "'"); return; }
		Type type = FindType(entry.Substring(0, dot));
		string method = entry.Substring(dot + 1);
		Component target = null;
		if (type != null)
		{
			for (Transform t = transform; t != null && target == null; t = t.parent) target = t.GetComponent(type);
			if (target == null) target = UnityEngine.Object.FindObjectOfType(type) as Component;
		}
		if (target == null) { Debug.LogWarning("UIButton " + name + ": no component for '" + entry + "'"); return; }

		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo noArg = null, withGo = null;
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != method) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) noArg = m;
				else if (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject)) withGo = m;
			}
			if (noArg == null && withGo == null) continue;
			try
			{
				if (noArg != null) noArg.Invoke(target, null);
				else withGo.Invoke(target, new object[] { gameObject });
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, an exception in a click handler is logged and the game goes on.
				Debug.LogError(e.InnerException != null ? e.InnerException.ToString() : e.ToString());
			}
			return;
		}
		Debug.LogWarning("UIButton " + name + ": " + target.GetType().Name + " has no method " + method);
	}

	// A component type by class name, the game's own assembly first.
	static Type FindType(string name)
	{
		Type found;
		if (types_.TryGetValue(name, out found)) return found;
		foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type[] all;
			try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
			foreach (Type t in all)
			{
				if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
				if (t.Name != name && t.FullName != name) continue;
				if (found == null || asm.GetName().Name == "Assembly-CSharp") found = t;
			}
		}
		if (found != null) types_[name] = found;
		return found;
	}
}

// Found by the game with GetComponentsInChildren (its editor-only cheat buttons); the same onClick entries as UIButton.
public class UIEventTrigger : UIButton
{
}
