/*
 * Pops floating labels over one unit from a fixed pool. SkillRender reuses the labels in turn, and
 * Update drifts each visible label downward while fading it out, hiding it once its alpha reaches
 * 0. Awake hides the whole pool at start.
 */
using UnityEngine;

public class cUnitSkillView : MonoBehaviour
{
    #region Property
    [SerializeField]
    UILabel[] lbl_text_         = null;
    #endregion

    #region Property
    cUnit curruntUnit_          = null;
    int iLblIndex_              = 0;
    #endregion

    #region Basic
    void Awake()
    {
        int iMax = lbl_text_.Length;
        for(int i = 0; i < iMax; ++i)
            lbl_text_[i].gameObject.SetActive(false);
    }
    #endregion

    #region ETC
    public void SetInfo(cUnit _info)
    {
        curruntUnit_            = _info;
    }
    /// <summary>
    /// The index wraps before use, so with 3 labels the fourth call reuses the first. Nothing is
    /// shown until SetInfo has given a unit, and each label is drawn one depth above that unit's
    /// sprite.
    /// </summary>
    public void SkillRender(string _text, Color _color)
    {
        if(iLblIndex_ >= lbl_text_.Length)
        {
            iLblIndex_ = 0;
        }

        if(!curruntUnit_)     return;

        UILabel pDmgLbl         = lbl_text_[iLblIndex_++];
        pDmgLbl.gameObject.SetActive(true);
        pDmgLbl.GetComponent<cBounds>().StartBounds();
        pDmgLbl.alpha           = 1.0f;
        pDmgLbl.transform.localPosition    = Vector3.zero;
        pDmgLbl.color = _color;
        pDmgLbl.depth = curruntUnit_.GetSpriteDepth() + 1;
    }
    #endregion

    #region Update
    void Update()
    {
        int iMax = lbl_text_.Length;
        for(int i = 0; i < iMax; ++i)
        {
            UILabel pTempLbl = lbl_text_[i];
            if(pTempLbl.alpha <= 0.0f)  continue;
            pTempLbl.depth      = curruntUnit_.GetSpriteDepth() + 1;
            Vector3 curPos      = pTempLbl.transform.localPosition;
            // Labels move down 15 units per second and lose alpha at 1/1.5 per second, so a fresh
            // label fades out in 1.5 s.
            curPos.y            -= Time.deltaTime * 15.0f;
            pTempLbl.transform.localPosition    = curPos;
            pTempLbl.alpha      -= Time.deltaTime / 1.5f;
            if(pTempLbl.alpha <= 0.0f)
            {
                pTempLbl.gameObject.SetActive(false);
            }
        }
    }
    #endregion
}
