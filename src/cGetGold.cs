/*
 * Pooled gold or miracle reward icon that pops out of a unit with a small random physics push. It
 * starts fading one second after appearing and deactivates itself once it falls below y -1280.
 */
using UnityEngine;

public class cGetGold : cBasePools
{
    [SerializeField] private UISprite spr_Back_      = null;

    private bool isAlpha_;
    private Rigidbody2D rigiBody_;

    protected override void Awake()
    {
        base.Awake();

        rigiBody_ = go_.GetComponent<Rigidbody2D>();
    }

    public override void SetCharacter(cUnit _unit)
    {
        base.SetCharacter(_unit);

        SetPosition(_unit.trans_.localPosition);
    }

    private void Explosion(eGetRewardScore _type)
    {
        float fx = Random.Range(-0.3f, 0.3f);
        float fy = Random.Range(0.1f, 0.25f);

        switch (_type)
        {
            case eGetRewardScore.Miracle:

                fy *= 2.0f;

                break;
        }

        // Sideways push is within ±0.3; upward push is 0.1 to 0.25, doubled to 0.2 to 0.5 for
        // Miracle.
        rigiBody_.AddForce(new Vector2(fx, fy));
    }

    public void SetRewardScore(eGetRewardScore _type, int _iScore = 1)
    {
        go_.SetActive(true);
        isAlpha_ = false;

        spr_Back_.alpha = 1.0f;
        switch (_type)
        {
            case eGetRewardScore.Gold:

                spr_Back_.spriteName = "Img_Gold";
                spr_Back_.MakePixelPerfect();
                spr_Back_.transform.localScale *= 1.20f;

                break;
            case eGetRewardScore.Miracle:

                spr_Back_.spriteName = "Img_Miracle";
                spr_Back_.MakePixelPerfect();
                spr_Back_.transform.localScale *= 1.25f;

                break;

        }
        

        // Cancelling first makes a reused object restart its one-second wait instead of fading
        // early because of an earlier call.
        CancelInvoke("AlphaStart");
        Invoke("AlphaStart", 1.0f);

        Explosion(_type);
    }

    protected override void Update()
    {
        if (isAlpha_)
        {
            // Alpha drops by one per second, so a full fade takes about a second.
            spr_Back_.alpha -= Time.deltaTime;
            if(spr_Back_.alpha <= 0.0f)
            {
                isAlpha_ = false;
            }
        }

        // The object is deactivated only here, once it is below y -1280 in local space; the fade
        // alone never hides it.
        if(trans_.localPosition.y <= -1280.0f)
        {
            MoveEnd();
        }
    }

    void AlphaStart()
    {
        isAlpha_ = true;
    }

    void MoveEnd()
    {
        go_.SetActive(false);
    }
}
