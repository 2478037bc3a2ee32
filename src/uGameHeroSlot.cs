/*
 * Slot behaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class uGameHeroSlot : MonoBehaviour {
	private void Start() {}
	private void Update() {}
}
