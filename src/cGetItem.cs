/*
 * Pooled item drop icon. SetItem shows the item's sprite at 1.8× scale, gives it a random push and
 * deactivates the object two seconds later.
 */
using UnityEngine;

public class cGetItem : cBasePools
{
    UISprite spr_Icon_              = null;
    Rigidbody2D rigiBody_           = null;

    ItemBaseData pItem_             = null;

    protected override void Awake()
    {
        base.Awake();

        rigiBody_ = go_.GetComponent<Rigidbody2D>();

        // Searches inactive children too; if no child is named "sprIcon" the icon stays null.
        UISprite[] _item = go_.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < _item.Length; ++i)
        {
            if (_item[i].name == "sprIcon")
            {
                spr_Icon_ = _item[i];
                break;
            }
        }
    }

    public override void SetCharacter(cUnit _target)
    {
        base.SetCharacter(_target);

        go_.SetActive(true);
    }

    void Explosion()
    {
        float fx = Random.Range(-0.4f, 0.4f);
        float fy = Random.Range(0.0f, 0.6f);

        rigiBody_.AddForce(new Vector2(fx, fy));
    }

    public void SetItem(ItemBaseData _info)
    {
        pItem_ = _info;

        // A null item only clears the stored item; nothing is shown or scheduled.
        if (_info == null)
            return;

        // Drops an earlier two-second timer so that a reused object gets its full time.
        CancelInvoke("MoveEnd");

        spr_Icon_.spriteName = _info.sprite_;
        spr_Icon_.MakePixelPerfect();

        spr_Icon_.transform.localScale = Vector3.one * 1.8f;

        Explosion();

        Invoke("MoveEnd", 2);
    }

    void MoveEnd()
    {
        rigiBody_.AddForce(new Vector2(0, 0));
        go_.SetActive(false);
    }

    public void PickingObject()
    {
        Debug.Log(go_.name);

        if (pItem_ != null)
        {
            
        }
    }
}
