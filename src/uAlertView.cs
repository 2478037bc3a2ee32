/*
 * Keeps a fixed pool of alert text rows inside a grid. Awake fills the pool with the original row
 * plus clones, Start hides every row, and PushMsg shows the first free row with the given text and
 * type.
 */
using UnityEngine;

public class uAlertView : uBase
{
    [SerializeField]
    private uAlertText  alertOriginal_;
    [SerializeField]
    private UIGrid      grid_; 
    private uAlertText[] alertArray_;
    [SerializeField]
    private int iAlertCount_ = 5;

    protected override void Awake()
    {
        base.Awake();
        Show();

        alertArray_ = new uAlertText[iAlertCount_];

        alertArray_[0] = alertOriginal_;
        for (int i = 1; i < iAlertCount_; ++i)
        {
            alertArray_[i] = Instantiate(alertOriginal_);
            Local.AddChildNGUI(grid_.gameObject, alertArray_[i].gameObject);
        }

        // Asks the grid to lay out the new clones.
        grid_.repositionNow = true;
    }
    protected override void Start()
    {
        base.Start();

        foreach( uAlertText _item in alertArray_)
            _item.Hide();
    }

    public override void LocalizingUI()
    {
        UILabel[] lbl = go_.GetComponentsInChildren<UILabel>(true);

        foreach (UILabel _l in lbl)
        {
            _l.trueTypeFont = ResourcesManager.Instance.GetLanguageFont();
        }
    }

    /// <summary>
    /// This empty override keeps the view itself visible when Hide is called.
    /// </summary>
    public override void Hide()
    {
    }

    private uAlertText GetView()
    {
        uAlertText text = null;

        // The loop counts down and overwrites its choice, so it ends on the inactive row with the
        // lowest index. If rows 1 and 3 are free, it returns row 1. When every row is active it
        // returns null, and PushMsg drops the message.
        for (int i = iAlertCount_ -1; i >= 0; --i)
        {
            if (!alertArray_[i].gameObject.activeSelf)
                text = alertArray_[i];
        }
        return text;
    }

    public void PushMsg(string _text, eALERTTYPE _type)
    {
        uAlertText text = GetView();
        if (text)
        {
            text.Show();
            text.SetType(_type);
            text.SetText(_text);
        }
    }
}
