/*
 * Gives an object a quick pop. StartBounds grows its x and y scale to vDestScale_ with a bounce
 * ease, then iTween's oncomplete calls EndBounds, which eases back linearly to the scale captured
 * in Awake.
 */
using UnityEngine;

public class cBounds : MonoBehaviour
{
    Vector3 vDefaultScale_;
    [SerializeField]
    Vector3 vDestScale_ = Vector3.one * 1.2f;
    [SerializeField]
    float fTime_ = 0.08f;
	// Use this for initialization
	void Awake () {
        vDefaultScale_ = transform.localScale;
	}
    public void StartBounds()
    {
        iTween.ScaleTo(gameObject, iTween.Hash
            (
            "x", vDestScale_.x,
            "y", vDestScale_.y,
            "time", fTime_,
            "oncomplete", "EndBounds",
            "easetype", iTween.EaseType.easeOutBounce));
    }
    public void EndBounds()
    {
        iTween.ScaleTo(gameObject, iTween.Hash
            (
            "x", vDefaultScale_.x,
            "y", vDefaultScale_.y,
            "time", fTime_,
            "easetype", iTween.EaseType.linear));
    }
}
