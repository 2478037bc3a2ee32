/*
 * Behaviour whose only member is an Awake method with an empty body.
 */
using UnityEngine;

public class uLanguage : MonoBehaviour { 
	private void Awake() {
	}
}
