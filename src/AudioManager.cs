/*
 * Loads the game's music and sound-effect clips from Resources and plays them through two
 * AudioSources on the singleton's object, one looping for background music and one for one-shot
 * effects. Init must run first, since it creates both sources and fills the clip caches. The play
 * methods then look clips up, skip missing ones, and apply the saved option volume before each
 * play. Helper methods map particle, hit and missile names to fixed effect names.
 */
using UnityEngine;
using System.Collections.Generic;
using Messaging;

public class AudioManager : nMonoSingleton<AudioManager>
{
    /// <summary>
    /// GetBGM indexes this list by (int)eBGMID, so the order of the LoadBGM calls in Load must
    /// follow the enum's numbering.
    /// </summary>
    private List<AudioClip> bgmList_ = new List<AudioClip>();
    /// <summary>
    /// Keyed by the clip's file name under Sound/SFX/.
    /// </summary>
    private Dictionary<string, AudioClip> sfxDic_ = new Dictionary<string, AudioClip>();

    private AudioSource bgm_ = null;
    private AudioSource sfx_ = null;

    private eBGMID curruntBgm_;
    private string basePath_ = "Sound/";

    /// <summary>
    /// These starting volumes hold only until the first PlayBgm or PlaySfx, which reset them from
    /// the saved options.
    /// </summary>
    public override bool Init()
    {
        bgm_ = gameObject.AddComponent<AudioSource>();
        bgm_.volume = 0.2f;
        bgm_.loop = true;

        sfx_ = gameObject.AddComponent<AudioSource>();
        sfx_.volume = 0.6f;
        sfx_.loop = false;
        Load();
        return true;
    }
    void ReleaseAudio()
    {
        bgmList_.Clear();
        sfxDic_.Clear();
    }

    //==================bgm==================
    void LoadBGM(eBGMID _id)
    {
        string name = _id.ToString();
        // Resources.Load returns null for a missing asset; the null is still added, so later
        // indexes stay aligned.
        AudioClip clip = Resources.Load<AudioClip>(basePath_ + "BGM/" + name);
        bgmList_.Add(clip);
    }
    //==================sfx==================
    void LoadSFX(string _name)
    {
        // Loading a name twice, as with Buff1 in Load, keeps the first clip and skips the second
        // load.
        if (sfxDic_.ContainsKey(_name) == false)
        {
            AudioClip clip = Resources.Load<AudioClip>(basePath_ + "SFX/" + _name);
            // A missing file stores null here, so GetSFX returns null and PlaySfx stays silent.
            sfxDic_[_name] = clip;
        }
    }

    void Load()
    {
        LoadBGM(eBGMID.Lobby); 
        LoadBGM(eBGMID.Battle);
        LoadBGM(eBGMID.BattleInfinite);
        LoadBGM(eBGMID.Heroic);
        
        LoadSFX("UiOpen");
        LoadSFX("UiSelect");
        LoadSFX("UiBlockSelect");
        LoadSFX("UiNew");
        LoadSFX("UiNew2");
        LoadSFX("UiSwipe");
        LoadSFX("UiChange");
        LoadSFX("GameLevel");

        LoadSFX("Item_Equip");
        LoadSFX("Item_Potion");
        LoadSFX("Get_Score");
        LoadSFX("Get_Gold");
        LoadSFX("Get_Bag");
        LoadSFX("Get_Miracle");
        LoadSFX("Use_Gold");
		
        LoadSFX("BattleStart");
        LoadSFX("BattleWin");
        LoadSFX("BattleWin2");
        LoadSFX("BattleLose");
        LoadSFX("BattleMove");
        LoadSFX("HeroConnect");
        LoadSFX("UnitDeath");

		
        LoadSFX("Buff1");
        LoadSFX("Buff2");
        LoadSFX("Buff3");
        LoadSFX("Buff4");
        LoadSFX("Hit1");
        LoadSFX("Hit2");
        LoadSFX("Hit3");
        LoadSFX("Hit4");
        LoadSFX("Hit5");
        LoadSFX("Hit6");
        LoadSFX("Hit_Knife");
        LoadSFX("Hit_Knife2");
        LoadSFX("Hit_Rifle");
        LoadSFX("Hit_Laser");
        LoadSFX("Hit_Laser2");
        LoadSFX("Hit_Onekill");
        LoadSFX("Hit_Onekill2");
        LoadSFX("Effect_Fire1");
        LoadSFX("Effect_Ice1");
        LoadSFX("Effect_Explosion1");
        LoadSFX("Effect_Explosion2");
        LoadSFX("Effect_Heal1");
        LoadSFX("Effect_Storm1");
        LoadSFX("Effect_Storm2");
        LoadSFX("Effect_Lightning1");
        LoadSFX("Effect_Level1");
        LoadSFX("Effect_Level2");
        LoadSFX("Effect_Down1");
        LoadSFX("Effect_Buff1");
        LoadSFX("Effect_Buff2");
        LoadSFX("Effect_Buff3");
        LoadSFX("Effect_Dark1");
        LoadSFX("Effect_Barrier1");
        LoadSFX("Effect_Blast1");
        LoadSFX("Action_hemorrhage");
        LoadSFX("Action_Sleep");
        LoadSFX("Action_Stern");

        LoadSFX("Explode1");
        LoadSFX("Buff1");
        LoadSFX("Charge2");
    }
    /// <summary>
    /// Takes effect only until the next PlayBgm, which overwrites the volume with the saved Bgm
    /// option.
    /// </summary>
    public void SetBgmVolume(float _fVol)
    {
        bgm_.volume = _fVol;
    }

    /// <summary>
    /// The next PlaySfx overwrites this with the saved Sfx option.
    /// </summary>
    public void SetSfxVolume(float _fVol)
    {
        sfx_.volume = _fVol;
    }

