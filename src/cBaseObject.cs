/*
 * Shared base for sprite-driven scene objects. On Awake it caches its GameObject and Transform and
 * parents itself under the graphics system's Objects group. It also provides a frame-animation
 * loop plus position, scale, depth and color helpers. The loop waits on the cached sUpdate_ delay
 * and then calls UpdateSprte, which advances iSpriteId_ and raises isFrameEnd_ once it passes
 * iSpriteMax_. A finished non-infinite run ends the loop. StopSpriteProgress cancels only the
 * coroutine stored in cFrame_.
 */
using System.Collections;
using UnityEngine;

public abstract class cBaseObject : MonoBehaviour
{
    [HideInInspector] public GameObject go_ = null;		// 나의 게임 오브젝트(컴포넌트 캐싱);
    [HideInInspector] public Transform trans_ = null;   // 나의 트랜스폼;

    [SerializeField] protected UISprite spriteObj_       = null;
    protected string spriteName_                        = null;
    protected int iSpriteDepth_                         = 0;

    protected bool isFrameEnd_                          = false;
    /// <summary>
    /// Cached delay that every animation tick reuses; while it is null the animation loop exits at
    /// once.
    /// </summary>
    protected WaitForSeconds                            sUpdate_                    = null;
    protected Coroutine cFrame_                         = null;
    /// <summary>
    /// Seconds between frames; assign it through Frame so that sUpdate_ is rebuilt.
    /// </summary>
    protected float fFrame_                             = 0.15f;
    protected int iSpriteId_                            = 1;
    protected int iSpriteMax_                           = 4;

    /// <summary>
    /// When true the loop keeps cycling after the last frame instead of stopping.
    /// </summary>
    protected bool isInfinited_                         = true;

    public float Frame
    {
        get { return fFrame_; }
        set
        {
            // A new WaitForSeconds is built only when the delay changes, so assigning the same
            // value again allocates nothing.
            if (fFrame_ != value)
            {
                sUpdate_ = new WaitForSeconds(value);
            }

            fFrame_ = value;
        }
    }

    public bool FrameEnd
    {
        get { return isFrameEnd_; }
    }

    protected virtual void Awake()
    {
        go_ = gameObject;
        trans_ = transform;

        // The value is unchanged here, so this does not create sUpdate_; the delay is created
        // below only when a sprite is assigned, otherwise the animation loop would exit
        // immediately.
        Frame = fFrame_;

        Local.AddChildNGUI(GraphicSystem.Instance.GetAccess(eAceessGroup.Objects), go_);

        if (spriteObj_ != null)
        {
            sUpdate_ = new WaitForSeconds(fFrame_);
        }
    }

    protected virtual void Start()
    {
        if(spriteObj_ != null)
        {
            // Remembers the sprite's starting depth after every Awake has run.
            iSpriteDepth_ = spriteObj_.depth;
        }
    }

    protected virtual void OnDestroy()
    {
        // Cancels the tracked animation coroutine first, then any other coroutines on this
        // component.
        StopSpriteProgress();
        StopAllCoroutines();
    }

    protected virtual IEnumerator UpdateSprteProgress()
    {
        while(sUpdate_ != null)
        {
            yield return sUpdate_;

            // isFrameEnd_ is tested before advancing, so the end flag set by one tick stops the
            // run on the following tick.
            if (isFrameEnd_ && isInfinited_ == false)
                yield break;

            UpdateSprte();
        }
    }

    public virtual void StopSpriteProgress()
    {
        if (cFrame_ != null)
        {
            StopCoroutine(cFrame_);
            cFrame_ = null;
        }
    }

    protected virtual void UpdateSprte()
    {
        // Example: with spriteName_ "run" and iSpriteId_ 1 this tries "run1" and leaves the id at
        // 2; if the atlas lacks "run1", "run11" is used instead.
        string _spriteName = spriteName_ + iSpriteId_++;
        if (spriteObj_.atlas.GetSprite(_spriteName) != null)
        {
            spriteObj_.spriteName = _spriteName;
        }
        else
        {
            spriteObj_.spriteName = _spriteName + 1;
        }

        // With iSpriteMax_ 4 the flag is raised after "run4" is shown, because the id is then 5;
        // the id returns to 1 for the next cycle.
        isFrameEnd_ = iSpriteId_ > iSpriteMax_;
        if (isFrameEnd_)
        {
            iSpriteId_ = 1;
        }
    }

