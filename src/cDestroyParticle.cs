/*
 * Removes a particle object fDestroyTime seconds after Start by invoking OnDestroy, which destroys
 * it 0.1 seconds later; a zero time schedules nothing.
 */
using UnityEngine;

public class cDestroyParticle : MonoBehaviour {

    [SerializeField]
    float fDestroyTime;
	// Use this for initialization
	void Start () {
        if (fDestroyTime > 0f)
        {
            Invoke("OnDestroy", fDestroyTime);
        }
	}
	
	void OnDestroy()
    {
        Destroy(gameObject, 0.1f);
    }
}
