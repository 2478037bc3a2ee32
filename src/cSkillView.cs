/*
 * Pooled pop-up over a unit that shows either a skill icon or a text line for one second, never
 * both. The skill icon floats up 40 units per second while fading, and the text drifts down 5
 * units per second. Hide puts both children back at the origin for the next use.
 */
using UnityEngine;

public class cSkillView : cBasePools
{
    [SerializeField] private GameObject go_Skill_   = null;         // 스킬 오브젝트;
    [SerializeField] private GameObject go_Text_    = null;         // 텍스트 오브젝트;

    UISprite spr_Skill_                             = null;         // 스킬 스프라이트;
    UILabel lbl_Text_                               = null;         // 텍스트 라벨;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void Hide()
    {
        go_Skill_.transform.localPosition = Vector3.zero;
        go_Text_.transform.localPosition = Vector3.zero;

        base.Hide();
    }

    public void SetTextColor(Color _color)
    {
    }

    public void SetActionSkill(string _spriteName)
    {
        // Uses Unity's object-to-bool check, so it returns when there is no target or the target
        // has been destroyed.
        if (target_ == false)
            return;

        Show();

        go_Text_.SetActive(false);
        go_Skill_.SetActive(true);

        if (!spr_Skill_)
        {
            // Looked up on first use and then kept.
            spr_Skill_ = go_Skill_.GetComponentInChildren<UISprite>();
        }
        spr_Skill_.alpha = 1.0f;

        spr_Skill_.spriteName = _spriteName;

        // Restarts the one-second timer so that a new action is not cut short by an earlier one.
        CancelInvoke("Hide");
        Invoke("Hide", 1);
    }

    public void SetActionText(string _text)
    {
        if (target_ == false)
            return;

        Show();

        go_Text_.SetActive(true);
        go_Skill_.SetActive(false);

        if (!lbl_Text_)
        {
            lbl_Text_ = go_Text_.GetComponentInChildren<UILabel>();
        }
        lbl_Text_.alpha = 1.0f;

        lbl_Text_.text = _text;

        CancelInvoke("Hide");
        Invoke("Hide", 1);
    }

    protected override void Update()
    {
        base.Update();

        if (go_Skill_.activeSelf)
        {
            Vector3 _vPosition = go_Skill_.transform.localPosition;
            _vPosition.y += Time.deltaTime * 40.0f;
            go_Skill_.transform.localPosition = _vPosition;

            // Alpha falls by 1/1.5 per second, so at the one-second hide it is near 0.33.
            spr_Skill_.alpha -= (Time.deltaTime / 1.5f);
        }
        else if (go_Text_.activeSelf)
        {
            Vector3 _vPosition = go_Text_.transform.localPosition;
            _vPosition.y -= Time.deltaTime * 5.0f;

            go_Text_.transform.localPosition = _vPosition;
        }
    }
}
