/*
 * Pulses an object's scale forever between its starting x scale and fMax_, changing by one unit
 * every fDelay seconds. With a start of 1, fMax_ 1.2 and fDelay 10, each half-cycle takes 2
 * seconds.
 */
using UnityEngine;

public class cBoundsScale : MonoBehaviour
{
    [SerializeField]
    float fOriginal_ = 1f;
    [SerializeField]
    float fMax_ = 1.2f;
    [SerializeField]
    float fDelay = 10f;
	
    float iconScale_;
    bool isIconScaleAdd_ = true;
    Transform trans_;
	// Use this for initialization
	void Awake () {
        trans_ = transform;
        iconScale_ = fMax_;
        // Overwrites the inspector value with the actual x scale, and Update sets all three axes
        // to one uniform value.
        fOriginal_ = trans_.localScale.x;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (isIconScaleAdd_)
        {
            iconScale_ += Time.deltaTime / fDelay;
            if (fMax_ < iconScale_)
            {
                iconScale_ = fMax_;
                isIconScaleAdd_ = false;
            }
        }
        else
        {
            iconScale_ -= Time.deltaTime / fDelay;
            if (fOriginal_ > iconScale_)
            {
                iconScale_ = fOriginal_;
                isIconScaleAdd_ = true;
            }
        }
        trans_.transform.localScale = Vector3.one * iconScale_;
    }
}
