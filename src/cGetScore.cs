/*
 * Floating score label that shows the value, e.g. "100 x3" for a score of 100 and a count of 3. It
 * bounces if a cBounds is attached, rises 40 units per second and hides after 1.8 seconds.
 */
using UnityEngine;

public class cGetScore : cBasePools
{
    [SerializeField] private UILabel lbl_Score_     = null;         // 점수 텍스트;

    cBounds bounds_;

    public void SetScore(int _iScore, int _iCount = 1)
    {
        Show();

        if(_iCount > 1)
        {
            lbl_Score_.text = string.Format("{0} x{1}", _iScore, _iCount);
        }
        else
        {
            lbl_Score_.text = _iScore.ToString();
        }

        if (bounds_)
        {
            bounds_.StartBounds();
        }

        Invoke("Hide", 1.8f);
    }


    protected override void Start()
    {
        base.Start();

        // Fetched in Start, so a SetScore call made before Start skips the bounce.
        bounds_ = GetComponent <cBounds>();
    }

    protected override void Update()
    {
        Vector3 _vPos = trans_.localPosition;
        _vPos.y += Time.deltaTime * 40.0f;

        trans_.localPosition = _vPos;
    }
}
