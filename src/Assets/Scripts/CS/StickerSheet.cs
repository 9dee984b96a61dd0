using UnityEngine;
using System;

//the basic sheet architecture of all stickers
[System.Serializable]
public class StickerSheet : MonoBehaviour
{
    //the one pref for all stickers (its a horizontal array)
    public string sheetName;
    //the corresponding variable for how many stickers (0, 1, 2) on there are in the sheet in one line
    public string numSheetName;
    //names of the stickers
    public string[] stickerName;
    //the texture for the stickers
    public Texture stickerTexture;
    //is this a pattern sheet (not used at the moment)
    public bool isPattern;
    //textures to represent a pattern (not used at the moment)
    public Texture[] patternTexture;
    public bool[] canColor;
    //whether or not the sticker is to be repeated along the y axis (one sticker -> many)
    public bool[] repeatY;
}
