/*
 * Scales a shared GUISkin to the screen height once, when the object wakes. Fonts are picked from
 * myFont by height band, and button, toggle, scrollbar and slider sizes are set as fractions of
 * Screen.height. Because the GUISkin asset itself is edited, every GUI that draws with this skin
 * sees the new values.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GUIsetup : MonoBehaviour
{
    public GUISkin skin;
    public Font[] myFont;

    public virtual void Awake()
    {
        // Screen.height/320 is integer division, so the band is floored before rounding: 640 gives
        // 2-1=1, and 1000 gives 3-1=2. Heights under 320 give -1, so myFont must hold at least
        // fontIndex+2 fonts.
        int fontIndex = Mathf.RoundToInt(Screen.height/320) - 1;
        this.skin.label.font = this.myFont[fontIndex];
        this.skin.textField.font = this.myFont[fontIndex];
        // The window and customStyles[8] take the next larger font, one index up.
        this.skin.window.font = this.myFont[fontIndex + 1];
        this.skin.customStyles[0].font = this.myFont[fontIndex];
        this.skin.customStyles[1].font = this.myFont[fontIndex];
        this.skin.customStyles[2].font = this.myFont[fontIndex];
        this.skin.customStyles[3].font = this.myFont[fontIndex];
        this.skin.customStyles[4].font = this.myFont[fontIndex];
        this.skin.customStyles[5].fixedWidth = Screen.height*0.09375f;
        this.skin.customStyles[5].fixedHeight = Screen.height*0.09375f;
        this.skin.customStyles[6].font = this.myFont[fontIndex];
        this.skin.customStyles[7].font = this.myFont[fontIndex];
        this.skin.customStyles[8].font = this.myFont[fontIndex + 1];
        this.skin.customStyles[14].font = this.myFont[fontIndex];
        this.skin.customStyles[16].font = this.myFont[fontIndex];
        this.skin.toggle.font = this.myFont[fontIndex];
        // contentOffset is a Vector2 struct, so it is copied, changed and assigned back.
        var toggleOffset = this.skin.toggle.contentOffset;
        toggleOffset.x = Screen.height*0.09375f;
        this.skin.toggle.contentOffset = toggleOffset;
        this.skin.toggle.fixedWidth = Screen.height*0.09375f;
        this.skin.toggle.fixedHeight = Screen.height*0.09375f;
        var windowOffset = this.skin.window.contentOffset;
        windowOffset.y = Screen.height*-0.078f;
        this.skin.window.contentOffset = windowOffset;
        this.skin.verticalScrollbar.fixedWidth = Screen.height*0.09375f;
        this.skin.verticalScrollbarThumb.fixedWidth = Screen.height*0.09375f;
        this.skin.verticalSlider.fixedWidth = Screen.height*0.04688f;
        this.skin.verticalSliderThumb.fixedWidth = Screen.height*0.078f;
        this.skin.verticalSliderThumb.fixedHeight = Screen.height*0.078f;
        // The cast truncates: 640*0.0156=9.984 becomes 9.
        this.skin.verticalSliderThumb.overflow.left = (int) (Screen.height*0.0156f);
        this.skin.verticalSliderThumb.overflow.right = (int) (Screen.height*-0.0156f);
    }

    public virtual void Main()
    {
    }
}
