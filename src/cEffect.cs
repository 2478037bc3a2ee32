/*
 * Sprite-sheet effect on the Effects layer that plays frames named "{id}_0", "{id}_1" and onward.
 * Initialize and SetData read the effect table and apply its offset, rotation and scale to the
 * goPosition_ child, along with the frame time and frame count, and show frame 0. Start then runs
 * the inherited animation loop if there is more than one frame. Update keeps the effect on the
 * followed object every frame. At the last frame the effect either loops or calls DestroyEffect,
 * which fires the end callback at most once and destroys the object.
 */
using UnityEngine;

public class cEffect : cBaseObject
{
    CallbackUnit cb_        = null;

    [SerializeField] GameObject goPosition_ = null;

    protected int iCycle_                   = 0;

    /// <summary>
    /// Object the effect follows; while it is set, an infinite effect keeps looping instead of
    /// being destroyed.
    /// </summary>
    protected cBaseObject baseLooker_       = null;
    protected string effectID_              = string.Empty;

    public EffectData EffectInfo { get; set; }

    protected override void Awake()
    {
        go_ = gameObject;
        trans_ = transform;

        Frame = 0.065f;
        Local.AddChildNGUI(GraphicSystem.Instance.GetAccess(eAceessGroup.Effects), go_);
    }

    protected override void Start()
    {
        // When Initialize is called right after instantiation, Start runs after it, so iSpriteMax_
        // already holds the table's frame count; with one frame or fewer no animation runs.
        if (iSpriteMax_ > 1)
        {
            StartCoroutine(UpdateSprteProgress());
        }
    }

    protected virtual void Update()
    {
        UpdatePosition();
    }

    public virtual void SetCharacter(cBaseObject _obj)
    {
        baseLooker_ = _obj;

        UpdatePosition();
    }

    public void UpdatePosition()
    {
        if (baseLooker_)
        {
            trans_.localPosition = baseLooker_.trans_.localPosition;
        }
    }

    public void SetEndEvent(CallbackUnit _cb)
    {
        cb_ = _cb;
    }

    public virtual void Initialize(string _id)
    {
        // Initialize makes the effect one-shot; calling SetInfinite afterwards switches it to
        // looping.
        isInfinited_ = false;
        effectID_ = _id;

        SetData(_id);
    }

    public void SetInfinite(float _dieTime)
    {
        isInfinited_ = true;

        // A non-positive time schedules nothing; the effect then ends only through UpdateSprte or
        // an explicit DestroyEffect.
        if (_dieTime > 0.0f)
        {
            Invoke("DestroyEffect", _dieTime);
        }
    }

    public void SetCycle(int _iCycle)
    {
        iCycle_ = _iCycle;
    }

    void SetData(string _id)
    {
        // Starts at 0 because frame 0 is shown here and UpdateSprte increments before formatting.
        iSpriteId_ = 0;
        spriteName_ = _id.ToString();

        Vector3 _vPos = Vector3.zero;
        Vector3 _vRot = Vector3.zero;
        Vector3 _vScale = Vector3.one;

        EffectInfo = DataTable.Instance.GetEffectTable(_id);

        if(EffectInfo != null)
        {
            _vPos = EffectInfo.vPos_;
            _vRot = EffectInfo.vRot_;
            _vScale = EffectInfo.vScale_;

            Frame = EffectInfo.fTime_;

            // A count of zero or less is treated as unset: the atlas is scanned for consecutive
            // {id}_1, {id}_2 and so on, and the result is stored back into EffectInfo.
            if (EffectInfo.iCount_ <= 0)
            {
                EffectInfo.iCount_ = FindSpriteCount();
            }
            iSpriteMax_ = EffectInfo.iCount_;
        }

        // Without a table entry the child is reset to zero offset, no rotation and unit scale.
        goPosition_.transform.localPosition = _vPos;
        goPosition_.transform.localEulerAngles = _vRot;
        goPosition_.transform.localScale = _vScale;

        spriteObj_.spriteName = string.Format("{0}_0", spriteName_);

        spriteObj_.MakePixelPerfect();
    }

    public void SetDirection(eDIRECTION _dir)
    {
        Vector3 _vPos = (EffectInfo != null ? EffectInfo.vPos_ : Vector3.zero);
        Vector3 _vRot = (EffectInfo != null ? EffectInfo.vRot_ : Vector3.zero);
        Vector3 _vScale = (EffectInfo != null ? EffectInfo.vScale_ : Vector3.one);

        // LEFT and UP mirror the table placement horizontally; every other direction uses it
        // unchanged.
        switch (_dir)
        {
            case eDIRECTION.LEFT:
            case eDIRECTION.UP:
                _vPos.x = -_vPos.x;
                _vRot.z = -_vRot.z;
                _vScale.x = -_vScale.x;
                break;
        }

        goPosition_.transform.localPosition = _vPos;
        goPosition_.transform.localEulerAngles = _vRot;
        goPosition_.transform.localScale = _vScale;
    }

    protected override void UpdateSprte()
    {
        // With iSpriteMax_ 3 the ticks show _1, _2 and _3. After _3 the id equals the max, so the
        // run ends and the id returns to 0, and a looping effect then replays from _1.
        if(iSpriteMax_ > iSpriteId_)
        {
            spriteObj_.spriteName = string.Format("{0}_{1}", effectID_, ++iSpriteId_);
            spriteObj_.MakePixelPerfect();
        }

        isFrameEnd_ = iSpriteId_ >= iSpriteMax_;
        if (isFrameEnd_)
        {
            iSpriteId_ = 0;

            if(isInfinited_)
            {
                // 이펙트의 클론이 NPC가 아니면 제거한다;
                if (!baseLooker_)
                {
                    DestroyEffect();
                }
            }
            else
            {
                DestroyEffect();
            }
        }
    }

    public void DestroyEffect()
    {
        // The callback is skipped once the game has ended but is cleared either way, so it never
        // fires twice.
        if (!GameSystem.isGameEnd_)
        {
            if(cb_ != null)
                cb_(null);
        }
        cb_ = null;

        // Cancels any timer set by SetInfinite so that it cannot call this again.
        CancelInvoke("DestroyEffect");
        Destroy(go_, 0.1f);
    }
}
