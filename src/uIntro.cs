/*
 * Runs a scrolling intro: every frame Update raises the grid, faster while the mouse button is
 * held, and once the grid has risen past the height of its cells the panel fades out, the intro is
 * recorded as viewed and the screen hides. Show restores the start position, speed, alpha and end
 * flag and sets the pause flag; Hide lifts the pause if it is still set.
 */
using UnityEngine;

public class uIntro : uBase
{
    [SerializeField]
    UIGrid grid_;

    bool isIntroEnd_ = false;       //영상이 끝나면 호출하려고 했으나, 유니티에서 둘다 끝나는것을 감지하지 못해서 그냥 Update문으로 처리한다
    bool isPress_ = false;
    float fScrollSpeed_ = 1f;
    int iChildCount_;
    UIPanel uiPanel_;

    Vector3 fDefaultPos_ = Vector3.zero;

    protected override void Awake()
    {
        base.Awake();

        uiPanel_ = GetComponent<UIPanel>();
        // Saved once so that every Show restarts the scroll from the same place.
        fDefaultPos_ = grid_.transform.localPosition;
        iChildCount_ = grid_.transform.childCount;
    }

    protected override void Start()
    {
    }

    void Update()
    {
        if(Input.GetMouseButton(0) == true)     //누르고 있으면 스크롤 속도를 빠르게 하여 다음 화면으로 재빠르게 넘어간다
        {
            // Speed 6 moves the grid 3 units per second instead of 0.5; releasing the button sets
            // it back to 1.
            if (isPress_ == false)
            { fScrollSpeed_ = 6f; }

            isPress_ = true;
        }

        if (Input.GetMouseButtonUp(0) == true)
        {
            if (isPress_ == true)
            { fScrollSpeed_ = 1f; }

            isPress_ = false;
        }

        if (isIntroEnd_ == true)
        {
            // Alpha drops by deltaTime / 1.5, so the fade from 1 to 0 takes about 1.5 seconds
            // while the scrolling goes on.
            uiPanel_.alpha -= Time.deltaTime / 1.5f;

            if (uiPanel_.alpha <= 0f)
            {
                IntroEnd();
                return;
            }
        }

        var localPosition = grid_.transform.localPosition;

        // For example, 5 cells of height 100 end the intro once y reaches 498.
        if(localPosition.y >= grid_.cellHeight * iChildCount_ - 2f)
        {
            isIntroEnd_ = true;
        }

        localPosition.y += (Time.deltaTime / 2f) * fScrollSpeed_;
        grid_.transform.localPosition = localPosition;
    }

    //Virtual Funtion
    public override void Show()
    {
        base.Show();

        GameSystem.isGamePause_ = true;
        uiPanel_.alpha = 1f;
        fScrollSpeed_ = 1f;
        isIntroEnd_ = false;

        grid_.transform.localPosition = fDefaultPos_;
    }

    public override void Hide()
    {
        base.Hide();

        if (GameSystem.isGamePause_)
            GameSystem.Instance.GamePause(false);
    }

    //Private Function
    void IntroEnd()
    {
        SaveInfo.IntroViewSuccess();
        Hide();
    }
}
