/*
 * Singleton component holding a Feeding flag, which Awake resets to false; Init hands off to
 * CallFBInit and reports success.
 */
using UnityEngine;

/*
 *  Facebook
 */
public class FacebookCustom : nMonoSingleton<FacebookCustom>
{
    public bool Feeding { get; set; }

    void Awake()
    {
        Feeding = false;
    }

    public override bool Init()
    { 
        CallFBInit();
        // Returns true whatever CallFBInit does, so callers never see Init fail.
        return true;
    }

    private void CallFBInit()
    {
    }

    private void OnInitComplete()
    {

    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    private void CallFBLogin()
    {
    }

    private void CallFBLogout()
    {
    }

    public void CallFBFeed()
    {
    }

    public void FaceBookFeed()
    {
    }
}
