/*
 * Base for child UI panels: caches its GameObject in Awake and shows or hides it by setting it
 * active.
 */
using UnityEngine;

public abstract class uBaseChild : MonoBehaviour {
	private GameObject go_;

	/// <summary>
	/// Subclasses that override Awake must call this, or Show and Hide have no object to use.
	/// </summary>
	protected virtual void Awake() {
		go_ = gameObject;
	}

	public virtual void Show() {
		go_.SetActive(true);
	}

	public virtual void Hide() {
		go_.SetActive(false);
	}
}
