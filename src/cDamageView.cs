/*
 * A pooled floating number for damage, heal, shield, dodge and immunity. SetData fills the title
 * and value labels from the info and type, colours them, sometimes starts a bounce, and resets
 * their alpha. Update then raises the view at 130 units per second and fades both labels at 0.5
 * per second. When the value label is fully transparent the view hides, after about 2 seconds and
 * some 260 units of rise.
 */
using UnityEngine;

public class cDamageView : cBasePools
{
	int iFontSize_;
	Rigidbody2D rigiBody_;

	UILabel lbl_Damage_;
	UILabel lbl_Title_;

	cBounds bounds_;

	/////------------------------------------------- Loop
	protected override void Awake()
	{
		base.Awake();

		// Labels are found by child name. Awake reads the DamageText label's font size, so that
		// child must exist.
		UILabel[] levels = go_.GetComponentsInChildren< UILabel >( true );

		foreach( UILabel u in levels )
		{
			if( u.name == "DamageTitle" )
				lbl_Title_ = u;
			else if( u.name == "DamageText" )
				lbl_Damage_ = u;
		}
		bounds_ = GetComponent<cBounds>();
		iFontSize_ = lbl_Damage_.fontSize;
	}

    /// <summary>
    /// Empty override, so the base font swap is not applied to these labels.
    /// </summary>
    public override void LocalizingUI()
    {
    }

	protected override void Update()
	{
		Vector3 pos = trans_.localPosition;
		pos.y += (Time.deltaTime * 130.0f);
		trans_.localPosition = pos;

		lbl_Title_.alpha   -= Time.deltaTime * 0.5f;
        lbl_Damage_.alpha   -= Time.deltaTime * 0.5f;
        if (lbl_Damage_.alpha <= 0 )
			Hide();
	}

	/// <summary>
	/// Random upward push; critical scales both axes by 1.2, and one-kill scales x by 1.5 and y by
	/// 2.5 (a 0.2 y force becomes 0.5).
	/// </summary>
	void Explosion( eDAMAGETYPE _Type )
	{
		float randX = Random.Range( -0.1f, 0.1f );
		float randY = Random.Range( 0.1f, 0.2f );

		switch( _Type )
		{
		case eDAMAGETYPE.Critical:
			randX *= 1.2f;
			randY *= 1.2f;
			break;
		case eDAMAGETYPE.OneKill:
			randX *= 1.5f;
			randY *= 2.5f;
			break;
		}

		rigiBody_ = go_.GetComponent<Rigidbody2D>();
		rigiBody_.AddForce( new Vector2( randX, randY ) );
	}
	
	#region	### Main-Methods ###
	public void SetData(int _iDmg, eDAMAGETYPE _Type, eDAMAGEINFO _info = eDAMAGEINFO.MAX)
	{
		go_.SetActive(true);

        // A zero heal or hurt becomes 1 or -1, so "1" still shows after Mathf.Abs; a zero shield
        // is unchanged.
        if (_iDmg == 0)
        {
            switch (_info)
            {
                case eDAMAGEINFO.Heal:
                    _iDmg = 1; break;
                case eDAMAGEINFO.Hurt:
                    _iDmg = -1; break;
                case eDAMAGEINFO.Shield: break;
            }
        }

        switch (_info)
        {
            case eDAMAGEINFO.Hurt://피해를 입을시.
                lbl_Damage_.text = Local.NumberingText(Mathf.Abs(_iDmg), true);
                switch (_Type)
                {
                    case eDAMAGETYPE.OneKill:
                        lbl_Title_.text = DataTable.Instance.GetSystemString(296);
                        lbl_Title_.color = Color.red;
                        lbl_Damage_.color = Color.red;
                        bounds_.StartBounds();
                        break;
                    case eDAMAGETYPE.Critical:
                        lbl_Title_.text = DataTable.Instance.GetSystemString(291);
                        lbl_Title_.color = Color.yellow;
                        lbl_Damage_.color = Color.yellow;
                        bounds_.StartBounds();
                        break;
                    // A plain hit blanks the title and whitens the number. The title colour keeps
                    // whatever an earlier use set.
                    default:
                        lbl_Title_.text = string.Empty;
                        lbl_Damage_.color = Color.white;
                        break;
                }
                break;
            case eDAMAGEINFO.Heal:
                lbl_Title_.text = DataTable.Instance.GetSystemString(297);
                lbl_Title_.color = Color.green;
                lbl_Damage_.text = Local.NumberingText(Mathf.Abs(_iDmg), true);
                lbl_Damage_.color = Color.green;
                break;
            case eDAMAGEINFO.Shield:
                lbl_Title_.text = DataTable.Instance.GetSystemString(67);
                lbl_Title_.color = Color.yellow;
                lbl_Damage_.text = string.Empty;
                break;
            default:
                // Reached with the default MAX info. Dodge and immunity show only a title; any
                // other type prints the info enum's name as the number text.
                switch (_Type)
                {
                    case eDAMAGETYPE.Avoide:
                        lbl_Title_.text = DataTable.Instance.GetSystemString(290);
                        lbl_Title_.color = Color.cyan;
                        lbl_Damage_.text = string.Empty;
                        lbl_Damage_.color = Color.cyan;
                        bounds_.StartBounds();
                        break;
                    case eDAMAGETYPE.Immunity:
                        lbl_Title_.text = DataTable.Instance.GetSystemString(298);
                        lbl_Title_.color = Color.grey;
                        lbl_Damage_.text = string.Empty;
                        lbl_Damage_.color = Color.grey;
                        bounds_.StartBounds();
                        break;
                    default:
                        lbl_Title_.text = string.Empty;
                        lbl_Damage_.text = _info.ToString();
                        lbl_Damage_.color = Color.yellow;
                        break;
                }
                break;
        }

		
        // Reset after the content so the fade in Update starts again from fully visible.
        lbl_Title_.alpha = 1.0f;
        lbl_Damage_.alpha = 1.0f;
	}

	public override void Hide()
	{
		base.Hide();
	}

	public override void Show()
	{
		base.Show();
	}
	#endregion
}
