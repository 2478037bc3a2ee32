// Stand-in for NGUI: UIGrid (lays its active children out in cells, top-left pivot).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	bool reposition_;

	public bool repositionNow { set { if (value) reposition_ = true; } }

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (reposition_) Reposition();
	}

	// The children in order (only the active ones when hideInactive).
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
		}
		return list;
	}

	// Child i goes to cell (i % maxPerLine) along the arrangement, line (i / maxPerLine) across it; x grows right, y grows down.
	public void Reposition()
	{
		reposition_ = false;
		List<Transform> list = GetChildList();
		for (int i = 0; i < list.Count; ++i)
		{
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			Vector3 pos = list[i].localPosition;
			if (arrangement == Arrangement.Horizontal) { pos.x = cellWidth * cell; pos.y = 0f - cellHeight * line; }
			else { pos.x = cellWidth * line; pos.y = 0f - cellHeight * cell; }
			list[i].localPosition = pos;
		}
	}
}
