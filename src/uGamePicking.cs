/*
 * Popup that closes on a held left mouse button or touch, but only once one second has passed
 * since Show, so a press still held as it opens does not close it at once. Hide cancels a pending
 * delay and clears the flag, so each opening waits again.
 */
using UnityEngine;

public class uGamePicking : uBase
{

    [SerializeField]
    private UISprite spr_Icon_;
    [SerializeField]
    private UISprite spr_Weapon_;
    [SerializeField]
    private UISprite spr_Armour_;

    private bool isShow_ = false;

    #region Functions

    public void SetPickingHero(UnitData _info)
    {

    }

    public override void Show()
    {       
        base.Show();
        Invoke("ShowOn", 1.0f);
    }

    public override void Hide()
    {
        base.Hide();

        CancelInvoke("ShowOn");
        isShow_ = false;
    }

    void ShowOn()
    {
        isShow_ = true;
    }

    void Update()
    {
        if(isShow_)
        {
            if(Input.GetMouseButton(0))
            {
                Hide();
            }
        }
    }

    #endregion


}
