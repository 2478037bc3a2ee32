/*
 * Pooled marker that pins a unit's icon and rank star to the left or right side of the camera
 * view, at the unit's height. SetCharacter fills in the sprites and shows the marker. Update
 * tracks the target every frame and hides the marker once the target is gone.
 */
using UnityEngine;

public class cUnitLocation : cBasePools
{
    [SerializeField] UISprite spr_Icon_ = null;     // 아이콘;
    [SerializeField] UISprite spr_Rank_ = null;     // 등급;

    /// <summary>
    /// MAX is the unset value; UpdatePosition then leaves x unchanged and follows only y.
    /// </summary>
    eDIRECTION direction_ = eDIRECTION.MAX;

    protected override void Update()
    {
        if(target_)
        {
            UpdatePosition();
        }
        else
        {
            Hide();
        }
    }

    public override void SetCharacter(cUnit _unit)
    {
        base.SetCharacter(_unit);

        if(target_)
        {
            Show();

            spr_Icon_.spriteName = string.Format("bg_{0}", target_.Info.sprite_);

            if(spr_Rank_)
            {
                spr_Rank_.spriteName = string.Format("Icon_Star2_{0}", target_.Info.iRank_);
                spr_Rank_.MakePixelPerfect();
            }

            UpdatePosition();
        }
    }

    public void SetDirection(eDIRECTION _dir)
    {
        direction_ = _dir;
    }

    void UpdatePosition()
    {
        Camera _cam = CameraManager.Instance.oCam;
        Vector3 _vCamPos = _cam.transform.localPosition;
        Vector3 _vTarget = target_.trans_.localPosition;
        Vector3 _vTransform = trans_.transform.localPosition;

        switch (direction_)
        {
            case eDIRECTION.LEFT:
                // Placed 340 units from the camera's x: a camera at x 100 puts a LEFT marker at
                // -240 and a RIGHT marker at 440.
                _vTransform.x = _vCamPos.x - (360.0f - 20.0f);

                break;
            case eDIRECTION.RIGHT:
                _vTransform.x = _vCamPos.x + (360.0f - 20.0f);

                break;
        }

        _vTransform.y = _vTarget.y;

        trans_.transform.localPosition = _vTransform;
    }

    public override void InitailizePoolOrder(int _iOrder)
    {
        if (spr_Icon_)
        {
            // Offsets both sprites by the pool order, so the icon and star keep their relative
            // depth.
            spr_Icon_.depth += _iOrder;
        }

        if(spr_Rank_)
        {
            spr_Rank_.depth += _iOrder;
        }
    }
}
