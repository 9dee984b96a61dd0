/*
 * Lets the player pick a numbered hardware texture and recolour the spoiler and wheel materials,
 * and saves and loads these choices per car in PlayerPrefs. OnGUI draws only while
 * EditMenu.editMode is 1. A colour button opens the shared ColorPicker and sets gettingSpoiler or
 * gettingWheel; Update then copies the picker's newColor into the matching material every frame
 * until the picker closes. A hardware button stores hwIndex and calls SetHardware, which swaps
 * hwMaterial's main texture. Stored keys have the form userCar_<n>.<field>.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HardwarePicker : MonoBehaviour
{
    public ColorPicker ColorPicker;
    public bool pickerActive;
    public bool gettingSpoiler;
    public bool gettingWheel;
    /// <summary>
    /// This is an index into hwTexture and must stay within its length, because SetHardware indexes
    /// the array without a check.
    /// </summary>
    public int hwIndex;
    public Texture[] hwTexture;
    public Material hwMaterial;
    public int bWidth;
    public int bHeight;
    public Rect winRect;
    public Rect hRect;
    public Rect applyRect;
    public Rect cancelRect;
    public Rect spoilerRect;
    public Rect modelRect;
    public Rect wheelRect;
    public Color spoilerColor;
    public Color spoilerRevert;
    public Material spoilerMaterial;
    public Color wheelColor;
    public Color wheelRevert;
    public Material wheelMaterial;
    public EditMenu EditMenu;
    public GUISkin skin;
    private SoundControl SoundControl;

    public virtual void Start()
    {
        this.SoundControl = (SoundControl) GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl");
        // This uses the same eighth-of-screen integer unit as EditMenu, for example 128 by 96 on a
        // 1024x768 screen.
        this.bWidth = Screen.width/8;
        this.bHeight = Screen.height/8;
        this.modelRect = new Rect(this.bWidth/2, 0, this.bWidth, this.bHeight*0.75f);
        this.hRect = new Rect(0, this.bHeight*0.75f, this.bWidth, this.bHeight*1.125f);
        this.winRect = new Rect(this.bWidth/2, this.bHeight*1.125f, this.bWidth*5, this.bHeight*6);
        this.cancelRect = new Rect(0, this.bHeight*3.75f, this.bWidth, this.bHeight*1.125f);
        this.applyRect = new Rect(this.bWidth/4, Screen.height - this.bHeight*1.5f, this.bWidth*1.5f, this.bHeight*1.125f);
        this.spoilerRect = new Rect(this.bWidth/2, this.bHeight*3, this.bWidth*1.5f, this.bHeight*1.125f);
        this.wheelRect = new Rect(this.bWidth/2, this.bHeight*4.5f, this.bWidth*1.5f, this.bHeight*1.125f);
        this.InitializeHardware();
    }

    public virtual void InitializeHardware()
    {
        // Each revert colour starts equal to the default it mirrors. The materials are set
        // directly, so they show the defaults before any car is loaded.
        this.spoilerColor = Color.black;
        this.spoilerRevert = this.spoilerColor;
        this.spoilerMaterial.color = this.spoilerColor;
        this.wheelColor = Color.gray;
        this.wheelRevert = this.wheelColor;
        this.wheelMaterial.color = this.wheelColor;
        this.hwIndex = 0;
        this.SetHardware();
    }

    public virtual void Update()
    {
        // This gives a live preview: the colour is copied each frame while the picker is open.
        // Once the picker reports inactive, the flag clears and the last colour stays on the
        // material.
        if (this.gettingSpoiler)
        {
            this.spoilerColor = this.ColorPicker.newColor;
            this.spoilerMaterial.color = this.spoilerColor;
            if (!this.ColorPicker.pickerActive)
                this.gettingSpoiler = false;
        }
        if (this.gettingWheel)
        {
            this.wheelColor = this.ColorPicker.newColor;
            this.wheelMaterial.color = this.wheelColor;
            if (!this.ColorPicker.pickerActive)
                this.gettingWheel = false;
        }
    }

    public virtual void OnGUI()
    {
        if (this.EditMenu.editMode == 1)
        {
            GUI.skin = this.skin;
            // All buttons are hidden while a colour is being picked, so the picker has the screen
            // to itself.
            if ((!this.gettingSpoiler) && (!this.gettingWheel))
            {
                GUI.Label(this.modelRect, "MAKE");
                for (int i = 0; i < this.hwTexture.Length; i++)
                {
                    // Buttons step 1.875 units of bHeight from an offset of 0.75 units. At bHeight
                    // 96, button 1 sits at x 72 and button 3 at x 432.
                    this.hRect.x = this.bHeight*0.75f + i*this.bHeight*1.875f;
                    // The current selection is drawn with customStyles[0] so it stands out. Both
                    // branches do the same thing when clicked, and the label i + 1 numbers the
                    // buttons from 1.
                    if (this.hwIndex == i)
                    {
                        if (GUI.Button(this.hRect, string.Empty + (i + 1), this.skin.customStyles[0]))
                        {
                            this.SoundControl.PlaySound(0);
                            this.hwIndex = i;
                            this.SetHardware();
                        }
                    }
                    else if (GUI.Button(this.hRect, string.Empty + (i + 1), this.skin.customStyles[1]))
                    {
                        this.SoundControl.PlaySound(0);
                        this.hwIndex = i;
                        this.SetHardware();
                    }
                }
                if (GUI.Button(this.spoilerRect, "SPOILER", this.skin.customStyles[1]))
                {
                    this.SoundControl.PlaySound(0);
                    this.ChangeColor(0);
                }
                if (GUI.Button(this.wheelRect, "WHEEL COLOR", this.skin.customStyles[1]))
                {
                    this.SoundControl.PlaySound(0);
                    this.ChangeColor(1);
                }
                if (GUI.Button(this.applyRect, "BACK", this.skin.customStyles[1]))
                {
                    this.SoundControl.PlaySound(1);
                    // Setting editMode back to 0 hands the screen back to EditMenu.
                    this.EditMenu.editMode = 0;
                }
            }
        }
    }

    /// <summary>
    /// A partIndex of 0 means the spoiler; any other value means the wheels.
    /// </summary>
    public virtual void ChangeColor(int partIndex)
    {
        if (partIndex == 0)
        {
            this.ColorPicker.ActivatePicker(false, this.spoilerColor);
            this.gettingSpoiler = true;
        }
        else
        {
            this.ColorPicker.ActivatePicker(false, this.wheelColor);
            this.gettingWheel = true;
        }
    }

    public virtual void SetHardware()
    {
        this.hwMaterial.mainTexture = this.hwTexture[this.hwIndex];
    }

    /// <summary>
    /// Values are stored as floats, and the index is cast back by truncation. PlayerPrefs.GetFloat
    /// returns 0 for a missing key, so an unsaved car loads index 0 with black parts. Alpha is not
    /// stored, so it is forced to 1.
    /// </summary>
    public virtual void LoadHardware(int carIndex)
    {
        string prefix = "userCar_" + carIndex;
        this.hwIndex = (int) PlayerPrefs.GetFloat(prefix + ".Hardware");
        this.spoilerColor.r = PlayerPrefs.GetFloat(prefix + ".spoilerColor.r");
        this.spoilerColor.g = PlayerPrefs.GetFloat(prefix + ".spoilerColor.g");
        this.spoilerColor.b = PlayerPrefs.GetFloat(prefix + ".spoilerColor.b");
        this.spoilerColor.a = 1;
        this.spoilerMaterial.color = this.spoilerColor;
        this.wheelColor.r = PlayerPrefs.GetFloat(prefix + ".wheelColor.r");
        this.wheelColor.g = PlayerPrefs.GetFloat(prefix + ".wheelColor.g");
        this.wheelColor.b = PlayerPrefs.GetFloat(prefix + ".wheelColor.b");
        this.wheelColor.a = 1;
        this.wheelMaterial.color = this.wheelColor;
        this.SetHardware();
    }

    /// <summary>
    /// Writes the same keys that LoadHardware reads. Alpha is left out, because loading always
    /// restores it as 1.
    /// </summary>
    public virtual void SaveHardware(int carIndex)
    {
        string prefix = "userCar_" + carIndex;
        PlayerPrefs.SetFloat(prefix + ".Hardware", this.hwIndex);
        PlayerPrefs.SetFloat(prefix + ".spoilerColor.r", this.spoilerColor.r);
        PlayerPrefs.SetFloat(prefix + ".spoilerColor.g", this.spoilerColor.g);
        PlayerPrefs.SetFloat(prefix + ".spoilerColor.b", this.spoilerColor.b);
        PlayerPrefs.SetFloat(prefix + ".wheelColor.r", this.wheelColor.r);
        PlayerPrefs.SetFloat(prefix + ".wheelColor.g", this.wheelColor.g);
        PlayerPrefs.SetFloat(prefix + ".wheelColor.b", this.wheelColor.b);
    }

    public virtual void Main()
    {
    }
}
