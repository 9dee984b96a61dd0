/// <summary>
/// Picks a font for each of several custom styles in the shared skin based on screen height. It
/// does this in Awake, so the fonts are set before any OnGUI call on that frame draws with them. It
/// also moves the text of style 16 down in proportion to the height.
/// </summary>
[System.Serializable]
public class IRscreenSetup : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin skin;
    public UnityEngine.Font[] impactFont;
    public UnityEngine.Font[] founFont;
    public UnityEngine.Font[] teamFont;
    public UnityEngine.Font[] littleFont;

    public virtual void Awake()
    {
        // Screen.height / 320 is integer division before rounding. Heights 320 to 639 give index
        // 0, 640 to 959 give 1, and 960 to 1279 give 2. Each font array needs an entry at every
        // index that is reached.
        int fontIndex = UnityEngine.Mathf.RoundToInt(UnityEngine.Screen.height / 320) - 1;
        this.skin.customStyles[1].font = this.impactFont[fontIndex];
        this.skin.customStyles[2].font = this.impactFont[fontIndex];
        this.skin.customStyles[4].font = this.teamFont[fontIndex];
        this.skin.customStyles[7].font = this.founFont[fontIndex];
        this.skin.customStyles[8].font = this.founFont[fontIndex];
        this.skin.customStyles[9].font = this.founFont[fontIndex];
        this.skin.customStyles[10].font = this.impactFont[fontIndex];
        this.skin.customStyles[11].font = this.founFont[fontIndex];
        this.skin.customStyles[12].font = this.impactFont[fontIndex];
        this.skin.customStyles[13].font = this.founFont[fontIndex];
        this.skin.customStyles[14].font = this.impactFont[fontIndex];
        this.skin.customStyles[15].font = this.impactFont[fontIndex];
        this.skin.customStyles[16].font = this.teamFont[fontIndex];
        // Also integer division, so a height of 640 gives an offset of 20.
        float offsetVal = UnityEngine.Screen.height / 32;
        // contentOffset is a Vector2 struct, so the copy is changed and then assigned back.
        // Changing the returned value directly would not reach the style.
        UnityEngine.Vector2 styleOffset = this.skin.customStyles[16].contentOffset;
        styleOffset.y = offsetVal;
        this.skin.customStyles[16].contentOffset = styleOffset;
        this.skin.customStyles[17].font = this.littleFont[fontIndex];
    }
}
