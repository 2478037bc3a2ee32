/*
 * Turns game data records and enum values into the text and sprite names the UI shows. It reads
 * localized strings and skill, unit, hero and quest rows from the DataTable singleton, and upgrade
 * and artifact levels from gUpgrade and gArtifact. Every method is static and keeps no state, so
 * each call looks its data up again. When a lookup finds nothing, the methods fall back to a fixed
 * sprite name, system string 120, another table string or an empty string. Many overloads chain:
 * an id is resolved to a SkillData, which is then passed to the overload that does the formatting.
 */
using UnityEngine;

public static class DataDescription
{
	/// <summary>
	/// Gets the item desc ability.
	/// 아이템 설명 문장중 공격력 표시 부분에 지금 공격력을 표시해주도록 함수추가
	/// </summary>
	/// <returns>The item desc ability.</returns>
	/// <param name="_info">Info.</param>
	public static string GetItemDescAbillity( ItemBaseData _info)
	{
		// A null item gives an empty string before any upgrade power is read.
		if( _info == null)
			return string.Empty;

		// Item upgrade slots start at eUPGRADE.Blade_Up (10), so an item with iSort_ 3 reads power
		// from slot 13.
		float result = gUpgrade.GetPower( eUPGRADE.Blade_Up + _info.iSort_);

		// GetItemString returns a placeholder text rather than null for a missing key, so this
		// check only catches rows whose entry is null or empty. The row text is a format string
		// whose {0} receives the upgrade power; a power of 12.5 fills {0} with 12.5.
		string descAbillity = nMonoSingleton<DataTable>.Instance.GetItemString( _info.iDescAbillity_);
		if (descAbillity != null && descAbillity != string.Empty)
		{
			// This bracketed hex prefix is the same one GetSkillTitleAndDesc puts before a skill
			// title.
			return "[fffd3c]" + string.Format(descAbillity, result);
		}
		
		return string.Empty;
	}

	public static string GetWeaponAblility( ItemBaseData _info)
	{
		if ( _info == null)
			return string.Empty;

		// Power is read from the same upgrade slot as in GetItemDescAbillity, before the item type
		// is checked, but only blade equipment uses it.
		float power = gUpgrade.GetPower( eUPGRADE.Blade_Up + _info.iSort_);

		switch( _info.itemType_)
		{
			case eITEMTYPE.Equip:
			{
				// The item id is reinterpreted as an equipment enum and matched by member name, so
				// any member whose name contains "Blade" counts. An id with no matching member
				// prints as digits and never matches.
				eEQUIPTYPE eET = (eEQUIPTYPE)_info.iID_;
				if( eET.ToString().Contains( "Blade"))
				{
					return GetEquipDamage( power);
				}
			}
			break;
			// Potions and every other item type fall through to the empty string.
			case eITEMTYPE.Potion:
				break;
		}

		return string.Empty;
	}

	public static string GetArtifactIcon( ArtifactData _info)
	{
		// The artifact's iSort_ selects which artifact level to read, and _info is not
		// null-checked. A level of 0 or below returns the "none_artifact" sprite.
		int iLevel = gArtifact.GetLevel( _info.iSort_);
		if( iLevel <= 0)
			return "none_artifact";
		
		// The level is appended to the icon base name, so icon_ "ring" at level 3 gives "ring_3".
		return string.Format( "{0}_{1}", _info.icon_, iLevel);
	}


	/// <summary>
	/// Gets the damage.
	/// 아이템 설명 문장에서 공격력 설명 문장
	/// </summary>
	public static string GetEquipDamage(float _fPower)
	{
		// System string 293 is the format, and the power fills its {0} placeholder.
		return string.Format( nMonoSingleton<DataTable>.Instance.GetSystemString( 293), _fPower);
	}


	/// <summary>
	/// Gets the unit attack style sprite.
	/// 영웅 스타일 스프라이트 읽기
	/// </summary>
	public static string GetUnitAttackStyleSprite( eUNITSTYLE _key)
	{
		// Styles other than the three listed share the "Btn_Close5" sprite, which
		// GetUnitSkillSprite also returns for eSKILLTYPE.MAX.
		switch( _key)
		{
			case eUNITSTYLE.Knight: return "Unit_Attack";
			case eUNITSTYLE.Magician:return "Skill_MAGIC";
			case eUNITSTYLE.Bow:	return "Skill_MISSILE";
		}
		
		return "Btn_Close5";
	}

	
	/// <summary>
	/// Gets the unit skill sprite.
	/// 스킬 아이콘 스프라이트 읽기
	/// </summary>
	public static string GetUnitSkillSprite( int _key)
	{
		// An unknown id yields a null SkillData, which the SkillData overload turns into the
		// eSKILLTYPE.MAX fallback sprite.
		return GetUnitSkillSprite( nMonoSingleton<DataTable>.Instance.GetSkillTable( _key));
	}

