/*
 * Pick-up box holding either an item or an artifact, never both; setting one clears the other.
 * Setting either shows its icon at 1.2× and plays a spawn particle at the box. PushItemEvent
 * applies the content, plays a gain particle and removes the box through ObjectManager. Item boxes
 * also remove themselves when their lifetime runs out.
 */
using UnityEngine;

public class cItemBox : cBaseObject
{
    private ItemBaseData pItem_ = null;
    private ArtifactData pArtifact_ = null;

    protected override void Start()
    {
        // Does not call the base Start, so iSpriteDepth_ is not recorded; the box is scaled up by
        // 1.6 once.
        trans_.localScale *= 1.6f;
    }

    void Update()
    {
        // Lower boxes draw on top: y 250 gives depth -25, and y -300 gives depth 30.
        int _iDepth = -(int)(trans_.localPosition.y * 0.1f);

        SetSpriteDepth(_iDepth);
    }

    public void SetItemInfo(ItemBaseData _info)
    {
        pItem_ = _info;
        pArtifact_ = null;
        if (_info == null)
            return;

        spriteObj_.spriteName = _info.sprite_;
        spriteObj_.MakePixelPerfect();

        spriteObj_.transform.localScale = Vector3.one * 1.2f;

        GameObject _obj = ObjectManager.Instance.LoadParticleObject(ePARTICLE.SpawnHero2, null);
        Local.SetLocalPosition(_obj, trans_.localPosition);

        // A lifetime of zero or less falls back to 8 seconds.
        if(_info.fLive_ > 0.0f)
        {
            Invoke("DestroyItemBox", _info.fLive_);
        }
        else
        {
            Invoke("DestroyItemBox", 8.0f);
        }
    }

    public void SetArtifactInfo(ArtifactData _info)
    {
        pItem_ = null;
        pArtifact_ = _info;

        // Artifact boxes get no timed removal here.
        if (_info == null)
            return;

        spriteObj_.spriteName = _info.icon_;
        spriteObj_.MakePixelPerfect();

        spriteObj_.transform.localScale = Vector3.one * 1.2f;

        GameObject _obj = ObjectManager.Instance.LoadParticleObject(ePARTICLE.SpawnHero2, null);
        Local.SetLocalPosition(_obj, trans_.localPosition);
    }

    void GainTheItem()
    {
        Debug.Log("GainTheItem");

    }

    void DestroyItemBox()
    {
        ObjectManager.Instance.RemoveCloneObject(this);
    }

    public override void SetPosition(Vector3 _vPos)
    {
        base.SetPosition(_vPos);
    }

    public void PushItemEvent()
    {
        Debug.Log("PushItemEvent");

        if(pItem_ != null)
        {
            FightManager.Inst.UseItemList(pItem_);

            GameObject _obj = ObjectManager.Instance.LoadParticleObject(ePARTICLE.GainItem, null);
            Local.SetLocalPosition(_obj, trans_.localPosition);
        }
        else if(pArtifact_ != null)
        {
            gArtifact.AddArtifact(pArtifact_);

            GameObject _obj = ObjectManager.Instance.LoadParticleObject(ePARTICLE.GainItem, null);
            Local.SetLocalPosition(_obj, trans_.localPosition);

            string _message = DataTable.Instance.GetSystemString(295);

            GraphicSystem.Instance.PushMessege(new Messaging.MSG_AlertView(_message, eALERTTYPE.Normal));
        }

        // The box is removed even when it holds nothing.
        DestroyItemBox();
    }
}
