/*
 * Holds the hero's fever state: a gauge that FightManager fills and drains, and a timed fever
 * whose power and length FeverStart derives from the fever-time artifact.
 */
using UnityEngine;

public class FeverHero
{
    public float FeverCount { get; set; }
    public cMover Mover { get; set; }
    public cParticle FeverEffect { get; set; }

    public bool isFever;
    public float FeverTime;
    public float FeverPower = 1.0f;

    public FeverHero()
    {
        Reset();
    }

    public void Reset()
    {
        isFever = false;
        FeverPower = 1.0f;
        
        float artifact = gArtifact.GetPower(eARTIFACT.FeverTime);
        FeverTime = 0.0f;
        FeverCount = 0.0f;

        Mover = null;
        if (FeverEffect != null) {
            FeverEffect.Terminate();
        }
    }

    public void FeverStart()
    {
        isFever = true;
        float artifact = gArtifact.GetPower(eARTIFACT.FeverTime);
        // With artifact power 0 this gives power 3 for 12 seconds, and with power 1 it gives 4 for
        // 15 seconds.
        FeverPower = 3.0f + artifact;
        FeverTime = 12.0f + 3.0f * artifact;
    }
}
