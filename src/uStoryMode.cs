/*
 * Story mode screen: SetMapData hands a map to the stage preview and starts its animation, and
 * Hide stops it. Localizing sets the back label text, gives every label the language font, then
 * lets the stage localize itself.
 */
using UnityEngine;
using Messaging;

public class uStoryMode : uBase
{
    [SerializeField]
    cFakeStage pStage_;

	public uStoryMode()
	{
	}

    public void SetMapData(MapData _pMap)
    {
        pStage_.SetMapData(_pMap);
        pStage_.PlayAnimation(true);
    }

    public void SetMapInfinited()
    {

    }

    public override void LocalizingUI()
    {
        UILabel[] viewObjs = go_.GetComponentsInChildren<UILabel>(true);
        foreach (UILabel item in viewObjs)
        {
            if (item.name == "BackText")
                item.text = DataTable.Instance.GetSystemString(37);

            item.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }

        pStage_.LocalizingUI();
    }

    protected override void Awake()
    {
        base.Awake();
    }

    public override void Show()
    {
        base.Show();

        AudioManager.Instance.PlaySfx(SfxIndex.UiOpen);
    }

    public override void Hide()
    {
        base.Hide();

        pStage_.PlayAnimation(false);
    }
}
