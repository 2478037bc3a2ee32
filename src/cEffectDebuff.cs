/*
 * Still sprite named directly by its id, with no table lookup; an iSpriteMax_ of zero keeps Start
 * from animating it.
 */
using UnityEngine;

public class cEffectDebuff : cEffect
{
    protected override void Awake()
    {
        base.Awake();

        isInfinited_ = false;
        iSpriteMax_ = 0;
        fFrame_ = 0.0f;
    }

    public override void Initialize(string _id)
    {
        effectID_ = _id;
        spriteName_ = _id;

        spriteObj_.spriteName = _id;
    }
}
