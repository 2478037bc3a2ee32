// Stand-in for NGUI: UIScrollView (the view moves its own transform) and UICenterOnChild.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	internal Vector3 startPosition_;
	bool started_;

	void Awake()
	{
		Remember();
	}

	internal void Remember()
	{
		if (started_) return;
		started_ = true;
		startPosition_ = transform.localPosition;
	}

	// Back to where the view started.
	public void ResetPosition()
	{
		Remember();
		transform.localPosition = startPosition_;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject;

	// Moves the enclosing scroll view so that the active child nearest its centre sits at the centre.
	public void Recenter()
	{
		UIScrollView view = null;
		for (Transform t = transform.parent; t != null && view == null; t = t.parent) view = t.GetComponent<UIScrollView>();
		if (view == null) return;
		view.Remember();
		Transform panel = view.transform;

		Transform best = null;
		Vector3 bestPos = Vector3.zero;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			Vector3 p = child.localPosition;
			for (Transform t = transform; t != null && t != panel; t = t.parent) p = p + t.localPosition;
			float d = Vector3.Distance(panel.localPosition - view.startPosition_ + p, Vector3.zero);
			if (d < bestDist) { bestDist = d; best = child; bestPos = p; }
		}
		if (best == null) return;
		centeredObject = best.gameObject;
		Vector3 target = view.startPosition_ - bestPos;
		target.z = panel.localPosition.z;
		panel.localPosition = target;
	}
}