    //=========================audio clip==========================
    public AudioClip GetBGM(eBGMID _id)
    {
        // An id beyond the loaded count, for example 4 with four clips loaded, returns null
        // instead of throwing.
        if ((int)_id < bgmList_.Count)
        {
            return bgmList_[(int)_id];
        }
        return null;
    }
    public AudioClip GetSFX(string _name)
    {
        if (sfxDic_.ContainsKey(_name))
        {
            return sfxDic_[_name];
        }
        return null;
    }

    /// <summary>
    /// Pausing keeps the playback position, so passing false resumes where the track stopped.
    /// </summary>
    public void PauseBgm(bool isTrue = true)
    {
        if (isTrue)
        {
            bgm_.Pause();
        }
        else
        {
            bgm_.UnPause();
        }

    }
    //=========================bgm==================================
    public void PlayCurruntBgm()
    {
        // Restarts the last requested track from the beginning; before any PlayBgm this is the
        // enum's default value.
        PlayBgm(curruntBgm_);
    }

    public void PlayBgm(eBGMID _id)
    {
        // The id is remembered and the old track stopped even when the clip is missing, which
        // leaves the music silent.
        curruntBgm_ = _id;
        StopBgm();
        AudioClip clip = GetBGM(_id);
        if (clip)
        {
            bgm_.clip = clip;
            bgm_.volume = SaveInfo.GetOptionVolume(eOptionType.Bgm);
            bgm_.Play();
        }
    }
    public void StopBgm()
    {
        bgm_.Stop();
    }

    //=========================sfx=====================================
    public void PlaySfx(string _name)
    {
        AudioClip clip = GetSFX(_name);
        if (clip)
        {
            sfx_.volume = SaveInfo.GetOptionVolume(eOptionType.Sfx);
            // PlayOneShot lets several effects overlap on the single sfx source.
            sfx_.PlayOneShot(clip);
        }
    }
    public void PlayEffectSfx(EffectData _info)
    {
        if (_info == null)
        {
            return;
        }
        // Effects without a sound name play nothing.
        if (_info.sfxID_ == null || _info.sfxID_ == string.Empty)
        {
            return;
        }
        AudioManager.Instance.PlaySfx(_info.sfxID_);
    }
    public void PlayParticleSfx(ePARTICLE _id)
    {
        switch (_id)
        {
            case ePARTICLE.Smoke01: //출격
                AudioManager.Instance.PlaySfx("Explode1");
                break;
            case ePARTICLE.Explosion01: //폭발
                AudioManager.Instance.PlaySfx("Effect_Explosion2");
                break;
            case ePARTICLE.Charge01: // 충전
                AudioManager.Instance.PlaySfx("Charge2");
                break;
            case ePARTICLE.SpawnHero://소환
                AudioManager.Instance.PlaySfx("Buff3");
                break;
            case ePARTICLE.SpawnHero2://소환
                AudioManager.Instance.PlaySfx("Buff4");
                break;
            // Any particle not listed above plays Buff1, not only hero summons.
            default: //히어로 소환
                AudioManager.Instance.PlaySfx("Buff1");
                break;
        }
    }

    /// <summary>
    /// Only Knight and Bow make a sound. Critical plays Hit_Onekill, OneKill plays Hit_Onekill2 and
    /// every other damage type plays Hit1; other unit styles stay silent.
    /// </summary>
    public void PlayHitSfx(eUNITSTYLE _style, eDAMAGETYPE _dmg)
    {
        switch (_dmg)
        {
            case eDAMAGETYPE.Critical:
                switch (_style)
                {
                    case eUNITSTYLE.Knight:
                        PlaySfx("Hit_Onekill");
                        break;
                    case eUNITSTYLE.Bow:
                        PlaySfx("Hit_Onekill");
                        break;
                }
                break;
            case eDAMAGETYPE.OneKill:
                switch (_style)
                {
                    case eUNITSTYLE.Knight:
                        PlaySfx("Hit_Onekill2");
                        break;
                    case eUNITSTYLE.Bow:
                        PlaySfx("Hit_Onekill2");
                        break;
                }
                break;
            default:
                switch (_style)
                {
                    case eUNITSTYLE.Knight:
                        PlaySfx("Hit1");
                        break;
                    case eUNITSTYLE.Bow:
                        PlaySfx("Hit1");
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// A null unit is ignored; otherwise its unitStyle_ chooses the sound.
    /// </summary>
    public void PlayHitSfx(UnitData _info , eDAMAGETYPE _type)
    {
        if (_info == null)
        {
            return;
        }
        PlayHitSfx(_info.unitStyle_ , _type);
    }

    /// <summary>
    /// Maps a missile name to its hit sound; names not listed play nothing.
    /// </summary>
    public void PlayMissileSfx(string _name)
    {
        switch (_name)
        {
            case "Arrow_Knife":
            case "Arrow_Knife2":
            case "Arrow_Axe":
            case "Arrow_Axe2":
            case "Arrow_Axe3":
            case "Arrow_Axe4":
                AudioManager.Instance.PlaySfx("Hit_Knife");
                break;
            case "Arrow_Bow":
                AudioManager.Instance.PlaySfx("Hit_Knife2");
                break;
            case "Arrow_Bullet":
            case "Arrow_Bullet2":
                AudioManager.Instance.PlaySfx("Hit_Rifle");
                break;
            case "Arrow_Laser":
                AudioManager.Instance.PlaySfx("Hit_Laser");
                break;
            case "Arrow_Laser2":
            case "Arrow_Laser3":
                AudioManager.Instance.PlaySfx("Hit_Laser2");
                break;
        }
    }
}
