/*
 * Base for pooled NGUI display objects. Awake caches the GameObject and transform and moves the
 * object under the ObjectsPool group. Start localizes its labels and hides it, so new pool entries
 * begin inactive. Update follows the bound unit and deactivates when it is gone. SetCharacter
 * binds a unit and Hide unbinds it.
 */
using UnityEngine;

public abstract class cBasePools : MonoBehaviour
{
    #region	### Variables ###
    [HideInInspector]
    protected GameObject go_;
    [HideInInspector]
    protected Transform trans_;

    [SerializeField]
    protected UIPanel panel_;
    [SerializeField]
    protected GameObject window_;

    protected cUnit target_;
    protected bool isAlphaHide_;
    #endregion

    protected virtual void Awake()
    {
        go_ = gameObject;
        trans_ = transform;

        // Falls back to a UIPanel on the same object when none is assigned.
        if( !panel_ )
            panel_ = GetComponent<UIPanel>();

        Local.AddChildNGUI( GraphicSystem.Instance.GetAccess( eAceessGroup.ObjectsPool ), go_ );
    }

    protected virtual void Start()
    {
        LocalizingUI();
        Hide();
    }

    protected virtual void Update()
    {
        // Unity's null check is also false for a destroyed unit, so the object hides itself once
        // its target is destroyed.
        if (target_)
        {
            trans_.localPosition = target_.trans_.localPosition;
        }
        else
            go_.SetActive(false);
    }

    public virtual void SetTransformParent( GameObject _parent )
    {
        Local.AddChildNGUI(_parent, go_);
    }

    public virtual void SetPosition(Vector3 _vPos)
    {
        trans_.localPosition = _vPos;
    }

    /// <summary>
    /// A null target deactivates at once. Otherwise it snaps to the unit but does not activate;
    /// subclasses or Show do that.
    /// </summary>
    public virtual void SetCharacter(cUnit _target)
    {
        target_ = _target;
        if (!target_)
            go_.SetActive(false);
        else
            SetPosition(_target.trans_.localPosition);
    }

    public virtual void Show()
    {
        go_.SetActive(true);
    }

    public virtual void Hide()
    {
        // Clearing the target keeps Update from following the old unit when the object is reused.
        target_ = null;
        go_.SetActive(false);
    }

    public virtual void InitailizePoolOrder(int _iOrder)
    { }

    public virtual void LocalizingUI()
    {
        // Includes inactive children so hidden labels also get the language font.
        UILabel[] lbl = gameObject.GetComponentsInChildren<UILabel>(true);
        for (int iIndex = 0; iIndex < lbl.Length; iIndex++)
            lbl[iIndex].trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
    }
}
