/*
 * Drives one decal layer, which is a sticker, a tiled pattern or a line of text, lying flat on a
 * surface. It holds the layer's 2D placement, color and source sticker, and writes them onto its
 * transform, mesh and material. Awake sets defaults and caches the picker and material. SetID,
 * CompleteSetup or LoadLayerForWIP then fix the stack slot and the source, and GetLayerPosition
 * turns the fields into a transform; Update reruns it every frame while editing is true.
 * Coroutines flash the material to mark selection or an unset layer, and layer state round-trips
 * through PlayerPrefs under per-car, per-layer keys.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LayerControl : MonoBehaviour
{
    public string myName;

    /// <summary>
    /// Stack index; GetLayerPosition sets world height to -8 + layerID * 0.1, so higher indices sit
    /// higher.
    /// </summary>
    public int layerID;

    /// <summary>
    /// While true, Update reapplies GetLayerPosition every frame so field edits show at once.
    /// </summary>
    public bool editing;

    /// <summary>
    /// PickingFlash keeps flashing until this becomes true.
    /// </summary>
    public bool isSet;

    public bool isText;

    public string myText;

    public int eMode;

    public TextMesh myTextMesh;

    public MeshFilter myMeshFilter;

    public Material myMaterial;

    public Mesh patMesh;

    public int stickerID;

    public int sheetID;

    /// <summary>
    /// Reference point: Awake copies it into myPos, and CompleteSetup reflects myPos.y across its
    /// y.
    /// </summary>
    public Vector2 myCenter;

    /// <summary>
    /// x maps to world x and y maps to world z, since the layer lies flat.
    /// </summary>
    public Vector2 myPos;

    /// <summary>
    /// Yaw in degrees, written into localEulerAngles.y.
    /// </summary>
    public float myRot;

    /// <summary>
    /// x always drives localScale.x; y drives localScale.z for stickers and localScale.y for text.
    /// </summary>
    public Vector2 myScale;

    public Color myColor;

    public bool flip;

    public bool isPattern;

    /// <summary>
    /// Written into the color alpha on every GetLayerPosition, so it sets layer opacity.
    /// </summary>
    public float patDef;

    /// <summary>
    /// Texture tiling multiplier, used only for repeating patterns.
    /// </summary>
    public float patSize;

    public float sizeOffset;

    /// <summary>
    /// When false, GetLayerPosition forces non-text layers to white.
    /// </summary>
    public bool canColor;

    public bool repeatY;

    public DetailsMenu DetailsMenu;

    public DetailControl DetailControl;

    public DetailPicker DetailPicker;

    public virtual void Awake()
    {
        // Starting centered on myCenter. Text gets a smaller default scale and black, stickers get
        // unit scale and mid-gray.
        myPos = myCenter;
        if (!isText)
        {
            myScale = new Vector2(1, 1);
            myColor = new Color(0.4f, 0.4f, 0.4f, 1);
        }
        else
        {
            myScale = new Vector2(0.2f, 0.2f);
            myColor = Color.black;
        }
        myRot = 180;
        patDef = 1;
        patSize = 1;
        // Needs a scene object tagged "detailPicker" and a renderer on this object, or this call
        // throws.
        GetDetailPicker();
    }

    public virtual void GetDetailPicker()
    {
        DetailPicker = (DetailPicker) GameObject.FindWithTag("detailPicker").GetComponent("DetailPicker");
        // Unity's renderer.material gives this renderer its own material instance, so color and
        // tiling changes here stay off other layers that share the asset.
        myMaterial = renderer.material;
    }

    public virtual void SetID(int newID, bool isNew)
    {
        layerID = newID;
        // Registers this GameObject in DetailsMenu.myLayer at its slot, overwriting any entry
        // already there.
        DetailsMenu.myLayer[layerID] = gameObject;
        if (isText)
        {
            if (isNew)
            {
                // A new text layer with no text gets the placeholder "TEXT". It is turned to 90
                // degrees yaw and counts as set, so it needs no picking.
                if (myText == System.String.Empty) myText = "TEXT";
                myTextMesh.text = myText;
                Vector3 angles = transform.localEulerAngles;
                angles.y = 90;
                transform.localEulerAngles = angles;
                myRot = 90;
                canColor = true;
                isSet = true;
                myMaterial.color = myColor;
            }
            SetNameToText();
        }
        // Runs for every layer type, after the text setup, so the new slot height is applied at
        // once.
        GetLayerPosition();
    }

    public virtual IEnumerator FlashText(float flashCount, bool beginEdit)
    {
        // Each pass takes flashCount down by about one frame's time. The brightness ping-pongs
        // through a full cycle every 0.5 s. At the end it restores myColor and sets editing from
        // beginEdit.
        bool didFlash = false;
        float flashValue;
        while (!didFlash)
        {
            if (flashCount > 0)
            {
                flashCount -= Time.deltaTime;
                flashValue = Mathf.PingPong(Time.time * 4, 1);
                myMaterial.color = Color.Lerp(Color.black, Color.white, flashValue);
                yield return new WaitForSeconds(Time.deltaTime);
            }
            else
            {
                didFlash = true;
                editing = beginEdit;
                myMaterial.color = myColor;
            }
        }
    }

    public virtual IEnumerator PickingFlash()
    {
        float fVal;
        // Polls once per frame until something sets isSet. Colorable layers pulse gray to white
        // over a 2 s cycle, and others stay white.
        while (!isSet)
        {
            if (canColor)
            {
                fVal = Mathf.PingPong(Time.time, 1);
                myMaterial.color = Color.Lerp(Color.gray, Color.white, fVal);
            }
            else myMaterial.color = Color.white;
            yield return null;
        }
        myMaterial.color = myColor;
    }

    public virtual void SetMesh(int shID, int stID, bool hasColor)
    {
        if (!isText)
        {
            stickerID = stID;
            sheetID = shID;
            // Reads the pattern, color and repeat flags from the chosen sheet first, because the
            // branches below and GetLayerPosition depend on them.
            isPattern = DetailPicker.StickerSheet[shID].isPattern;
            canColor = DetailPicker.StickerSheet[shID].canColor[stID];
            repeatY = DetailPicker.StickerSheet[shID].repeatY[stID];
            if (isPattern)
            {
                // Patterns use the shared patMesh at one fifth scale with a per-sticker texture.
                // Plain stickers use a per-sticker mesh and one texture for the whole sheet.
                myMeshFilter.mesh = patMesh;
                myMaterial.mainTexture = DetailPicker.StickerSheet[shID].patternTexture[stID];
                transform.localScale = Vector3.one * 0.2f;
            }
            else
            {
                transform.localScale = Vector3.one;
                myMeshFilter.mesh = DetailPicker.stickerMesh[stID];
                myMaterial.mainTexture = DetailPicker.StickerSheet[shID].stickerTexture;
            }
            if (hasColor)
            {
                // Only with hasColor does the layer count as set and take its display name from
                // the sheet.
                isSet = true;
                myColor.a = patDef;
                myName = DetailPicker.StickerSheet[shID].stickerName[stID];
                name = myName;
            }
        }
        else
        {
            canColor = true;
            isSet = true;
            // hasColor false resets text to black at 90 degrees yaw, and true keeps the current
            // color and rotation.
            if (!hasColor)
            {
                myColor = Color.black;
                Vector3 angles = transform.localEulerAngles;
                angles.y = 90;
                transform.localEulerAngles = angles;
                myRot = 90;
            }
            myMaterial.color = myColor;
            SetNameToText();
            myTextMesh.text = myText;
        }
    }

    public virtual void SetNameToText()
    {
        string nameVal = null;
        // Text of up to 9 characters is kept whole. Longer text is cut to 8 plus "...", so
        // "RACINGTEAM" becomes "RACINGTE...".
        if (myText.Length < 10) nameVal = myText; else nameVal = myText.Substring(0, 8) + "...";
        myName = nameVal;
        name = myName;
    }

    public virtual void CompleteSetup(int mirror)
    {
        // Mirror 1 reflects the position across myCenter.y: with center y 0 and pos y 1.5,
        // mirrorPos is -1.5 and the new y is -1.5.
        if (mirror == 1)
        {
            float mirrorPos = myCenter.y - myPos.y;
            myPos.y = myCenter.y + mirrorPos;
        }
        // Completes as a set, colored layer, then reapplies the transform with the mirrored
        // position.
        SetMesh(sheetID, stickerID, true);
        GetLayerPosition();
    }

    public virtual void Update()
    {
        if (editing)
        {
            GetLayerPosition();
        }
    }

    public virtual void ChangePlace(bool moveUp)
    {
        // Moving up lowers the index by one, and SetID re-registers the object in its new slot and
        // redraws it.
        if (moveUp) layerID--; else layerID++;
        SetID(layerID, false);
    }

    public virtual void GetLayerPosition()
    {
        Vector3 angles;
        Vector3 scale;
        Vector3 position;
        Vector2 texScale;
        Vector2 texOffset;
        // Text is tipped 90 degrees on x to lie flat and scales on local y. Stickers keep y at 1
        // and take the height scale on z.
        if (isText)
        {
            myTextMesh.text = myText;
            angles = transform.localEulerAngles;
            angles.x = 90;
            transform.localEulerAngles = angles;
            scale = transform.localScale;
            scale.y = myScale.y;
            transform.localScale = scale;
        }
        else
        {
            scale = transform.localScale;
            scale.y = 1;
            transform.localScale = scale;
            scale = transform.localScale;
            scale.z = myScale.y;
            transform.localScale = scale;
        }
        angles = transform.localEulerAngles;
        angles.y = myRot;
        transform.localEulerAngles = angles;
        position = transform.position;
        // The stack height comes from the layer index: layerID 3 gives -8 + 0.3 = -7.7.
        position.y = -8 + layerID * 0.1f;
        transform.position = position;
        position = transform.position;
        position.x = myPos.x;
        transform.position = position;
        position = transform.position;
        position.z = myPos.y;
        transform.position = position;
        scale = transform.localScale;
        scale.x = myScale.x;
        transform.localScale = scale;
        if (flip)
        {
            if (!isText)
            {
                scale = transform.localScale;
                // Flipped stickers mirror through a negative z scale and mirror the yaw: myRot 90
                // becomes 270, and 180 stays 180.
                scale.z = myScale.y * -1;
                transform.localScale = scale;
                angles = transform.localEulerAngles;
                angles.y = 360 - myRot;
                transform.localEulerAngles = angles;
            }
            else
            {
                // Flipped text turns half a turn while staying in 0 to 360: 90 becomes 270, and
                // 270 becomes 90.
                if (myRot <= 180)
                {
                    angles = transform.localEulerAngles;
                    angles.y = myRot + 180;
                    transform.localEulerAngles = angles;
                }
                else
                {
                    angles = transform.localEulerAngles;
                    angles.y = myRot - 180;
                    transform.localEulerAngles = angles;
                }
            }
        }
        if (isPattern)
        {
            // For stickers all three scale axes were just rewritten above, so this 0.2 factor does
            // not pile up across repeated calls.
            transform.localScale = transform.localScale * 0.2f;
            if (repeatY)
            {
                // Tiling follows the layer size times patSize, and the offset is minus half the
                // tiling to keep the pattern centered: myScale (2,1) with patSize 1 gives tiling
                // (2,1) and offset (-1,-0.5).
                texScale = myMaterial.mainTextureScale;
                texScale.x = myScale.x * patSize;
                myMaterial.mainTextureScale = texScale;
                texOffset = myMaterial.mainTextureOffset;
                texOffset.x = myScale.x * patSize / -2;
                myMaterial.mainTextureOffset = texOffset;
                texScale = myMaterial.mainTextureScale;
                texScale.y = myScale.y * patSize;
                myMaterial.mainTextureScale = texScale;
                texOffset = myMaterial.mainTextureOffset;
                texOffset.y = myScale.y * patSize / -2;
                myMaterial.mainTextureOffset = texOffset;
            }
            else
            {
                // Without repeatY only x tiles, by the aspect ratio: myScale (3,1.5) gives tiling
                // x 2 and offset x -1.
                sizeOffset = myScale.x / myScale.y;
                texScale = myMaterial.mainTextureScale;
                texScale.x = myScale.x / myScale.y;
                myMaterial.mainTextureScale = texScale;
                texOffset = myMaterial.mainTextureOffset;
                texOffset.x = myMaterial.mainTextureScale.x / -2;
                myMaterial.mainTextureOffset = texOffset;
            }
        }
        if (!canColor && !isText) myColor = Color.white;
        // Alpha always comes from patDef, whatever the color source.
        myColor.a = patDef;
        myMaterial.color = myColor;
    }

    public virtual IEnumerator ShowLayerSelect(float flashCount, bool beginEdit)
    {
        bool flashed = false;
        float fValue;
        Vector3 position;
        while (!flashed)
        {
            if (flashCount > 0)
            {
                flashCount -= Time.deltaTime;
                // Pulses twice as fast as FlashText. Mathf.Lerp clamps t, so the layer sits at
                // height -1 while flashCount is 1 or more, then drops to its stack height over the
                // last second.
                fValue = Mathf.PingPong(Time.time * 8, 1);
                myMaterial.color = Color.Lerp(Color.black, Color.white, fValue);
                position = transform.position;
                position.y = Mathf.Lerp(-8 + layerID * 0.1f, -1, flashCount);
                transform.position = position;
                yield return new WaitForSeconds(Time.deltaTime);
            }
            else
            {
                flashed = true;
                editing = beginEdit;
                myMaterial.color = myColor;
                position = transform.position;
                // Snaps exactly to the stack height, since the last frame of the lerp may stop
                // short.
                position.y = -8 + layerID * 0.1f;
                transform.position = position;
            }
        }
    }

    public virtual void SaveLayerForWIP(int carIndex, int layerIndex)
    {
        // Keys take the form "userCar_0.layerID_2.myPos.x". Alpha is not stored, because patDef
        // restores it on load.
        string key = "userCar_" + carIndex + ".layerID_" + layerIndex;
        PlayerPrefs.SetFloat(key + ".myPos.x", myPos.x);
        PlayerPrefs.SetFloat(key + ".myPos.y", myPos.y);
        PlayerPrefs.SetFloat(key + ".myScale.x", myScale.x);
        PlayerPrefs.SetFloat(key + ".myScale.y", myScale.y);
        PlayerPrefs.SetFloat(key + ".myRot", myRot);
        PlayerPrefs.SetFloat(key + ".myColor.r", myColor.r);
        PlayerPrefs.SetFloat(key + ".myColor.g", myColor.g);
        PlayerPrefs.SetFloat(key + ".myColor.b", myColor.b);
        PlayerPrefs.SetInt(key + ".stickerID", stickerID);
        PlayerPrefs.SetInt(key + ".sheetID", sheetID);
        PlayerPrefs.SetFloat(key + ".patDef", patDef);
        PlayerPrefs.SetFloat(key + ".patSize", patSize);
        PlayerPrefs.SetString(key + ".myText", myText);
        if (flip) PlayerPrefs.SetInt(key + ".flip", 1); else PlayerPrefs.SetInt(key + ".flip", 0);
        // Saving also destroys this layer's GameObject, so callers must not touch the component
        // afterwards.
        Destroy(gameObject);
    }

    public virtual void LoadLayerForWIP(int carIndex, int layerIndex)
    {
        // Rebuilds the same keys as SaveLayerForWIP. Keys that are absent read as 0 or an empty
        // string.
        myPos.x = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myPos.x"));
        myPos.y = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myPos.y"));
        myScale.x = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myScale.x"));
        myScale.y = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myScale.y"));
        myRot = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myRot"));
        myColor.r = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myColor.r"));
        myColor.g = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myColor.g"));
        myColor.b = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myColor.b"));
        stickerID = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".stickerID"));
        sheetID = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".sheetID"));
        patDef = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".patDef"));
        patSize = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".patSize"));
        myText = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".myText"));
        int flipValue = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", carIndex), ".layerID_"), layerIndex), ".flip"));
        if (flipValue == 0) flip = false; else flip = true;
        // Runs SetMesh with hasColor true, so a loaded layer is set and named from its sheet.
        // Unlike SetID, the index is then assigned directly without writing DetailsMenu.myLayer.
        SetMesh(sheetID, stickerID, true);
        layerID = layerIndex;
        // Applies the restored position, scale, rotation, flip and color after layerID is known,
        // so the height is correct.
        GetLayerPosition();
    }
}
