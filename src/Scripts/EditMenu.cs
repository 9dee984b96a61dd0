/*
 * Draws the car edit menu's top-level buttons and a Save / Discard / Cancel prompt, and sends each
 * choice on to the other editors. OnGUI draws only while PScontrol.menuIndex is 1 and editMode is
 * 0. A button press goes to ChangeEditMode, which opens the shared colour picker, sets editMode
 * for a sub-editor such as HardwarePicker (mode 1), locks the camera, or raises the prompt.
 * Leaving the prompt by Save or Discard changes menuIndex, so the menu disappears on the next
 * frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EditMenu : MonoBehaviour
{
    public ColorPicker ColorPicker;
    public bool isPrompting;
    /// <summary>
    /// At 0 this menu is shown; any other value hands the screen to a sub-editor, which sets it
    /// back to 0 when done, as HardwarePicker's BACK button does.
    /// </summary>
    public int editMode;
    public int bWidth;
    public int bHeight;
    public Rect eRect;
    public Rect winRect;
    public Rect promptRect;
    public Rect saveRect;
    public Rect discardRect;
    public Rect cancelRect;
    public String[] editType;
    public DetailsMenu DetailsMenu;
    public GUISkin skin;
    public PScamControl PScamControl;
    public PScarControl PScarControl;
    public PScontrol PScontrol;
    private SoundControl SoundControl;

    public virtual void Awake()
    {
        this.SoundControl = (SoundControl) GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl");
        // The layout unit is an eighth of the screen, found by integer division: 1024x768 gives
        // bWidth 128 and bHeight 96, and a width of 1000 gives 125.
        this.bWidth = Screen.width/8;
        this.bHeight = Screen.height/8;
        this.eRect = new Rect(this.bWidth/4, 0, this.bWidth*1.5f, this.bHeight*1.125f);
        this.winRect = new Rect(0, this.bHeight, Screen.width, this.bHeight*7);
        this.promptRect = new Rect(this.bWidth, this.bHeight*1.5f, this.bWidth*6, this.bWidth*2.5f);
        this.saveRect = new Rect(this.bWidth*4.5f, this.bHeight*5.25f, this.bWidth*1.5f, this.bHeight*1.125f);
        this.discardRect = new Rect(this.bWidth*2, this.bHeight*5.25f, this.bWidth*1.5f, this.bHeight*1.125f);
        this.cancelRect = new Rect(this.bWidth*3, this.bHeight*6.75f, this.bWidth*1.5f, this.bHeight*1.125f);
    }

    public virtual void OnGUI()
    {
        if ((this.PScontrol.menuIndex == 1) && (this.editMode == 0))
        {
            GUI.skin = this.skin;
            if (!this.isPrompting)
            {
                // The buttons are not drawn while the colour picker is open, so they don't sit
                // over it.
                if (!this.ColorPicker.pickerActive)
                {
                    for (int i = 0; i < this.editType.Length; i++)
                    {
                        // Buttons stack downward from 0.375 units in steps of 1.125 units (36 +
                        // 108*i px at bHeight 96, so index 4 sits at 468). Index 5 is pinned 1.5
                        // units above the bottom edge (624 px on a 768-high screen).
                        if (i == 5)
                            this.eRect.y = Screen.height - this.bHeight*1.5f;
                        else
                            this.eRect.y = this.bHeight*0.375f + this.bHeight*1.125f*i;
                        if (GUI.Button(this.eRect, this.editType[i], this.skin.customStyles[1]))
                        {
                            this.SoundControl.PlaySound(0);
                            this.ChangeEditMode(i);
                        }
                    }
                }
            }
            else
            {
                if (GUI.Button(this.saveRect, "SAVE", this.skin.customStyles[1]))
                {
                    this.SoundControl.PlaySound(0);
                    this.isPrompting = false;
                    this.PScontrol.menuIndex = 2;
                    this.PScontrol.DoCompleteSave();
                    // Returns the camera bounds to the first preset in bRect when leaving the
                    // editor.
                    this.PScamControl.boundRect = this.PScamControl.bRect[0];
                }
                if (GUI.Button(this.discardRect, "DISCARD CHANGES", this.skin.customStyles[1]))
                {
                    this.SoundControl.PlaySound(1);
                    this.isPrompting = false;
                    this.PScontrol.menuIndex = 0;
                    this.PScontrol.DiscardChanges();
                    // Discard returns to menuIndex 0 rather than 2 as Save does, but resets the
                    // camera bounds the same way.
                    this.PScamControl.boundRect = this.PScamControl.bRect[0];
                }
                if (GUI.Button(this.cancelRect, "CANCEL", this.skin.customStyles[1]))
                {
                    this.SoundControl.PlaySound(1);
                    this.isPrompting = false;
                }
            }
        }
    }

    /// <summary>
    /// Mode 0 opens the picker with the car's base colour and lets PScarControl pull the colour,
    /// while editMode stays 0. Modes 3 and 4 also lock the camera. Mode 5 raises the prompt without
    /// touching editMode. Any other value, including 1 and 2, becomes editMode, and 2 also
    /// recomputes the DetailsMenu scroll height.
    /// </summary>
    public virtual void ChangeEditMode(int newEditMode)
    {
        if (newEditMode == 0)
        {
            this.ColorPicker.ActivatePicker(true, this.PScarControl.baseColor);
            this.PScarControl.gettingColor = true;
        }
        else if ((newEditMode == 3) || (newEditMode == 4))
        {
            this.PScamControl.locked = true;
            this.editMode = newEditMode;
        }
        else if (newEditMode == 5)
            this.isPrompting = true;
        else
        {
            this.editMode = newEditMode;
            if (newEditMode == 2)
                this.DetailsMenu.GetScrollHeight();
        }
    }

    public virtual void Main()
    {
    }
}