	/// <summary>
	/// Gets the skill icon.
	/// 스킬아이콘 얻기
	/// </summary>
	public static string GetSkillIcon( SkillInfo _info)
	{
		// A null SkillInfo gives "skill_none" here. An id missing from the skill table gives the
		// same result through the SkillData overload.
		if( _info == null)
			return "skill_none";
		
		return GetSkillIcon( nMonoSingleton<DataTable>.Instance.GetSkillTable( _info.iID_));
	}

	public static string GetSkillIcon( SkillData _info)
	{
		if( _info == null)
			return "skill_none";
		
		// icon_ is used unchanged as the suffix after "skill_".
		return string.Format( "skill_{0}", _info.icon_);
	}

	public static string GetSkillIcon( eBUFFTYPE _id)
	{
		// The buff enum name is lower-cased, so HASTE gives "skill_haste". GetUnitBuffSprite, by
		// contrast, maps buffs to fixed sprite names.
		return string.Format( "skill_{0}", _id.ToString().ToLower());
	}


	/// <summary>
	/// Gets the unit skill sprite.
	/// 스킬 스프라이트 읽기
	/// </summary>
	public static string GetUnitSkillSprite( SkillData _data)
	{
		// A missing row is routed through eSKILLTYPE.MAX, which gives "Btn_Close5".
		if( _data == null)
			return GetUnitSkillSprite( eSKILLTYPE.MAX);

		// For BUFF and MAGIC skills, iID_ doubles as the buff or magic enum value. Every other
		// type is named from the skill type alone, so MISSILE gives "Skill_MISSILE".
		switch( (eSKILLTYPE)_data.iType_)
		{
			case eSKILLTYPE.BUFF:
				return GetUnitBuffSprite( (eBUFFTYPE)_data.iID_);
			case eSKILLTYPE.MAGIC:
				return GetUnitMagicSprite( (eMAGICTYPE)_data.iID_);
			default:
				return GetUnitSkillSprite( (eSKILLTYPE)_data.iType_);
		}
	}


	/// <summary>
	/// Gets the unit magic sprite.
	/// 스킬중 마법 획득
	/// </summary>
	public static string GetUnitMagicSprite( eMAGICTYPE _type)
	{
		// This uses the enum member name, so a value with no defined member produces its number
		// instead.
		return string.Format( "Skill_MAGIC_{0}", _type.ToString());
	}
	
	
	/// <summary>
	/// Gets the unit buff sprite.
	/// 버프 아이콘 획득
	/// </summary>
	public static string GetUnitBuffSprite( eBUFFTYPE _type)
	{
		// Buff types not listed fall back to the attack sprite, the same one ATKBUFF uses.
		switch( _type)
		{
			case eBUFFTYPE.ATKBUFF:			// 공격버프
				return "Unit_Attack";
			case eBUFFTYPE.HPBUFF:			// 체력버프
				return "Unit_Health";
			case eBUFFTYPE.SKILLBUFF:			// 스킬버프
				return "Skill_MAGIC";
			case eBUFFTYPE.SHIELD:
				return "Skill_SHIELD";
			case eBUFFTYPE.CRITICAL:
				return "Unit_Critical";
			case eBUFFTYPE.HASTE:
				return "Unit_Boots";
		}

		return "Unit_Attack";
	}
	
	
	/// <summary>
	/// Gets the unit debuff sprite.
	/// 디버프 아이콘 획득
	/// </summary>
	public static string GetUnitDebuffSprite( eDEBUFFTYPE _type)
	{
		// Debuffs not listed reuse the HEMORRHAGE icon.
		switch( _type)
		{
			case eDEBUFFTYPE.HEMORRHAGE:
				return "Icon_Debuff4";
			case eDEBUFFTYPE.SLOW:
				return "Icon_Debuff3";
			case eDEBUFFTYPE.STERN:
				return "Icon_Debuff1";
		}
		
		return "Icon_Debuff4";
	}

