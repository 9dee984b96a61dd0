/*
 * Draws the immediate-mode menu for choosing a car to paint, plus a saving notice, sizing its
 * buttons from bWidth and bHeight, an eighth of the screen's width and height. Awake lays out the
 * rectangles and reads the tips and network state, so it must run before OnGUI uses them. While
 * PScontrol.menuIndex is 0, thumbnails are loaded and nothing is capturing, OnGUI draws
 * navigation, zoom and tip buttons and a window filled by CarSelectWindow. promptingDelete
 * switches that window between browsing and a yes/no delete prompt. The tip cycle shares tipCount
 * and showTip between OnGUI and the ShowATip coroutine.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PSmenus : MonoBehaviour
{
    public GUISkin skin;
    public Texture fbTexture;
    public Texture twitterTexture;
    public Texture checkTexture;
    public bool promptingDelete;
    public bool canPost;
    public bool capturing;

    public bool[] didPost;
    public bool[] didTweet;
    public bool[] didSubmit;

    public bool tipsOn;
    public bool showTip;
    public bool canRate;
    public bool canSubmit;
    public bool submitting;

    public NetworkReachability internets;
    /// <summary>
    /// Shared counter: OnGUI adds deltaTime up to 15 between tips, and ShowATip resets it and adds
    /// up to 10 while a tip shows.
    /// </summary>
    public float tipCount;
    public int tipIndex;
    /// <summary>
    /// Integer division, so a 1024-pixel-wide screen gives 128 and a 1030-wide one also gives 128.
    /// </summary>
    public int bWidth;
    public int bHeight;
    /// <summary>
    /// OnGUI draws the car window only when this is 0; SponsorsMenu draws while it is 1 and its
    /// DONE button sets it back to 0.
    /// </summary>
    public int windowIndex;
    public Rect winRect;
    /// <summary>
    /// Awake writes into bRect, pRect and checkRect without creating them, so they must already
    /// hold at least 2, 3 and 2 elements.
    /// </summary>
    public Rect[] bRect;
    public Rect applyRect;
    public Rect sponsorRect;
    public Rect cancelRect;
    public Rect deleteRect;
    public Rect[] pRect;
    public Rect savingRect;
    public Rect fbRect;
    Rect tweetRect;
    public Rect logoRect;
    public Rect tipRect;
    public Rect tipBrect;
    public Rect zoomSliderRect;
    public Rect zoomLabelRect;
    public Texture zoomLabel;
    public Rect zoomRect;
    public Rect submitRect;
    public Rect[] checkRect;
    public GameObject LoadScreen;
    public GUITexture titlePlane;
    public GameObject paintPlane;

    public PScontrol PScontrol;
    public PSfileManager PSfileManager;
    public IAPloader IAPloader;
    public PScamControl PScamControl;
    public DetailControl DetailControl;
    SoundControl SoundControl;

    Rect postStatusRect;
    public bool hasNetwork;

    public string applyString;
    public string[] tipString;
    public string rateString;
    public string appLink;
    public string currentVersion;
    string shareString;
    string linkString;

    public int postTimer;
    public bool canTweet;
    public string tweetString;

    bool showPostCompleted;
    bool showPostFailed;
    bool showTweetCompleted;
    bool showTweetFailed;

    public virtual void Awake()
    {
        canPost = true;
        canTweet = true;

        hasNetwork = CheckNetwork();
        // FindWithTag returns null when no object has the tag, and the GetComponent call then
        // throws, so a "soundCTRL" object must exist in the scene.
        SoundControl = (SoundControl)GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl");

        // OnGUI runs once per GUI event, often more than once a frame, and adds deltaTime each
        // time. So starting at 5 means the first tip comes after 10 accumulated units, which can
        // be sooner than 10 seconds.
        tipCount = 5;

        bWidth = Screen.width / 8;
        bHeight = Screen.height / 8;

        //set up buttons
        bRect[0] = new Rect(bWidth * 0.25f, bHeight * 3.25f, bWidth, bHeight * 1.5f);
        // Mirrors bRect[0]: 6.75 + 1 leaves the same 0.25-wide margin on the right. With a
        // 768-high screen, bHeight is 96, so both arrows start at y 312 and are 144 tall.
        bRect[1] = new Rect(bWidth * 6.75f, bHeight * 3.25f, bWidth, bHeight * 1.5f);

        //set up app. ride menu buttons
        fbRect = new Rect(bWidth * 0.125f, bHeight * 0.9375f, bHeight * 1.125f, bHeight * 1.125f);
        
        // A small check badge over the share button's right side. Its x starts three quarters
        // across fbRect, and its side is a third of the button's (0.375 against 1.125 bHeight).
        checkRect[0] = new Rect(fbRect.x + fbRect.width * 0.75f, fbRect.y + fbRect.height * 0.25f,
            bHeight * 0.375f, bHeight * 0.375f);
        
        tweetRect = new Rect(bWidth * 0.125f, bHeight * 2.0625f, bHeight * 1.125f, bHeight * 1.125f);
       
        checkRect[1] = new Rect(tweetRect.x + tweetRect.width * 0.75f, tweetRect.y + tweetRect.height * 0.25f,
            bHeight * 0.375f, bHeight * 0.375f);

        submitRect = new Rect(bWidth * 0.125f, bHeight * 0.1875f, bWidth * 1.125f, bHeight * 1.125f);

        logoRect = new Rect(bWidth * 0.7f, 0, bWidth, bHeight * 1.125f);

        applyRect = new Rect(bWidth * 3.5f, bHeight * 0.1875f, bWidth, bHeight * 1.125f);
        cancelRect = new Rect(bWidth * 7.125f, bHeight * 0.1875f, bWidth * 0.75f, bHeight * 1.125f);
        deleteRect = new Rect(bWidth * 7.125f, bHeight * 0.9375f, bWidth * 0.75f, bHeight * 1.125f);


        // The tip strip and the tip and zoom buttons are placed by subtracting from Screen.height,
        // so they sit on the bottom edge at any resolution.
        tipRect = new Rect(bWidth * 1.25f, Screen.height - bHeight * 0.9375f, bWidth * 5.5f, bHeight * 0.9375f);
        tipBrect = new Rect(bWidth * 0.125f, Screen.height - bHeight * 1.3125f, bWidth * 0.75f, bHeight * 1.125f);
        zoomRect = new Rect(bWidth * 7, Screen.height - bHeight * 1.3125f, bWidth * 0.875f, bHeight * 1.125f);

        winRect = new Rect(0, bHeight, Screen.width, Screen.height * 0.875f);
        savingRect = new Rect(0, 0, Screen.width, bHeight * 5);

        pRect[0] = new Rect(0, 0, Screen.width, bHeight * 1.5f);
        pRect[1] = new Rect(bWidth * 2.5f, bHeight * 0.75f, bWidth, bHeight * 1.5f);
        pRect[2] = new Rect(bWidth * 4.5f, bHeight * 0.75f, bWidth, bHeight * 1.5f);

        // Right-aligned: with bHeight 96 the inset is 480 wide, starting 480 pixels from the right
        // edge. It is then hidden until enabled elsewhere.
        titlePlane.pixelInset = new Rect(Screen.width - bHeight * 5, 0, bHeight * 5, bHeight * 2.03125f);

        titlePlane.enabled = false;

        postStatusRect = new Rect(0, 0, Screen.width, Screen.height);

        // A missing key counts as tips on and is saved as 1; any stored value other than 0 also
        // means on.
        if (!PlayerPrefs.HasKey("tipsOn"))
        {
            tipsOn = true;
            PlayerPrefs.SetInt("tipsOn", 1);
        }
        else
        {
            if (PlayerPrefs.GetInt("tipsOn") == 0)
                tipsOn = false;
            else
                tipsOn = true;
        }

        shareString = "I just created a sweet ride in the Thunder Gun Pit Crew Titans game!";
        linkString = "http://www.facebook.com/ExamplePaintShopGame";
        tweetString = "Check out this sweet ride I created in @ExamplePaintShopGame! #ThunderGunPaintShop";

        // false refreshes rateString and canRate without opening the rating link.
        CheckInternet(false);
    }

    /// <summary>
    /// Any reachability other than NotReachable counts as network. This reflects only the device's
    /// connection state, not whether a server answers.
    /// </summary>
    public virtual bool CheckNetwork()
    {
        bool goodNetwork;
        if (Application.internetReachability == NetworkReachability.NotReachable)
            goodNetwork = false;
        else
            goodNetwork = true;

        return goodNetwork;
    }

    /// <summary>
    /// When unreachable, it only flashes the offline message and leaves canRate as it was.
    /// Otherwise canRate stays true until the "gotRatingDLC" key exists. doRate runs DoAppRating
    /// whatever the reachability.
    /// </summary>
    public virtual void CheckInternet(bool doRate)
    {
        internets = Application.internetReachability;

        if (internets == NetworkReachability.NotReachable) StartCoroutine(ShowRateString());
        else
        {
            rateString = "Rate PCT";
            if (!PlayerPrefs.HasKey("gotRatingDLC")) canRate = true;
            else canRate = false;
        }

        if(doRate) DoAppRating();
    }

    public virtual IEnumerator ShowRateString()
    {
        // Each call starts its own two-second timer that writes "Rate PCT" back when it ends.
        rateString = "No Internet Connection";
        yield return new WaitForSeconds(2.0f);
        rateString = "Rate PCT";
    }

    /// <summary>
    /// Disables the rate button, unlocks the reward through IAPloader, records currentVersion, and
    /// zeroes launchCount and promptDay before opening appLink.
    /// </summary>
    public virtual void DoAppRating()
    {
        canRate = false;
        IAPloader.UnlockContent("gotRatingDLC");
        PlayerPrefs.SetString("ratedVersion", currentVersion);
        PlayerPrefs.SetInt("hasRated", 1);
        PlayerPrefs.SetInt("launchCount", 0);
        PlayerPrefs.SetInt("promptDay", 0);
        Application.OpenURL(appLink);
    }

    public virtual void OnGUI()
    {
        //choose skin
        GUI.skin = skin;

        //*****************************************************
        //APP. RIDE MENU
        //*****************************************************
        if (PScontrol.menuIndex == 0 && PSfileManager.thumbsLoaded == true && !capturing)
        {
            // Hiding these buttons during the delete prompt leaves NO and YES as the only active
            // choices.
            if (!promptingDelete)
            {
                //make sure this doesn't appear as well when delete window is on
                if (GUI.Button(cancelRect, "MAIN MENU", skin.customStyles[1]))
                {
                    SoundControl.PlaySound(1);
                    StartCoroutine(DoLoad("MainMenu"));
                }

                // Disabling puts the camera back at local z -5.5 and deletes the AutoZoom key, so
                // a missing key means off; enabling sets only the flag and the key.
                if (PScamControl.zoomEnabled == true)
                {
                    if (GUI.Button(zoomRect, "Disable\nAuto\nZoom", skin.customStyles[1]))
                    {
                        PScamControl.zoomEnabled = false;
                        Vector3 temp = PScamControl.cam.transform.localPosition;
                        temp.z = -5.5f;
                        PScamControl.cam.transform.localPosition = temp;
                        PlayerPrefs.DeleteKey("AutoZoom");
                    }
                }
                else
                {
                    if (GUI.Button(zoomRect, "Enable\nAuto\nZoom", skin.customStyles[1]))
                    {
                        PScamControl.zoomEnabled = true;
                        PlayerPrefs.SetInt("AutoZoom", 1);
                    }
                }

                if (tipsOn == true)
                {
                    if (GUI.Button(tipBrect, "Hide Tips", skin.customStyles[1]))
                    {
                        SoundControl.PlaySound(1);
                        tipsOn = false;
                        PlayerPrefs.SetInt("tipsOn", 0);
                    }

                    //*****************************************************
                    //Tips for APP. RIDE
                    //*****************************************************
                    if (showTip)
                    {
                        GUI.Label(tipRect, "Tip: " + tipString[tipIndex], skin.customStyles[1]);
                    }
                    else
                    {
                        // Once the counter reaches 15, ShowATip starts with the next index. It
                        // sets showTip at once, so this branch stops starting coroutines while the
                        // tip shows.
                        if (tipCount >= 15) StartCoroutine(ShowATip(tipIndex + 1));
                        else tipCount += Time.deltaTime;
                    }
                }
                else
                {
                    if (GUI.Button(tipBrect, "Show Tips", skin.customStyles[1]))
                    {
                        SoundControl.PlaySound(0);
                        tipsOn = true;
                        PlayerPrefs.SetInt("tipsOn", 1);
                    }
                }
            }

            if (windowIndex == 0)
            {
                // carIndex is zero-based, so index 0 is titled "CAR 1". The window id equals
                // windowIndex, which is 0 here.
                if (!promptingDelete)
                        winRect = GUI.Window(windowIndex, winRect, CarSelectWindow, "CAR " + (PSfileManager.carIndex + 1));
                else
                        winRect = GUI.Window(windowIndex, winRect, CarSelectWindow, "Delete this paint job?");
            }
        }
        
        // Checked apart from the block above, so the saving label shows whatever the thumbnail or
        // capture state.
        if(PScontrol.menuIndex == 2)
            GUI.Label(savingRect, "SAVING...", skin.customStyles[8]);
    }

    #region Tips

    /// <summary>
    /// Wraps only on an exact match, so with 4 tips, 4 becomes 0. The coroutine yields each frame
    /// until tipCount passes 10, then leaves it there, so OnGUI needs only about 5 more to reach 15
    /// before the next tip.
    /// </summary>
    public virtual IEnumerator ShowATip(int nextTipIndex)
    {
        //advance to the next tip, wrapping around at the end
        if(nextTipIndex == tipString.Length)
            nextTipIndex = 0;
        tipIndex = nextTipIndex;
        tipCount = 0;
        showTip = true;
        while (showTip)
        {
            tipCount += Time.deltaTime;
            if (tipCount > 10)
                showTip = false;
            else
                yield return null;
        }
    }
    #endregion

    #region Windows

    /// <summary>
    /// Window callback, so its rects are relative to winRect. The arrows pass carIndex minus or
    /// plus one to ShowCar without clamping, leaving range handling to ShowCar.
    /// </summary>
    public virtual void CarSelectWindow(int windowID)
    {
        if (!promptingDelete)
        {
            if (GUI.Button(bRect[0], "", skin.customStyles[13]))
            {
                if (windowIndex == 0)
                {
                    SoundControl.PlaySound(1);
                    PSfileManager.ShowCar(PSfileManager.carIndex - 1);
                }
            }

            if (GUI.Button(bRect[1], "", skin.customStyles[12]))
            {
                if (windowIndex == 0)
                {
                    SoundControl.PlaySound(0);
                    PSfileManager.ShowCar(PSfileManager.carIndex + 1);
                }
            }

            // Only work-in-progress cars get a delete button, and the main button reads EDIT for
            // them or CREATE otherwise.
            if (PSfileManager.isWIP[PSfileManager.carIndex] == true)
            {
                applyString = "EDIT";
                if (GUI.Button(deleteRect, "", skin.customStyles[9]))
                {
                    SoundControl.PlaySound(0);
                    promptingDelete = true;
                }
            }
            else
            {
                applyString = "CREATE";
            }

            // Copies the camera's second bound rect, loads the car, and sets menuIndex to 1, so
            // this menu stops drawing on the next OnGUI.
            if (GUI.Button(applyRect, applyString, skin.customStyles[1]))
            {
                if (windowIndex == 0)
                {
                    SoundControl.PlaySound(0);
                    PScamControl.boundRect = PScamControl.bRect[1];
                    PSfileManager.LoadCar(PSfileManager.carIndex);
                    PScontrol.menuIndex = 1;
                }
            }
        }
        else
        {
            if (GUI.Button(pRect[1], "NO", skin.customStyles[1]))
            {
                SoundControl.PlaySound(1);
                promptingDelete = false;
            }
            if (windowIndex == 0)
            {
                if (GUI.Button(pRect[2], "YES", skin.customStyles[1]))
                {
                    SoundControl.PlaySound(0);
                    // Clearing the flag afterwards returns the window to browsing on the next
                    // frame.
                    PSfileManager.DeleteCar(PSfileManager.carIndex);
                    promptingDelete = false;
                }
            }
        }
    }

    #endregion

    #region Facebook/Tweet

    /// <summary>
    /// These social-network hooks have empty bodies in this class, so calling them does nothing.
    /// </summary>
    public virtual void CheckTwitterLogged() { }
    public virtual void WaitForTwitterLogin() { }
    public virtual void Tweet() { }
    public virtual void CheckFBsession() { }
    public virtual void CheckFBtoken() { }
    public virtual void WaitForFBLogin() { }
    public virtual void CheckPosts() { }
    public virtual void GetScreenshotOfCar(string socNet) { }
    public virtual void WaitForPost() { }
    public virtual void WaitForTweet() { }
    #endregion

    #region String Formatting

    //method to turn car index into proper string format
    public virtual string FormatNumber(int cNumber)
    {
        // 7 gives "7", 100 gives "00", and 105 gives a leading zero plus the remainder, "05".
        if (cNumber < 100) return (string.Empty + cNumber);
        if (cNumber > 100) return ("0" + (cNumber - 100));
        if (cNumber == 100) return ("00");
        return null;
    }
    #endregion

    #region Loading Methods

    /// <summary>
    /// Shows the load screen and sets menuIndex to 10, so neither OnGUI block draws. It yields
    /// whatever UnloadAllPacks returns before loading the named scene.
    /// </summary>
    public virtual IEnumerator DoLoad(string levString)
    {
        Instantiate(LoadScreen, new Vector3(0, 0, 2), Quaternion.identity);
        PScontrol.menuIndex = 10;
        var unloadComplete = IAPloader.UnloadAllPacks();
        yield return unloadComplete;
        Application.LoadLevel(levString);
    }
    #endregion

    public virtual void OnApplicationPause(bool didPause)
    {
    }
}
