/*
 * Shows a warning texture and fades it out. Awake loads three textures, and their list positions
 * are the eEMERGENCYTYPE values used to index them. SetEmergencyType shows the panel, sets the
 * texture at full alpha and starts the fade, and Update lowers alpha until it reaches zero, then
 * hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class uGameEmergency : uBase
{

	[SerializeField]
	private UITexture texture_;

    private bool isAlphaStart_ = false;
    private List<Texture2D> textList_ = new List<Texture2D>();

    #region Functions

    protected override void Awake()
    {
        base.Awake();

        textList_.Add(ResourcesManager.Instance.GetTexture(eRES_TEXTUREID.Tex_Emergency));
        textList_.Add(ResourcesManager.Instance.GetTexture(eRES_TEXTUREID.Tex_Critical));
        textList_.Add(ResourcesManager.Instance.GetTexture(eRES_TEXTUREID.Tex_Point));

    }

    private void Update()
    {
        if(isAlphaStart_)
        {
            // Alpha drops by one per second, so a fade from 1 to 0 takes about one second.
            texture_.alpha -= Time.deltaTime;
            if(texture_.alpha <= 0)
            {
                Hide();
            }
        }
    }
	
    /// <summary>
    /// Sets the type of the emergency.
    /// </summary>
    /// <param name="_type">Type.</param>
    public void SetEmergencyType(eEMERGENCYTYPE _type)
    {
        Show(); 

        int iType = (int)(_type);
        // An index past the list, or a null texture, leaves the panel shown with no fade started.
        if(textList_.Count > iType)
        {
            Texture2D tex = textList_[(int)_type];

            if (tex == null)
                return;

            texture_.alpha = 1;
            texture_.mainTexture = tex;
            isAlphaStart_ = true;
        }

    }


    #endregion
}
