using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; attaching it to a GameObject adds no behaviour.
/// </summary>
public class ABManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}
    
	// Update is called once per frame
	void Update () {
	
	}
}
