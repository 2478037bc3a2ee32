// Stand-in for NGUI: NGUITools (only what the game calls).
using UnityEngine;

public static class NGUITools
{
	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}
}