	public static string GetUnitLeaderSprite( eSKILLTYPE _type)
	{
		// BUFF and MAGIC leaders share one icon, and every other skill type returns an empty
		// string.
		switch ( _type)
		{
			case eSKILLTYPE.MISSILE:	return "Icon_Leader_Arrows";
			case eSKILLTYPE.BUFF:
			case eSKILLTYPE.MAGIC:		return "Icon_Leader_Fireball";
		}

		return string.Empty;
	}
	
	
	/// <summary>
	/// Gets the unit skill sprite.
	/// 스킬 아이콘 얻기
	/// </summary>
	public static string GetUnitSkillSprite( eSKILLTYPE _type)
	{
		// Only MAX is special-cased. Every other value, defined or not, becomes "Skill_" plus the
		// enum name.
		switch(_type)
		{
			case eSKILLTYPE.MAX: return "Btn_Close5";
		}
		
		return string.Format( "Skill_{0}", _type.ToString());
	}

	public static string GetQuestSprite( QuestData _data)
	{
		eQUESTTYPE iType = (eQUESTTYPE)_data.iType_;
		switch( iType)
		{
			case eQUESTTYPE.ItemUse:
				break;
		}

		return string.Empty;
	}
	
	/// <summary>
	/// Gets the unit class.
	/// 영웅 클래스 이름 가져오기
	/// </summary>
	public static string GetUnitClass( eUNITCLASS _type)
	{
		// Class names come from system strings whose ids are not in enum order, so a new class
		// needs its own case. MAX has a string of its own, and any unlisted value gives an empty
		// string.
		switch( _type)
		{
			case eUNITCLASS.Knight:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 76);
			case eUNITCLASS.Warrior:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 77);
			case eUNITCLASS.Rogue:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 78);
			case eUNITCLASS.Viking:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 165);
			case eUNITCLASS.Assassin:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 166);
			case eUNITCLASS.Gunner:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 79);
			case eUNITCLASS.Paladin:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 80);
			case eUNITCLASS.Magician:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 81);
			case eUNITCLASS.Warrock:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 82);
			case eUNITCLASS.Hunter:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 83);
			case eUNITCLASS.Berserker:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 84);
			case eUNITCLASS.Ranger:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 152);
			case eUNITCLASS.Hulk:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 153);
			case eUNITCLASS.Supporter:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 85);
			case eUNITCLASS.MAX:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 86);
		}

		return string.Empty;
	}
	
	
	/// <summary>
	/// Gets the unit style.
	/// 영웅 스타일 이름 가져오기
	/// </summary>
	public static string GetUnitStyle( eUNITSTYLE _type)
	{
		// Attack styles follow the same pattern, and MAX maps to system string 93.
		switch( _type)
		{
			case eUNITSTYLE.Knight:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 87);
			case eUNITSTYLE.Bow:			return nMonoSingleton<DataTable>.Instance.GetSystemString( 88);
			case eUNITSTYLE.Magician:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 89);
			case eUNITSTYLE.MAX:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 93);
		}
		
		return string.Empty;
	}


	/// <summary>
	/// Gets the accumulated gold text.
	/// 누적 골드 가져오기
	/// </summary>
	public static string GetAccumulatedScoreTitle( eGetScroe _type)
	{
		// These are the titles for lifetime totals. Unlike GetScoreTitle, this switch has no
		// ItemGain case, so ItemGain returns an empty string here.
		switch ( _type)	
		{
			case eGetScroe.Score:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 259);
			case eGetScroe.Gold:			return nMonoSingleton<DataTable>.Instance.GetSystemString( 260);
			case eGetScroe.Miracle:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 261);
			case eGetScroe.ConnectHero:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 263);
			case eGetScroe.Dungeon:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 262);
			case eGetScroe.KillMonster:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 264);
			case eGetScroe.KillBoss:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 265);
			case eGetScroe.QuestClear:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 266);
			case eGetScroe.GameWave:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 267);
			case eGetScroe.FeverCount:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 268);
			case eGetScroe.Advertise:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 269);
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Gets the gold text.
	/// 획득 골드 가져오기
	/// </summary>
	public static string GetScoreTitle( eGetScroe _type)
	{
		// These are the titles for per-game values, drawn from a separate range of system strings
		// than the accumulated titles. ItemGain is handled only here.
		switch ( _type)	
		{
			case eGetScroe.Score:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 18);
			case eGetScroe.Gold:			return nMonoSingleton<DataTable>.Instance.GetSystemString( 19);
			case eGetScroe.Miracle:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 20);
			case eGetScroe.ConnectHero:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 23);
			case eGetScroe.Dungeon:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 21);
			case eGetScroe.KillMonster:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 24);
			case eGetScroe.KillBoss:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 25);
			case eGetScroe.ItemGain:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 289);
			case eGetScroe.QuestClear:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 220);
			case eGetScroe.GameWave:		return nMonoSingleton<DataTable>.Instance.GetSystemString( 233);
			case eGetScroe.FeverCount:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 234);
			case eGetScroe.Advertise:	return nMonoSingleton<DataTable>.Instance.GetSystemString( 258);
		}

		return string.Empty;
	}
	
	
	/// <summary>
	/// Gets the skill title and desc.
	/// 스킬에 대한 이름과 설명 가져오기
	/// </summary>
	public static string GetSkillTitleAndDesc( SkillInfo _info)
	{
		string desc = string.Empty;
		
		// A null SkillInfo and an id missing from the skill table both yield system string 120 on
		// its own, with no colour prefixes.
		if( _info == null)
			desc = nMonoSingleton<DataTable>.Instance.GetSystemString( 120);
		else
		{
			SkillData data = nMonoSingleton<DataTable>.Instance.GetSkillTable( _info.iID_);
			if( data != null)
			{
				// A found skill gives the title after the yellow prefix, a newline, then the
				// description after the [FFFFFF] prefix. Either part can still be system string
				// 120 when its id is unset.
				desc = "[fffd3c]" + GetSkillTitle( data);
				desc += ( "\n[FFFFFF]" + GetSkillDesc( data));
			}
			else
				desc = nMonoSingleton<DataTable>.Instance.GetSystemString( 120);
		}

		return desc;
	}

	public static string GetSkillTitle( int iKey)
	{
		// An unknown key passes null on, which gives system string 120.
		return GetSkillTitle( nMonoSingleton<DataTable>.Instance.GetSkillTable( iKey));
	}
	
	/// <summary>
	/// Gets the skill title.
	/// 스킬 이름 얻기
	/// </summary>
	public static string GetSkillTitle( SkillData _data)
	{
		if( _data != null)
			return nMonoSingleton<DataTable>.Instance.GetObjectString( _data.iName_);
		
		return nMonoSingleton<DataTable>.Instance.GetSystemString( 120);
	}

	/// <summary>
	/// Gets the skill title.
	/// 스킬 이름 얻기
	/// </summary>
	public static string GetSkillTitle( UnitData _pInfo)
	{
		// A missing unit and a unit without a skill both give system string 120.
		if ( _pInfo == null)
			return nMonoSingleton<DataTable>.Instance.GetSystemString( 120);
		
		if ( _pInfo.pSkill_ == null)
			return nMonoSingleton<DataTable>.Instance.GetSystemString( 120);
		
		SkillData data = nMonoSingleton<DataTable>.Instance.GetSkillTable( _pInfo.pSkill_.iID_);
		if ( data != null)
		{
			switch( (eSKILLTYPE)data.iType_)
			{
				case eSKILLTYPE.SUMMON:		// 소환
				{
					UnitData pInfo = null;
					// For summon skills, fAttribute_ holds the summon unit id. The int cast
					// truncates, so 3.0 and 3.7 both select summon 3.
					int iID = (int)_pInfo.pSkill_.fAttribute_;
					
					pInfo = nMonoSingleton<DataTable>.Instance.GetUnitTable( eUNITTYPE.Summon, iID);
					if( pInfo != null)
					{
						string Title = nMonoSingleton<DataTable>.Instance.GetObjectString( pInfo.iName_);
						// System string 245 is a format that takes the summon's name as {0}.
						return string.Format( nMonoSingleton<DataTable>.Instance.GetSystemString( 245), Title);
					}
				}
				break;
			}
		}
		
		// Non-summon skills, missing skill rows and summons whose unit is not found all fall back
		// to the plain skill name, looked up again by id.
		return GetSkillTitle( _pInfo.pSkill_.iID_);
	}
	
	
	/// <summary>
	/// Gets the skill desc.
	/// 스킬 설명문 얻기
	/// </summary>
	public static string GetSkillDesc( SkillData _info)
	{
		// An iDesc_ of 0 or below is treated as unset and gives system string 120.
		if( _info != null && _info.iDesc_ > 0)
			return nMonoSingleton<DataTable>.Instance.GetObjectString( _info.iDesc_);
		
		return nMonoSingleton<DataTable>.Instance.GetSystemString( 120);
	}
	
	public static string GetSkillDesc( int _iID)
	{
		return GetSkillDesc( nMonoSingleton<DataTable>.Instance.GetSkillTable( _iID));
	}
	
	
	/// <summary>
	/// Gets the name of the title.
	/// 퀘스트 타이틀 이름 가져오기
	/// </summary>
	public static string GetQuestTitle( QuestData _data)
	{
		// A null quest gives system string 167.
		if( _data == null)
			return nMonoSingleton<DataTable>.Instance.GetSystemString( 167);
		
		if( _data.iName_ <= 0)						// 값이 셋팅되어 있지 않을때 기본적으로 셋팅해준다
		{
			// Each quest type has its own default title. Types without a case here reach the empty
			// string at the end.
			switch( (eQUESTTYPE)_data.iType_)
			{
				case eQUESTTYPE.GetPoint:
					// GetPoint titles use system string 11, with the target amount iNeed_ as {0}.
					return string.Format( nMonoSingleton<DataTable>.Instance.GetSystemString( 11), _data.iNeed_);
				case eQUESTTYPE.Kill:		return nMonoSingleton<DataTable>.Instance.GetObjectString( 80101);
				case eQUESTTYPE.Link:		return nMonoSingleton<DataTable>.Instance.GetObjectString( 80201);
				case eQUESTTYPE.ItemUse:	return nMonoSingleton<DataTable>.Instance.GetObjectString( 80301);
				case eQUESTTYPE.Summon:
					return nMonoSingleton<DataTable>.Instance.GetObjectString( 80401);
				
				case eQUESTTYPE.RankUp:
					// For RankUp, an iOption_ above 0 names a hero. That hero's name, or an empty
					// string if the hero is not in the table, fills object string 80502. Otherwise
					// object string 80501 is used.
					if( _data.iOption_ > 0)
					{
						HeroData pInfo = nMonoSingleton<DataTable>.Instance.GetHeroTable( _data.iOption_);
						string title = pInfo != null ? nMonoSingleton<DataTable>.Instance.GetObjectString( pInfo.iName_) : string.Empty;
						return string.Format( nMonoSingleton<DataTable>.Instance.GetObjectString( 80502), title);
					}
					return nMonoSingleton<DataTable>.Instance.GetObjectString( 80501);
					
				case eQUESTTYPE.KillEnd:
					// For KillEnd, iOption_ is read as a unit style. Values other than Bow and
					// Magician use the Knight title.
					switch( (eUNITSTYLE)_data.iOption_)
					{
						case eUNITSTYLE.Knight:		return nMonoSingleton<DataTable>.Instance.GetObjectString( 80601);
						case eUNITSTYLE.Bow:			return nMonoSingleton<DataTable>.Instance.GetObjectString( 80602);			
						case eUNITSTYLE.Magician:	return nMonoSingleton<DataTable>.Instance.GetObjectString( 80603);
						default:						return nMonoSingleton<DataTable>.Instance.GetObjectString( 80601);
					}
			}
		}
		else
			return nMonoSingleton<DataTable>.Instance.GetObjectString( _data.iName_);
		
		return string.Empty;
	}

	/// <summary>
	/// Gets the name of the desc.
	/// 퀘스트 설명글
	/// 글줄의 목표량이 표시돼어있기때문에 이부분 스트링 처리할때 주의한다
	/// </summary>
	public static string GetQuestDesc( QuestData _data)
	{
		// _data is not null-checked. The description is a format with the target amount iNeed_ as
		// {0}, and an unset iDesc_ gives an empty string.
		if( _data.iDesc_ > 0)
		{
			return string.Format( nMonoSingleton<DataTable>.Instance.GetObjectString( _data.iDesc_), _data.iNeed_);
		}
		
		return string.Empty;
	}

	
	/// <summary>
	/// Gets the item desc.
	/// 아이템 설명 받기
	/// </summary>
	/// <returns>The item desc.</returns>
	public static string GetItemDesc()
	{
		return string.Empty;
	}
}
