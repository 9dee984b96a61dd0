/// <summary>
/// Shows up to 25 best times, each with a name, read from PlayerPrefs, in a window that can switch
/// between three record sets and that a touch drag can scroll. OnEnable calls ActivateRecords,
/// which sizes every rectangle in eighths of the screen and loads set 1 through GetRecords. Each of
/// the three buttons drawn by StandingsWindow stores its mode, swaps the window background and
/// calls GetRecords again. GetRecords fills timeString and nameString and sets timesCount, which is
/// the row count StandingsWindow draws, along with the scrollable height. Each frame, Update turns
/// drags inside scrollRect into a smoothed scrollPos.y and writes status text into IRmenuControl.
/// </summary>
[System.Serializable]
public class IRmenuStandings : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// The GUI scroll view and the easing in Update both write this offset, so a drag and a GUI
    /// scroll act on the same value.
    /// </summary>
    private UnityEngine.Vector2 scrollPos;
    public int timesCount;
    public UnityEngine.Rect indexRect;
    /// <summary>
    /// ActivateRecords fills one entry per index of timeRect.Length, and StandingsWindow reads the
    /// first timesCount entries, so this array must hold at least that many rows.
    /// </summary>
    public UnityEngine.Rect[] timeRect;
    /// <summary>
    /// Filled in the same loop as timeRect and indexed by the same row, so it needs at least as
    /// many entries as timeRect.
    /// </summary>
    public UnityEngine.Rect[] nameRect;
    public string[] timeString;
    public bool canUseGC;
    private bool isLocal;
    private UnityEngine.Rect gcRect;
    public int scopeIndex;
    public string[] nameString;
    /// <summary>
    /// Holds 1, 3 or 5, the same codes GetRecords accepts, and the same value is stored under the
    /// "pitStandingsMode" key.
    /// </summary>
    private int pitStandingsMode;
    public UnityEngine.Texture[] standingsModeTexture;
    public UnityEngine.GUISkin skin;
    public IRmenuControl IRmenuControl;
    private UnityEngine.Rect standingsWinRect;
    private UnityEngine.Rect outerWinRect;
    private UnityEngine.Rect innerWinRect;
    /// <summary>
    /// Screen-space area that Update tests touches against. Its x of 4.25 bWidth is the window's x
    /// (4 bWidth) plus the scroll view's x inside it (0.25 bWidth).
    /// </summary>
    private UnityEngine.Rect scrollRect;
    public int bWidth;
    public int bHeight;
    public UnityEngine.Texture gcTexture;
    private UnityEngine.Rect pitRect;
    private float nameRectX;
    public UnityEngine.GUIContent timeContent;
    public string modeString;
    /// <summary>
    /// One counter shared by the loops in several methods. Each method sets it to 0 before its
    /// loop.
    /// </summary>
    private int i;
    private UnityEngine.Touch touch;
    private int count;
    private bool selected;
    private bool dragging;
    private bool switched;
    private float scrollStart;
    private float scrollTarget;
    private float touchDelta;
    private float touchStart;
    private bool gcAvailable;
    private bool pAuth;
    public bool hasNetwork;

    public virtual void OnEnable()
    {
        ActivateRecords();
    }
    
    
    public virtual void OnGUI()
    {
        UnityEngine.GUI.skin = this.skin;
        if (this.skin != null)
        {
            // The window is drawn only while the menu control allows it. The returned rect is
            // stored so that the window keeps its position between frames.
            if (this.IRmenuControl.menuCanDisplay)
            {
                this.standingsWinRect = UnityEngine.GUI.Window(1, this.standingsWinRect, new UnityEngine.GUI.WindowFunction(this.StandingsWindow), string.Empty);
            }
        }
    }
    
    
    public virtual void StandingsWindow(int mID)
    {
        // The three mode buttons reuse pitRect and change only x, at 0, bWidth and 2 bWidth. The
        // buttons have no labels; the window background texture shows which set is active.
        this.pitRect.x = 0;
        if (UnityEngine.GUI.Button(this.pitRect, string.Empty))
        {
            this.pitStandingsMode = 1;
            // The choice is saved, but ActivateRecords always starts at mode 1 without reading
            // this key.
            UnityEngine.PlayerPrefs.SetInt("pitStandingsMode", 1);
            // Background textures 0, 1 and 2 belong to modes 1, 3 and 5.
            this.skin.window.normal.background = (UnityEngine.Texture2D)this.standingsModeTexture[0];
            this.GetRecords(1);
        }
        this.pitRect.x = this.bWidth;
        if (UnityEngine.GUI.Button(this.pitRect, string.Empty))
        {
            this.pitStandingsMode = 3;
            UnityEngine.PlayerPrefs.SetInt("pitStandingsMode", 3);
            this.skin.window.normal.background = (UnityEngine.Texture2D)this.standingsModeTexture[1];
            this.GetRecords(3);
        }
        this.pitRect.x = (this.bWidth * 2);
        if (UnityEngine.GUI.Button(this.pitRect, string.Empty))
        {
            this.pitStandingsMode = 5;
            UnityEngine.PlayerPrefs.SetInt("pitStandingsMode", 5);
            this.skin.window.normal.background = (UnityEngine.Texture2D)this.standingsModeTexture[2];
            this.GetRecords(5);
        }
        this.scrollPos = UnityEngine.GUI.BeginScrollView(this.outerWinRect, this.scrollPos, this.innerWinRect, false, false);
        this.i = 0;
        while (this.i < this.timesCount)
        {
            // Rows are half a button height apart. With bHeight 80, row 3 sits at y 120. The
            // precomputed nameRect and timeRect entries use the same spacing.
            this.indexRect.y = (this.bHeight * 0.5f) * this.i;
            // Rank labels start at 1 while the arrays start at 0.
            UnityEngine.GUI.Label(this.indexRect, (this.i + 1) + ":", this.skin.customStyles[8]);
            UnityEngine.GUI.Label(this.nameRect[this.i], this.nameString[this.i], this.skin.customStyles[7]);
            UnityEngine.GUI.Label(this.timeRect[this.i], this.timeString[this.i], this.skin.customStyles[7]);
            this.i = (this.i + 1);
        }
        UnityEngine.GUI.EndScrollView();
    }
    
    
    public virtual void ActivateRecords()
    {
        this.timeString = new string[25];
        this.nameString = new string[25];
        this.pitStandingsMode = 1;
        // Integer division, so a 960x640 screen gives bWidth 120 and bHeight 80.
        this.bWidth = UnityEngine.Screen.width / 8;
        this.bHeight = UnityEngine.Screen.height / 8;
        this.timeContent.text = "0:00:000";
        // Names start after the width of the sample time "0:00:000" in style 7, plus half a
        // button, so they begin past that time's width.
        this.nameRectX = this.skin.customStyles[7].CalcSize(this.timeContent).x + (this.bWidth / 2);
        // The window covers the right half of the screen, from x 4 bWidth with width 4 bWidth, at
        // full height.
        this.standingsWinRect = new UnityEngine.Rect(this.bWidth * 4, 0, this.bWidth * 4, UnityEngine.Screen.height);
        this.outerWinRect = new UnityEngine.Rect(this.bWidth * .25f, this.bHeight, this.bWidth * 3, this.bHeight * 6);
        // The starting height of 12.5 bHeight equals 25 rows of half a bHeight each. GetRecords at
        // the end of this method replaces it.
        this.innerWinRect = new UnityEngine.Rect(0, 0, this.bWidth * 3, this.bHeight * 12.5f);
        this.scrollRect = new UnityEngine.Rect(this.bWidth * 4.25f, this.bHeight, this.bWidth * 3, this.bHeight * 6);
        this.skin.window.normal.background = (UnityEngine.Texture2D)this.standingsModeTexture[0];
        this.gcRect = new UnityEngine.Rect(this.outerWinRect.x + this.outerWinRect.width, this.bHeight, this.bHeight * 0.75f, this.bHeight * 0.75f);
        this.i = 0;
        while (this.i < this.timeRect.Length)
        {
            this.timeRect[this.i] = new UnityEngine.Rect(this.bWidth * 0.5f, (this.bHeight / 2) * this.i, 0, this.bHeight / 2);
            this.nameRect[this.i] = new UnityEngine.Rect((this.bWidth * 0.5f) + this.nameRectX, (this.bHeight / 2) * this.i, this.bWidth * 4, this.bHeight / 2);
            this.i = (this.i + 1);
        }
        this.indexRect = new UnityEngine.Rect(this.bWidth * 0.125f, 0, this.bWidth / 4, this.bHeight * 0.5f);
        this.pitRect = new UnityEngine.Rect(0, 0, this.bWidth, this.bHeight);
        // This call has to come last because GetRecords needs the string arrays and bHeight set
        // above.
        this.GetRecords(1);
    }
    
    
    /// <summary>
    /// Picks a key prefix for the mode: empty for 1, "threePit_" for 3, "fivePit_" for 5. Any other
    /// value keeps the previous prefix. It then reads "&lt;prefix&gt;ftime&lt;n&gt;" and
    /// "&lt;prefix&gt;nameString&lt;n&gt;" for each slot.
    /// </summary>
    public virtual void GetRecords(int modeIndex)
    {
        // Ensures timesCount is set only at the first empty slot.
        bool foundNull = false;
        if (modeIndex == 1)
        {
            this.modeString = string.Empty;
        }
        else
        {
            if (modeIndex == 3)
            {
                this.modeString = "threePit_";
            }
            else
            {
                if (modeIndex == 5)
                {
                    this.modeString = "fivePit_";
                }
            }
        }
        // Starts at the full length and stays there if every slot holds a time.
        this.timesCount = this.timeString.Length;
        this.i = 0;
        while (this.i < this.timeString.Length)
        {
            float new_time = UnityEngine.PlayerPrefs.GetFloat(this.modeString + "ftime" + this.i);
            // Only a time above 0 counts as a record. PlayerPrefs.GetFloat returns 0 for a missing
            // key, so missing slots fall through to the empty case.
            if (!(new_time <= 0))
            {
                this.timeString[this.i] = this.outReadableTime(new_time);
                this.nameString[this.i] = UnityEngine.PlayerPrefs.GetString(this.modeString + "nameString" + this.i);
                this.i = (this.i + 1);
                continue;
            }
            // Example: slots 0 to 2 have times, slot 3 is 0 and slot 4 has a time. timesCount
            // becomes 3, so slot 4 is formatted but never drawn.
            if (!foundNull)
            {
                this.timesCount = this.i;
            }
            foundNull = true;
            this.timeString[this.i] = string.Empty;
            this.nameString[this.i] = string.Empty;
            this.i = (this.i + 1);
        }
        // Scroll content height is half a bHeight per shown row. With bHeight 80 and 3 rows, that
        // gives 120.
        this.innerWinRect.height = (this.bHeight / 2) * this.timesCount;
    }
    
    
    /// <summary>
    /// Deletes the time keys for slots 0 to 24 in all three sets. Name keys stay, but GetRecords
    /// treats a slot with no time as empty, so those names are no longer shown.
    /// </summary>
    public virtual void ResetRecords()
    {
        this.i = 0;
        while (this.i < 25)
        {
            UnityEngine.PlayerPrefs.DeleteKey("ftime" + this.i);
            UnityEngine.PlayerPrefs.DeleteKey("threePit_ftime" + this.i);
            UnityEngine.PlayerPrefs.DeleteKey("fivePit_ftime" + this.i);
            this.i = (this.i + 1);
        }
    }
    
    
    /// <summary>
    /// Update calls this once no fingers remain. scrollTarget is left as it is, so the list keeps
    /// easing to where the drag left it.
    /// </summary>
    public virtual void Reset()
    {
        this.dragging = false;
        this.touchDelta = 0;
    }
    
    
    public virtual void Update()
    {
        this.count = UnityEngine.Input.touchCount;
        if (this.count == 0)
        {
            if (this.dragging)
            {
                this.Reset();
            }
        }
        this.i = 0;
        while (this.i < this.count)
        {
            this.touch = UnityEngine.Input.GetTouch(this.i);
            // A touch that begins inside scrollRect sets the anchor for the drag: the finger's y
            // and the current scroll offset.
            if (this.touch.phase == UnityEngine.TouchPhase.Began)
            {
                if (this.scrollRect.Contains(this.touch.position))
                {
                    this.touchStart = this.touch.position.y;
                    this.touchDelta = 0;
                    this.scrollStart = this.scrollPos.y;
                }
            }
            if (this.touch.phase == UnityEngine.TouchPhase.Moved || this.touch.phase == UnityEngine.TouchPhase.Stationary)
            {
                if (this.scrollRect.Contains(this.touch.position))
                {
                    // Travel is measured from the anchor. Moves outside scrollRect leave the last
                    // delta unchanged.
                    this.touchDelta = (this.touch.position.y - this.touchStart);
                    this.dragging = true;
                }
            }
            this.i = (this.i + 1);
        }
        if (this.dragging)
        {
            // Example: scrollStart 40 and a finger that has risen 60 px give 40 + 90 = 130, then
            // clamped between 0 and the content height.
            this.scrollTarget = UnityEngine.Mathf.Clamp(this.scrollStart + (this.touchDelta * 1.5f), 0, this.innerWinRect.height);
        }
        // Eases toward the target. At 60 fps, t is about 0.13, so each frame covers roughly 13% of
        // the remaining distance.
        this.scrollPos.y = UnityEngine.Mathf.Lerp(this.scrollPos.y, this.scrollTarget, UnityEngine.Time.deltaTime * 8);
        // This text is overwritten every frame.
        this.IRmenuControl.totalRaceTimeText.text = "0:00:000";
        // Any reachability other than NotReachable, carrier or local network, takes this branch.
        if (this.CheckNetwork())
        {
            this.hasNetwork = true;
            if (this.isLocal)
            {
                this.IRmenuControl.gcMessageText.text = "Game Center Disabled";
            }
            else
            {
                this.IRmenuControl.gcMessageText.text = "Game Center Authentication";
                this.CheckGCsession();
            }
        }
        else
        {
            this.IRmenuControl.gcMessageText.text = "Game Center Unavailable";
        }
    }
    
    
    /// <summary>
    /// Has an empty body, so the authentication branch in Update only sets the message text.
    /// </summary>
    public virtual void CheckGCsession()
    {
    }
    
    
    public virtual bool CheckNetwork()
    {
        return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
    }
    
    
    /// <summary>
    /// Formats seconds as minutes:seconds:milliseconds, with only two fraction digits once minutes
    /// reach 10. Example: 83.4567 becomes whole 83, min 1, sec 23, fraction 456, giving "1:23:456".
    /// Example: 605.25 gives "10:05:25".
    /// </summary>
    public virtual string outReadableTime(float fl_time_fp)
    {
        float float_time;
        float min_fl;
        float sec_fl;
        float ms_fl;
        string sec_st = null;
        string ms_st = null;
        // Whole seconds. The fraction is taken from the input minus this value in each branch
        // below.
        float_time = UnityEngine.Mathf.FloorToInt(fl_time_fp);
        min_fl = UnityEngine.Mathf.FloorToInt(float_time / 60);
        sec_fl = float_time - (min_fl * 60);
        // Seconds below 10 get a leading zero, so 5 becomes "05".
        if (!(sec_fl >= 10))
        {
            sec_st = "0" + sec_fl;
        }
        else
        {
            sec_st = string.Empty + sec_fl;
        }
        if (!(min_fl >= 10))
        {
            // Three fraction digits, padded to "00x" or "0xx". A value of 1000 or more is written
            // as "000".
            ms_fl = UnityEngine.Mathf.FloorToInt((fl_time_fp - float_time) * 1000);
            if (!(ms_fl >= 10))
            {
                ms_st = "00" + ms_fl;
            }
            else
            {
                if (!(ms_fl >= 100))
                {
                    ms_st = "0" + ms_fl;
                }
                else
                {
                    if (!(ms_fl < 1000))
                    {
                        ms_st = "000";
                    }
                    else
                    {
                        ms_st = string.Empty + ms_fl;
                    }
                }
            }
        }
        else
        {
            // Hundredths only, padded to two digits. A value of 100 or more is written as "00".
            ms_fl = UnityEngine.Mathf.FloorToInt((fl_time_fp - float_time) * 100);
            if (!(ms_fl >= 10))
            {
                ms_st = "0" + ms_fl;
            }
            else
            {
                if (!(ms_fl < 100))
                {
                    ms_st = "00";
                }
                else
                {
                    ms_st = string.Empty + ms_fl;
                }
            }
        }
        return string.Empty + min_fl + ":" + sec_st + ":" + ms_st;
    }
}
