using UnityEngine;

public class cCustormAlphaHide : MonoBehaviour {

    /// <summary>
    /// Inspector-assigned list of GameObjects; Start and Update have no body.
    /// </summary>
    [SerializeField]
    GameObject[] goObjects_;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