    protected int FindSpriteCount()
    {
        int _iCount = 0;

        // Counts consecutive "{name}_{n}" sprites from 1 up to the first gap. For example, _1 to
        // _3 present and _4 missing gives 3, and a missing _1 gives 0.
        int _iSearch = 1;
        string _ID = string.Empty;
        while(true)
        {
            _ID = string.Format("{0}_{1}", spriteName_, _iSearch++);
            UISpriteData _sprite = spriteObj_.atlas.GetSprite(_ID);

            if (_sprite != null)
                _iCount += 1;
            else
                break;
        }

        return _iCount;
    }

    public virtual void SetTransformParent(Transform _parent)
    {
        trans_.parent = _parent;
        // Puts the object at the new parent's origin at unit scale.
        trans_.transform.localPosition = Vector3.zero;
        trans_.transform.localScale = Vector3.one;
    }

    public virtual void SetSprite(string _spriteName)
    {
        if (spriteObj_)
        {
            spriteObj_.spriteName = _spriteName;
        }
    }

    public virtual void SetSpriteDepth(int _depth)
    {
        spriteObj_.depth = _depth;
    }

    public virtual void SetScale(Vector3 _vScale)
    {
        trans_.localScale = _vScale;
    }

    public virtual void SetPosition(Vector3 _vPos)
    {
        // Only x and y are copied; z keeps its current value.
        SetPositionX(_vPos.x);
        SetPositionY(_vPos.y);
    }

    public virtual void SetPositionX(float fx)
    {
        Vector3 vPos = trans_.localPosition;
        vPos.x = fx;
        trans_.localPosition = vPos;
    }

    public virtual void SetPositionY(float fy)
    {
        Vector3 vPos = trans_.localPosition;
        vPos.y = fy;
        trans_.localPosition = vPos;
    }

    public void SetColor(float fR = 255.0f, float fG = 255.0f, float fB = 255.0f)
    {
        if (spriteObj_)
        {
            Color result = spriteObj_.color;
            result.r = fR;
            result.g = fG;
            result.b = fB;

            spriteObj_.color = result;
        }
    }

    public void ResetColor()
    {
        if (spriteObj_)
        {
            // Moves a fraction of the way toward white on each call (twice the frame time), so it
            // must be called every frame to fade gradually; at 60 fps that is about 3% per call.
            spriteObj_.color = Color.Lerp(spriteObj_.color, Color.white, Time.deltaTime * 2.0f);
        }
    }

    public void SetAddPositionX(float fx)
    {
        Vector3 vPos = trans_.localPosition;
        vPos.x += fx;
        trans_.localPosition = vPos;
    }

    public void SetAddPositionY(float fy)
    {
        Vector3 vPos = trans_.localPosition;
        vPos.y += fy;
        trans_.localPosition = vPos;
    }

    public int GetSpriteDepth()
    {
        return spriteObj_.depth;
    }

    public virtual void StartScalePingpong(float fAddX = 1.2f, float fAddY = 1.2f)
    {
        float fx = trans_.localScale.x;
        float fy = trans_.localScale.y;

        // Grows to the given multiple of the current scale over 0.3 s with a bounce, then iTween
        // calls EndScalePingPong on this object by name.
        iTween.ScaleTo(go_, iTween.Hash("x", fx * fAddX, "y", fy * fAddY, "time", 0.3f, "oncomplete", "EndScalePingPong", "easetype", iTween.EaseType.easeOutBounce));
    }

    protected virtual void EndScalePingPong()
    {
        // Returns to a scale of exactly 1, not to the scale held before the ping-pong started.
        iTween.ScaleTo(go_, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "oncomplete", "ResetScale", "easetype", iTween.EaseType.linear));
    }
}
