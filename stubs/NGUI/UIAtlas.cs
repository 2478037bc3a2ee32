// Stand-in for NGUI: UIAtlas (the legacy MonoBehaviour atlas; its prefab file lists sprite names) and UISpriteData.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	Dictionary<string, UISpriteData> sprites_;

	// The sprite of that name, or null when the atlas file does not list it.
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || spriteNames == null) return null;
		if (sprites_ == null) sprites_ = new Dictionary<string, UISpriteData>();
		UISpriteData data;
		if (!sprites_.TryGetValue(name, out data))
		{
			if (!spriteNames.Contains(name)) return null;
			data = new UISpriteData { name = name };
			sprites_[name] = data;
		}
		return data;
	}
}
