/*
 * Shows a credits panel. Awake writes a fixed credit string into each role's label and records the
 * list's starting height. Show puts the list back at that height, and Update scrolls it upward
 * every frame, wrapping to the start once it has moved its full height.
 */
using UnityEngine;


public class uCreator : uBase
{
    [SerializeField]
    private UIGrid grid_List_ = null;
    [SerializeField]
    private UILabel[] lbl_Text_ = new UILabel[(int)eCreator.MAX];

    private float fDefaultY_ = 0.0f;

    private enum eCreator
    {
        Director = 0,
        Design,
        Program,
        Graphic,
        Sound,
        Fx,
        Locale,
        MAX,
    }

	protected override void Awake ()
	{
        base.Awake();

        SetCreator(eCreator.Director, "Northwind Studio");
        SetCreator(eCreator.Design, "Northwind Studio");
        SetCreator(eCreator.Program, "Northwind Studio");
        SetCreator(eCreator.Graphic, "Northwind Studio + AssetStore");
        SetCreator(eCreator.Sound, "Northwind Studio + AssetStore");
        SetCreator(eCreator.Fx, "Northwind Studio + AssetStore");
        SetCreator(eCreator.Locale, "Northwind Studio");

        // Recorded once, before any scrolling, as the reset point for Show and for the wrap in
        // Update.
        fDefaultY_ = grid_List_.transform.localPosition.y;
	}

    public override void Show()
    {
        base.Show();
        grid_List_.transform.localPosition = new Vector3(0.0f, fDefaultY_, 0.0f);
        nMonoSingleton<AudioManager>.Instance.PlaySfx("UiOpen");
    }

    public override void LocalizingUI()
    {
        UILabel[] labels = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel lbl in labels)
        {
            if (lbl.name == "TitleText")
            {
                lbl.text = nMonoSingleton<DataTable>.Instance.GetSystemString(16);
                lbl.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
            }
        }
    }

    private void SetCreator(eCreator _id, string _name)
    {
        short iIndex = (short)_id;

        if (lbl_Text_.Length > iIndex)
        {
            lbl_Text_[iIndex].text = _name;
        }
    }

	void Update ()
    {
        Vector3 pos = grid_List_.transform.localPosition;
        // The list moves up 100 units per second at any frame rate; at 60 fps that is about 1.67
        // units per frame.
        pos.y += Time.deltaTime * 100.0f;
        // Wraps once the list has moved by its full height. With a cell height of 40 and 10
        // children, it wraps when pos.y - fDefaultY_ reaches 400.
        if(pos.y - fDefaultY_ >= grid_List_.cellHeight * grid_List_.GetChildList().Count)
        {
            pos.y = fDefaultY_;
        }
        grid_List_.transform.localPosition = pos;
	}
}
