/*
 * Scene object whose sprite can be swapped and resized to the sprite's native size.
 */
using UnityEngine;

public class cLeaf : cBaseObject
{
    public void SetSrpite(string _name)
    {
        if(spriteObj_)
        {
            spriteObj_.spriteName = _name;
            spriteObj_.MakePixelPerfect();
        }
    }
}
