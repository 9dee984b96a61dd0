/*
 * Fills DetailPicker's sticker-sheet slots and NumberPicker's number-sheet slots from built-in
 * sheets, unlockable sheets and downloaded asset bundles. PlayerPrefs keeps each sheet in the same
 * slot across runs. Start calls CheckDetailSheets, which reserves the slots of built-in sheets,
 * applies two unlock keys, then starts the CheckBundles coroutine. That coroutine loads each
 * bundle named under a DLC_<i> key in turn, and LoadBundleContents passes each entry to
 * LoadStickerSheet or LoadNumberSheet. A reservation is a loadSheet_<i> or numSheet_<i> key
 * holding a name, plus a key named after the sheet holding its slot index.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class IAPloader : MonoBehaviour
{
    public int stickerSheetCount;
    public int numberSheetCount;
    public int loadSheetIndex;
    public bool[] loadedUnlocked;
    public int lastSheetID;
    public int lastNumSheetID;
    public int bundleCount;
    public AssetBundle[] loadedBundles;
    public GameObject[] mySheet;
    public StickerSheet[] StickerSheet;
    public StickerSheet[] UnlockSheet;
    public Texture[] setSheet;
    public GameObject sheetPFB;
    public DetailPicker DetailPicker;
    public NumberPicker NumberPicker;

    public virtual void Start()
    {
        this.CheckDetailSheets();
    }

    /// <summary>
    /// DetailPicker.StickerSheet needs at least 20 entries. A name is written only when the key is
    /// missing, so the first name recorded for a slot is kept.
    /// </summary>
    public virtual void CheckDetailSheets()
    {
        this.stickerSheetCount = 0;
        for (int i = 0; i < 20; i++)
        {
            if (this.DetailPicker.StickerSheet[i] != null)
            {
                if (!PlayerPrefs.HasKey("loadSheet_" + i))
                {
                    PlayerPrefs.SetString("loadSheet_" + i, this.DetailPicker.StickerSheet[i].sheetName);
                }
            }
        }
        this.LoadUnlockedContent("gotRatingDLC");
        this.LoadUnlockedContent("gotFBuploadDLC");
        this.StartCoroutine(this.CheckBundles());
    }

    /// <summary>
    /// The stored int is the slot index chosen by UnlockContent. The rating unlock fills it with
    /// UnlockSheet[0] and the upload unlock with UnlockSheet[1]. Unknown or unset keys change
    /// nothing, but the sheet count is still refreshed.
    /// </summary>
    public virtual void LoadUnlockedContent(String unlockPrefString)
    {
        if (PlayerPrefs.HasKey(unlockPrefString))
        {
            if (unlockPrefString == "gotRatingDLC")
            {
                int j = PlayerPrefs.GetInt(unlockPrefString);
                this.DetailPicker.StickerSheet[j] = this.UnlockSheet[0];
            }
            else if (unlockPrefString == "gotFBuploadDLC")
            {
                int j = PlayerPrefs.GetInt(unlockPrefString);
                this.DetailPicker.StickerSheet[j] = this.UnlockSheet[1];
            }
        }
        this.DetailPicker.GetSheetCount();
    }

    /// <summary>
    /// Claims the first slot that is both empty and unreserved. Testing unlockPrefString inside the
    /// loop makes it a first-match search, since after the first write that key exists. If no slot
    /// is free, nothing is recorded and the reload does nothing.
    /// </summary>
    public virtual void UnlockContent(String unlockPrefString)
    {
        if (!PlayerPrefs.HasKey(unlockPrefString))
        {
            for (int i = 0; i < 20; i++)
            {
                if ((this.DetailPicker.StickerSheet[i] == null) && (!PlayerPrefs.HasKey("loadSheet_" + i)) &&
                    (!PlayerPrefs.HasKey(unlockPrefString)))
                {
                    PlayerPrefs.SetInt(unlockPrefString, i);
                    PlayerPrefs.SetString("loadSheet_" + i, unlockPrefString);
                }
            }
        }
        this.LoadUnlockedContent(unlockPrefString);
    }

    public virtual IEnumerator CheckBundles()
    {
        for (int i = 0; i < 20; i++)
        {
            if (PlayerPrefs.HasKey("DLC_" + i))
            {
                String docPath = null;
                String bundleName = null;
                bundleName = PlayerPrefs.GetString("DLC_" + i);
                docPath = Application.dataPath;
                // On a device the bundle is <name>.unity3d in Documents/PCT_DesignPacks under the
                // user's personal folder; in the editor a fixed development folder is used
                // instead.
                if (!Application.isEditor)
                    docPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                           "Documents/PCT_DesignPacks/" + bundleName + ".unity3d");
                else
                    docPath = "/Users/sampleuser/PitCrew_AssetBundles/" + bundleName + ".unity3d";
                WWW myBundleWWW = new WWW("file://" + docPath);
                // Each load is awaited before the next begins, so bundles load one at a time in
                // key order.
                yield return myBundleWWW;
                // A failed load is logged and skipped, and the remaining keys are still tried.
                if (myBundleWWW.error != null)
                {
                    print("Local:  " + myBundleWWW.error);
                }
                else
                    this.LoadBundleContents(myBundleWWW);
            }
        }
        // Refreshing only after every bundle is done lets the counts and styles include the pack
        // content.
        this.DetailPicker.GetSheetCount();
        this.NumberPicker.GetStyles();
    }

    /// <summary>
    /// The bundle must contain a GameObject named DPindexer with a DesignPackIndexer. Its
    /// packContent and contentType arrays run in parallel, giving each asset's name and kind, and
    /// entries of any other kind are skipped. bundleCount is the next free index in loadedBundles.
    /// </summary>
    public virtual void LoadBundleContents(WWW dPath)
    {
        AssetBundle newBundle = null;
        GameObject DPIndexerObj = null;
        DesignPackIndexer DPindexScript = null;
        newBundle = dPath.assetBundle;
        this.loadedBundles[this.bundleCount] = newBundle;
        this.bundleCount++;
        DPIndexerObj = (GameObject) newBundle.Load("DPindexer", typeof (GameObject));
        DPindexScript = (DesignPackIndexer) DPIndexerObj.GetComponent("DesignPackIndexer");
        for (int i = 0; i < DPindexScript.packContent.Length; i++)
        {
            StickerSheet foundScript;
            if (DPindexScript.contentType[i] == "StickerSheet")
            {
                GameObject foundObject;
                foundObject = (GameObject) newBundle.Load(DPindexScript.packContent[i], typeof (GameObject));
                foundScript = (StickerSheet) foundObject.GetComponent("StickerSheet");
                this.LoadStickerSheet(foundScript);
            }
            else if (DPindexScript.contentType[i] == "NumberSheet")
            {
                Texture numSheet2D;
                numSheet2D = (Texture) newBundle.Load(DPindexScript.packContent[i], typeof (Texture));
                this.LoadNumberSheet(numSheet2D, DPindexScript.packContent[i]);
            }
        }
    }

    public virtual void LoadStickerSheet(StickerSheet toLoad)
    {
        // A key named after the sheet holds the slot from an earlier run and is reused, so the
        // sheet keeps its position. Otherwise the first empty, unreserved slot is claimed as in
        // UnlockContent. If no slot is free, the sheet is not placed.
        if (PlayerPrefs.HasKey(toLoad.sheetName))
        {
            int i = PlayerPrefs.GetInt(toLoad.sheetName);
            this.DetailPicker.StickerSheet[i] = toLoad;
        }
        else
        {
            for (int j = 0; j < 20; j++)
            {
                if ((this.DetailPicker.StickerSheet[j] == null) &&
                    (!PlayerPrefs.HasKey("loadSheet_" + j)) && (!PlayerPrefs.HasKey(toLoad.sheetName)))
                {
                    PlayerPrefs.SetInt(toLoad.sheetName, j);
                    PlayerPrefs.SetString("loadSheet_" + j, toLoad.sheetName);
                    this.DetailPicker.StickerSheet[j] = toLoad;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same scheme over 10 number-sheet slots, with numSheet_&lt;i&gt; keys and the asset
    /// name as the sheet key.
    /// </summary>
    public virtual void LoadNumberSheet(Texture numSheet, String numSheetName)
    {
        if (PlayerPrefs.HasKey(numSheetName))
        {
            int k = PlayerPrefs.GetInt(numSheetName);
            this.NumberPicker.setSheet[k] = numSheet;
        }
        else
        {
            for (int l = 0; l < 10; l++)
            {
                if ((this.NumberPicker.setSheet[l] == null) && (!PlayerPrefs.HasKey("numSheet_" + l)) &&
                    (!PlayerPrefs.HasKey(numSheetName)))
                {
                    PlayerPrefs.SetInt(numSheetName, l);
                    PlayerPrefs.SetString("numSheet_" + l, numSheetName);
                    this.NumberPicker.setSheet[l] = numSheet;
                }
            }
        }
    }

    /// <summary>
    /// Unload(true) also unloads the objects loaded from each bundle, including sheets placed into
    /// the pickers. Only the first 20 entries are checked, and the method returns 1 in every case.
    /// </summary>
    public virtual int UnloadAllPacks()
    {
        for (int i = 0; i < 20; i++)
        {
            if (this.loadedBundles[i] != null)
                this.loadedBundles[i].Unload(true);
        }
        return 1;
    }

    public virtual void Main()
    {
    }
}
