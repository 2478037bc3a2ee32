/*
 * Loads atlases, textures and fonts from Resources once in Awake and hands them out by key or by
 * enum index. The static instance is set in Awake and cleared in OnDestroy, which also drops every
 * reference and unloads unused assets. Each getter returns null when nothing matches.
 */
using UnityEngine;

using System.Collections.Generic;

public class ResourcesManager : MonoBehaviour
{
    /// <summary>
    /// Set directly in Awake, not through nMonoSingleton, so a later instance's Awake replaces it.
    /// </summary>
    static ResourcesManager instance_ = null;

    /// <summary> 아틀라스 </summary>
    Dictionary<string, List<UIAtlas>> atlasDic_ = new Dictionary<string, List<UIAtlas>>();
    /// <summary> 라지 텍스처 </summary>
    List<Texture2D> textList_ = new List<Texture2D>();
    /// <summary> 폰트 </summary>
    List<Font> fontList_ = new List<Font>();

    #region MonoBehaviour Function Method
    void Awake()
    {
        instance_ = this;        

        // 아틀라스!!!!! ================================================================
        LoadAtlas("Unit", "Unit");
        // Several atlases share the "Unit" key; GetAtlas searches them in load order.
        LoadAtlas("Unit", "Enemy");
        LoadAtlas("Unit", "Enemy2");
        LoadAtlas("Unit", "Boss");
        LoadAtlas("Item", "Item");
        LoadAtlas("Icon", "Icon");
        LoadAtlas("Effect", "Effect");
        LoadAtlas("Artifact", "Artifact");

        // 이미지 !! ==================================================================
        LoadTexture("Cam_Critical");
        LoadTexture("Cam_Death");
        LoadTexture("Cam_Point");

        // 폰트!! =======================================================================
        LoadFont("Moris");      // 내부 폰트에 대한 정보
        // Fonts work the same way: the list position is the eRES_FONTID value, so the order here
        // must match that enum.
        LoadFont("Roboto-Medium");
    }

    void OnDestroy()
    {
        instance_ = null;
        atlasDic_.Clear();
        textList_.Clear();
        fontList_.Clear();

        // Runs after the lists are cleared, so these assets are no longer referenced and can be
        // freed.
        Resources.UnloadUnusedAssets();
    }
    #endregion


    #region Get
    /// <summary> 싱글톤 인스턴스 </summary>
    public static ResourcesManager Instance { get { return instance_; } }
    #endregion


    #region Load
    void LoadAtlas(string _key, string _path)
    {
        UIAtlas atlas = Resources.Load<UIAtlas>("Atlas/" + _path);
        if (atlas)
        {
            // A key's list is created on first use; repeated loads of the same atlas are not added
            // twice.
            if (!atlasDic_.ContainsKey(_key)) atlasDic_[_key] = new List<UIAtlas>();
            List<UIAtlas> list = atlasDic_[_key];
            if (!list.Contains(atlas)) list.Add(atlas);
        }
    }

    void LoadTexture(string _path)
    {
        Texture2D text = Resources.Load<Texture2D>("Texture/" + _path);
        // Falls back to the Resources root when the Texture folder has no match.
        if (text == null) text = Resources.Load<Texture2D>(_path);

        if (text)
        {
            if (!textList_.Contains(text)) textList_.Add(text);
        }
    }

    void LoadFont(string _path)
    {
        Font font = Resources.Load<Font>("Font/" + _path);
        if (font)
        {
            if (!fontList_.Contains(font)) fontList_.Add(font);
        }
    }
    #endregion


    #region 이미지를 불러오는 메소드
    List<UIAtlas> GetAtlasList(string _key)
    {
        if (atlasDic_.ContainsKey(_key))
            return atlasDic_[_key];
        return null;
    }

    public UIAtlas GetAtlas(string _key, string _spriteName)
    {
        List<UIAtlas> list = GetAtlasList(_key);

        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Returns the first atlas in the key's list that contains the sprite.
                if (list[i].GetSprite(_spriteName) != null)
                    return list[i];
            }
        }

        return null;
    }

    public Texture2D GetTexture(eRES_TEXTUREID _id)
    {
        // The enum value is used directly as the list index; past the end, null is returned.
        if ((int)_id < textList_.Count)
            return textList_[(int)_id];
        return null;
    }

    public Font GetFont(eRES_FONTID _id)
    {
        if ((int)_id < fontList_.Count)
            return fontList_[(int)_id];
        return null;
    }

    public Font GetLanguageFont()
    {
        // Only Korea and English map to a font; any other language, including MAX, returns null.
        switch (nMonoSingleton<GameSystem>.Instance.GameLANGUAGE)
        {
            case eGAMELANGUAGE.Korea: return GetFont(eRES_FONTID.font_Moris);
            case eGAMELANGUAGE.English: return GetFont(eRES_FONTID.font_Fritz);
            default: break;
        }
        return null;
    }
    #endregion
}
