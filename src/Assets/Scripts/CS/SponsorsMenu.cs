/*
 * Lists sponsor schemes whose names are stored in PlayerPrefs keys "scheme_<n>_name" and previews
 * the selected one from a PNG file. GetSchemeNames rebuilds schemeName and hasScheme from those
 * keys, then ShowScheme starts LoadSchemePreview for the current index. CopyScheme and
 * DeleteScheme change the keys and call GetSchemeNames again. OnGUI draws only while
 * PSmenus.windowIndex is 1, and menuIndex chooses between the options row (0) and a delete
 * confirmation window (1); StartEditScheme sets it to 2.
 */
using UnityEngine;
using System.IO;
using System.Collections;

[System.Serializable]
public class SponsorsMenu : MonoBehaviour
{
    public GUISkin skin;

    public int bWidth;
    public int menuIndex;
    public int schemeIndex;
    public bool schemesLoaded;
    public bool[] hasScheme;
    public bool schemeOptionsShown;
    public bool canCopy;

    public Rect winRect;
    public Rect innerWinRect;
    public Rect outerWinRect;
    public Rect myLogosRect;
    public Rect doneRect;
    public Rect schemeRect;
    public Rect[] schemeOptionsRect;
    public Rect noRect;
    public Rect yesRect;
    public Vector2 scrollPos;

    public string winString;
    public string[] schemeName;

    public GameObject schemePlane;
    public Material schemeMaterial;

    public PSmenus PSmenus;

    public virtual void Awake()
    {
        // Only the width eighth is used, for heights too. With 1024 pixels it is 128, so winRect
        // starts 64 down.
        bWidth = Screen.width / 8;

        // Its height is Screen.height minus the same integer half bWidth used for y, so the window
        // reaches the bottom edge.
        winRect = new Rect(bWidth * 0.25f, bWidth / 2, bWidth * 7.5f, Screen.height - bWidth / 2);

        outerWinRect = new Rect(bWidth / 4, bWidth / 4, bWidth * 2, 
            Screen.height - bWidth * 1.5f);
        innerWinRect = new Rect(0, 0, bWidth, bWidth * 7.5f);

        // Three 0.75-bWidth squares side by side from x 2.25 bWidth; OnGUI sets their y each
        // frame.
        schemeOptionsRect[0] = new Rect(bWidth * 2.25f, 0, bWidth * 0.75f, bWidth * 0.75f);
        schemeOptionsRect[1] = new Rect(bWidth * 3, 0, bWidth * 0.75f, bWidth * 0.75f);
        schemeOptionsRect[2] = new Rect(bWidth * 3.75f, 0, bWidth * 0.75f, bWidth * 0.75f);

        noRect = new Rect(bWidth, bWidth / 4, bWidth, bWidth * 0.75f);
        yesRect = new Rect(bWidth * 2.5f, bWidth / 4, bWidth, bWidth * 0.75f);
    }

    /// <summary>
    /// A slot without a saved name gets "SCHEME n", numbered from 1, and hasScheme false. hasScheme
    /// must be at least as long as schemeName.
    /// </summary>
    public virtual void GetSchemeNames()
    {
        for (int s = 0; s < schemeName.Length; s++)
        {
            if (PlayerPrefs.HasKey("scheme_" + s + "_name"))
            {
                schemeName[s] = PlayerPrefs.GetString("scheme_" + s + "_name");
                hasScheme[s] = true;
            }
            else
            {
                schemeName[s] = "SCHEME " + (s + 1);
                hasScheme[s] = false;
            }
        }
        ShowScheme(schemeIndex);
    }

    /// <summary>
    /// Wraps one step only: -1 becomes the last index and Length becomes 0.
    /// </summary>
    public virtual void ShowScheme(int nextScheme)
    {
        if (nextScheme < 0) nextScheme = schemeName.Length - 1;
        else
        if (nextScheme >= schemeName.Length) nextScheme = 0;

        schemeIndex = nextScheme;

        StartCoroutine(LoadSchemePreview(schemeIndex, schemeName[schemeIndex]));
    }

