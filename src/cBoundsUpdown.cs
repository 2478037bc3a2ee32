/*
 * Bobs an object along one local axis between its starting position and that position plus fMax_,
 * moving fSpeed units per second. With isInfinite_ off it makes one trip and stops once it is back
 * at the start.
 */
using UnityEngine;

public class cBoundsUpdown : MonoBehaviour
{
    [SerializeField]
    float fOriginal_;
    [SerializeField]
    eANGLE angle_;
    [SerializeField]
    float fMax_ = 20f;
    [SerializeField]
    float fSpeed = 20f;
    [SerializeField]
    bool isInfinite_ = true;
    
    float iconScale_;
    bool isIconScaleAdd_ = true;
    bool isBoundsEnd_ = false;
    Transform trans_;
	// Use this for initialization
	void Awake () {
        trans_ = transform;
        switch (angle_)
        {
            case eANGLE.X:
                // The inspector value of fOriginal_ is replaced by the current position on the
                // chosen axis.
                fOriginal_ = trans_.localPosition.x;
                break;
            case eANGLE.Y:
                fOriginal_ = trans_.localPosition.y;
                break;
            case eANGLE.Z:
                fOriginal_ = trans_.localPosition.z;
                break;
        }

        // fMax_ becomes an absolute target: a y of 5 with fMax_ 20 gives 25.
        fMax_ += fOriginal_;
        // Starting at the top makes the first frame jump to the offset, and the object then moves
        // back down.
        iconScale_ = fMax_;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (isBoundsEnd_)
        {
            return;
        }
        if (isIconScaleAdd_)
        {
            iconScale_ += Time.deltaTime * fSpeed;
            if (fMax_ < iconScale_)
            {
                iconScale_ = fMax_;
                isIconScaleAdd_ = false;
            }
        }
        else
        {
            // With the defaults, 20 units at 20 per second, each direction takes one second.
            iconScale_ -= Time.deltaTime * fSpeed;
            if (fOriginal_ > iconScale_)
            {
                iconScale_ = fOriginal_;
                isIconScaleAdd_ = true;
                if (isInfinite_ == false)
                {
                    isBoundsEnd_ = true;
                }

            }
        }
       Vector3 vPos = trans_.transform.localPosition;
        switch (angle_)
        {
            case eANGLE.X:
                vPos.x = iconScale_;
                break;
            case eANGLE.Y:
                vPos.y = iconScale_;
                break;
            case eANGLE.Z:
                vPos.z = iconScale_;
                break;
        }
        trans_.transform.localPosition = vPos;
    }
}
