/*
 * A pooled death sprite: it takes the dying unit's sprite and position, is pushed by a small
 * random force, spins and deactivates once it falls below y = -1280.
 */
using UnityEngine;

public class cGetDie : cBasePools
{
    [SerializeField]
    UISprite spr_Back_;
    Rigidbody2D rigiBody_;

    float fRotX_;
    float fRotY_;

    protected override void Awake()
    {
        base.Awake();
        rigiBody_ = go_.GetComponent<Rigidbody2D>();
    }

    public override void SetCharacter(cUnit _unit)
    {
        base.SetCharacter(_unit);
        // The base SetCharacter does not activate the object, so it is activated here.
        go_.SetActive(true);

        SetPosition(_unit.trans_.localPosition);
        spr_Back_.spriteName = _unit.Info.sprite_;

        Explosion();
    }

    /// <summary>
    /// Replaces the base Update without target following, so the rigidbody alone moves it.
    /// </summary>
    protected override void Update()
    {
        Vector3 vEuler = trans_.localEulerAngles;
        // Rotation is per frame, not per second: fRotX_ of 0.2 turns 2 degrees each frame.
        vEuler.z += fRotX_ * 10.0f;
        trans_.localEulerAngles = vEuler;

        if (trans_.localPosition.y <= -1280f)
        {
            MoveEnd();
        }
    }

    void Explosion()
    {
        // Horizontal force is ±0.3 and vertical 0 to 0.6; the horizontal value also sets spin
        // speed and direction.
        fRotX_ = Random.Range(-0.3f, 0.3f);
        fRotY_ = Random.Range(0.0f, 0.6f);

        rigiBody_.AddForce(new Vector2(fRotX_, fRotY_));
    }

    void MoveEnd()
    {
        rigiBody_.AddForce(new Vector2(0, 0));
        go_.SetActive(false);
    }
}