    public virtual IEnumerator LoadSchemePreview(int schIndex, string schName)
    {
        Texture scheme = null;
        string schemePath = null;
        //load scheme preview
        if (schName != string.Empty)
        {
            schemePlane.renderer.enabled = false;
            schemePath = Application.dataPath;
            if (!Application.isEditor)
                schemePath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "Documents/sponsorScheme_" + schName + ".png");
            else
                schemePath = schemePath + "/CustomCars/sponsorScheme_" + schName + ".png";

            WWW imageToLoadPath = new WWW("file://" + schemePath);
            yield return imageToLoadPath;

            // LoadImageIntoTexture resizes this texture to the loaded image. On error it is
            // destroyed and scheme stays null, so the material ends up with no texture.
            Texture2D tex = new Texture2D(512, 512, TextureFormat.PVRTC_RGB4, false);

            // Load texture from the var using LoadImageIntoTexture method
            if (imageToLoadPath.error != null)
            {
                hasScheme[schIndex] = false;
                Destroy(tex);
            }
            else
            {
                hasScheme[schIndex] = true;
                imageToLoadPath.LoadImageIntoTexture(tex);

                scheme = tex;
                schemePlane.renderer.enabled = true;
            }
            imageToLoadPath.Dispose();
            imageToLoadPath = null;

            // Destroying the previous preview before assigning the new one keeps repeated loads
            // from piling up textures.
            Destroy(schemeMaterial.mainTexture);
            schemeMaterial.mainTexture = scheme;
        }
        else
        {
            schemePlane.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Drops the preview reference without destroying it and loads data only for an existing
    /// scheme. LoadScheme's body is empty in this class.
    /// </summary>
    public virtual void StartEditScheme(int schIndex)
    {
        schemeMaterial.mainTexture = null;
        if (hasScheme[schIndex])
            LoadScheme(schemeName[schIndex]);
        menuIndex = 2;
    }

    public virtual void LoadScheme(string schemeToLoad)
    {
    }

    /// <summary>
    /// The name goes into the first slot without a key. For example, copying "Red" with slots 0 and
    /// 1 taken writes "Red Copy" to slot 2. If all slots are taken, nothing is written.
    /// </summary>
    public virtual void CopyScheme()
    {
        for (int s = 0; s < schemeName.Length; s++)
        {
            if (!PlayerPrefs.HasKey("scheme_" + s + "_name"))
            {
                PlayerPrefs.SetString("scheme_" + s + "_name", schemeName[schemeIndex] + " Copy");
                break;
            }
        }
        GetSchemeNames();
    }

    /// <summary>
    /// Removes only the name key, so the slot reads back as "SCHEME n" with hasScheme false.
    /// </summary>
    public virtual void DeleteScheme()
    {
        PlayerPrefs.DeleteKey("scheme_" + schemeIndex + "_name");
        GetSchemeNames();
    }

    public virtual void OnGUI()
    {
        GUI.skin = skin;

        if (PSmenus.windowIndex == 1)
        {
            if(menuIndex == 0)
            {
                if (schemeOptionsShown)
                {
                    int optHeight;
                    // The row follows the selected scheme: a quarter bWidth plus 0.75 bWidth per
                    // index, minus the scroll. With bWidth 128, index 2 and no scroll, that is 32
                    // + 192 = 224.
                    optHeight = (int)(bWidth / 4 + bWidth * 0.75f * (schemeIndex) - scrollPos.y);

                    // Hides the options when the row scrolls above 0 or below 4 bWidth.
                    if (optHeight > 0 && optHeight < bWidth * 4)
                    {
                        schemeOptionsRect[0].y = optHeight;
                        schemeOptionsRect[1].y = optHeight;
                        schemeOptionsRect[2].y = optHeight;
                        	
                        if (GUI.Button(schemeOptionsRect[0], "EDIT", skin.customStyles[1]))
                        {
                            StartEditScheme(schemeIndex);
                        }
                        
                        // Copy and delete need an existing scheme, and copy also needs canCopy.
                        if (hasScheme[schemeIndex])
                        {
                            if (canCopy && GUI.Button(schemeOptionsRect[1], "COPY", skin.customStyles[1]))
                            {
                                CopyScheme();
                            }
                            if (GUI.Button(schemeOptionsRect[2], "", skin.customStyles[9]))
                            {
                                // Opens the confirmation window instead of deleting at once.
                                menuIndex = 1;
                            }
                        }
                    }
                }

                if(GUI.Button(doneRect, "DONE", skin.customStyles[1]))
                {
                    PSmenus.windowIndex = 0;
                }
            }

            if (menuIndex == 1)
            {
                // Window id 1 matches the check in DoMyWindow.
                winRect = GUI.Window(1, winRect, DoMyWindow, winString);
            }
        }
    }

    /// <summary>
    /// winString is set during the window's own draw, so GUI.Window receives the new title on its
    /// next call. Both answers clear the title and return to menuIndex 0, and YES then deletes the
    /// selected scheme.
    /// </summary>
    public virtual void DoMyWindow(int windowID)
    {
        if (windowID == 1)
        {
            winString = "Delete " + schemeName[schemeIndex] + "?";
           if (GUI.Button(noRect, "NO", skin.customStyles[1]))
           {
               winString = string.Empty;
               menuIndex = 0;
           }
           
           if (GUI.Button(yesRect, "YES", skin.customStyles[1]))
           {
               winString = string.Empty;
               menuIndex = 0;
               DeleteScheme();
           }
        }
    }
}
