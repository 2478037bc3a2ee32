/*
 * Looping effect with a 0.1 s frame delay that destroys itself as soon as the object it follows is
 * gone.
 */
using UnityEngine;

public class cEffectAura : cEffect
{
    protected override void Awake()
    {
        base.Awake();

        isInfinited_ = true;
        Frame = 0.1f;
    }

    protected override void Update()
    {
        base.Update();

        if (!baseLooker_)
        {
            DestroyEffect();
        }
    }
}
