/*
 * Shows the splash screen with the app version, then after a delay pushes the next-scene message.
 */
using UnityEngine;

public class uSplash : uBase
{
    [SerializeField]
    UITexture tex_Logo_;

    [SerializeField]
    float fNextTime_ = 0.0f;

    UILabel lbl_Version_;

    protected override void Awake()
    {
        base.Awake();

        UILabel[] arrLabel = go_.GetComponentsInChildren<UILabel>(true);
        for (int iCount = 0; iCount < arrLabel.Length; ++iCount)
        {
            // The version label is found by this exact name; if there is none, Start skips the
            // version text.
            if (arrLabel[iCount].name == "VerionText")
                lbl_Version_ = arrLabel[iCount];
        }
    }

    // Use this for initialization
    protected override void Start()
    {
        if (lbl_Version_ != null)
        {
            lbl_Version_.text = string.Format("Ver. {0}", Application.version);
        }

        // Outside the editor the delay set in the inspector is doubled; for example, 1.5 becomes 3
        // seconds.
        if (Application.isEditor == false)
            fNextTime_ *= 2f;

        Invoke("NextStep", fNextTime_);
    }

    public void NextStep()
    {
        StopAllCoroutines();

        GraphicSystem.Instance.PushMessege(new Messaging.Msg_NextScene());
    }
}
