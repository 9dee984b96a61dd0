/*
 * Runs the paint-shop panel for editing a car's driver name, name color, helmet color and suit
 * color, and shows it only while EditMenu.editMode is 4. OnGUI takes the name from the touch
 * keyboard on a device or from a text field in the editor. It copies the current values into
 * nameText, nameMaterial and crewMaterials, and Update feeds in ColorPicker results while a
 * gettingColor flag is set. The revert fields hold the last applied or loaded state: Cancel
 * restores them and Apply replaces them. LoadName and SaveName move the values through PlayerPrefs
 * keys built from the car index, and FormatName breaks long names onto two display lines.
 */
using UnityEngine;

[System.Serializable]
public class PScarName : MonoBehaviour {
	public GUISkin skin;
	TouchScreenKeyboard keyboard;
	bool keyboardUP;
	public int charMax;
	public bool changedName;
	/// <summary>
	/// Index 0 is the name color, 1 the helmet and 2 the suit; Update reads all three indices, so
	/// the array needs at least three elements.
	/// </summary>
	public bool[] gettingColor;
	Rect cancelRect, applyRect, helmetRect, uniformRect;

	public Color nameColor;
	public float[] colorF;
	public Rect fieldRect, colorRect;
	public string nameString, nameDisplayString;		
	
	/// <summary>
	/// Snapshot restored by Cancel; it holds the display form, so it may contain a line break.
	/// </summary>
	string stringRevert;
	Color colorRevert;
	
	public bool showCrew;
	public Color helmetColor, helmetRevert;
	public Color uniformColor, uniformRevert;
	/// <summary>
	/// Index 0 is the helmet material and index 1 the suit material.
	/// </summary>
	public Material[] crewMaterials;
	public GameObject crewman;
	public GameObject[] crewPlanes;
	public Camera renderCam;
	
	public GUIText nameText;
	public Material nameMaterial, carMaterial;
	public EditMenu EditMenu;
	public ColorPicker ColorPicker;
	public PScamControl PScamControl;
	SoundControl SoundControl;

	public int bWidth;
	public int bHeight;
	
	public virtual void Start () 
	{
	    SoundControl = (SoundControl)  GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl");
		TouchScreenKeyboard.hideInput = true;
		
        // Integer division, so on a 1024x768 screen bWidth is 128 and bHeight is 96, and fieldRect
        // comes out at (32, 108, 128, 108).
        bWidth = Screen.width / 8;
        bHeight = Screen.height / 8;

		fieldRect = new Rect(bWidth / 4, bHeight * (1.125f), bWidth, bHeight * 1.125f);
		colorRect = new Rect(bWidth / 4, bHeight * 2.625f, bWidth, bHeight * 1.125f);
		
		helmetRect = new Rect(bWidth * 6.875f, bHeight * 1.125f, bWidth, bHeight * 1.125f);
		uniformRect = new Rect(bWidth * 6.875f, bHeight * 2.625f, bWidth, bHeight * 1.125f);

		// Anchored to the bottom edge: at 768 pixels high, Cancel starts at y 480 and Apply at y
		// 624.
		cancelRect = new Rect(bWidth / 4, Screen.height - bHeight * 3, bWidth * 1.5f, bHeight * 1.125f);
		applyRect = new Rect(bWidth / 4, Screen.height - bHeight * 1.5f, bWidth * 1.5f, bHeight * 1.125f);
		
		InitializeName();
	}
	
	public virtual void InitializeName () 
	{
		ToggleCrewPlanes(false);
		
		// "Driver" is the default name; LoadName treats any other name as changed, and the device
		// keyboard clears an unchanged name when it opens.
		nameString = "Driver";
		changedName = false;
		
		nameColor = Color.white;
		colorRevert = Color.white;
		nameMaterial.color = Color.white;

		helmetColor = Color.gray;
		helmetRevert = Color.gray ;
		crewMaterials[0].color = Color.gray;
		uniformColor = Color.gray;
		uniformRevert = Color.gray;
		crewMaterials[1].color = Color.gray;
		
		// The six-character default takes the else branch here.
		if (nameString.Length > 9)
		{
			nameDisplayString = FormatName(nameString);
		}
		else
		{
			nameDisplayString = nameString;
		}
		
		stringRevert = nameDisplayString;
		nameText.text = nameDisplayString;
		
		var thisOffset = nameText.pixelOffset;
		// A y offset of 275 is used for one-line names; LoadName and OnGUI raise it to 278 when
		// the display name has two lines.
		thisOffset.y = 275;
		nameText.pixelOffset = thisOffset;
	}

	public virtual void ToggleCrewPlanes(bool doShow)
	{
		// Showing the crew also moves renderCam to x 20 and shifts the car texture offset x to 1;
		// hiding sets both back to 0.
		crewman.active = doShow;
		for (int i = 0; i < crewPlanes.Length; i++)
		{
			crewPlanes[i].renderer.enabled = doShow;
		}
		showCrew = doShow;
		
		if (doShow)
		{
			var thisPos = renderCam.transform.position;
			thisPos.x = 20;
			renderCam.transform.position = thisPos;
			
			var thisOff = carMaterial.mainTextureOffset;
			thisOff.x = 1;
			carMaterial.mainTextureOffset = thisOff;
		}
		else
		{
			var thisPos = renderCam.transform.position;
			thisPos.x = 0;
			renderCam.transform.position = thisPos;
			
			var thisOff = carMaterial.mainTextureOffset;
			thisOff.x = 0;
			carMaterial.mainTextureOffset = thisOff;
		}
	}

	public virtual void Update ()
	{
		// While a flag is set, the picker color is copied every frame so the material previews
		// live. In the frame the picker closes, the flag clears but that final color is still
		// applied.
		if (gettingColor[0])
		{
			nameColor = ColorPicker.newColor;
			if (!ColorPicker.pickerActive)
			    gettingColor[0] = false;
		    nameMaterial.color = nameColor;
		}

		if (gettingColor[1])
		{
			helmetColor = ColorPicker.newColor;
			if (!ColorPicker.pickerActive)
			{
				gettingColor[1] = false;
				ToggleCrewPlanes(false);
			}
			crewMaterials[0].color = helmetColor;
		}

		if (gettingColor[2])
		{
			uniformColor = ColorPicker.newColor;
			if (!ColorPicker.pickerActive)
			{
				gettingColor[2] = false;
				ToggleCrewPlanes(false);
			}
			crewMaterials[1].color = uniformColor;
		}
	}

	public virtual void LoadName (int cIndex) 
	{
		// Keys never saved return PlayerPrefs defaults, so an unsaved slot gives an empty name and
		// black colors; alpha is forced to 1 for each color.
		nameString = PlayerPrefs.GetString("userCar_" + cIndex + ".nameString");

		nameColor.r = PlayerPrefs.GetFloat("userCar_" + cIndex + ".nameColor.r");
		nameColor.g = PlayerPrefs.GetFloat("userCar_" + cIndex + ".nameColor.g");
		nameColor.b = PlayerPrefs.GetFloat("userCar_" + cIndex + ".nameColor.b");
		nameColor.a = 1;

		uniformColor.r = PlayerPrefs.GetFloat("userCar_" + cIndex + ".uniformColor.r");
		uniformColor.g = PlayerPrefs.GetFloat("userCar_" + cIndex + ".uniformColor.g");
		uniformColor.b = PlayerPrefs.GetFloat("userCar_" + cIndex + ".uniformColor.b");
		uniformColor.a = 1;
		
		nameString = PlayerPrefs.GetString("userCar_" + cIndex + ".nameString");

		helmetColor.r = PlayerPrefs.GetFloat("userCar_" + cIndex + ".helmetColor.r");
		helmetColor.g = PlayerPrefs.GetFloat("userCar_" + cIndex + ".helmetColor.g");
		helmetColor.b = PlayerPrefs.GetFloat("userCar_" + cIndex + ".helmetColor.b");
		helmetColor.a = 1;
		
		// Any loaded name other than the default counts as changed, so opening the keyboard keeps
		// it instead of blanking it.
		if (nameString != "Driver")
		{
			changedName = true;
		}
		
		// Loaded colors become the revert point, so Cancel returns to the saved state.
		colorRevert = nameColor;
		nameMaterial.color = colorRevert;
			
		helmetRevert = helmetColor;
		crewMaterials[0].color = helmetRevert;
			
		uniformRevert = uniformColor;
		crewMaterials[1].color = uniformRevert;
		
		if (nameString.Length > 9)
		{
			nameDisplayString = FormatName(nameString);
		}
		else
		{
			nameDisplayString = nameString;
		}
		
		if (nameDisplayString.Contains("\n"))
		{
			var thisOffset = nameText.pixelOffset;
			thisOffset.y = 278;
			nameText.pixelOffset = thisOffset;
		}
		else
		{
			var thisOffset2 = nameText.pixelOffset;
			thisOffset2.y = 275;
			nameText.pixelOffset = thisOffset2;

		}
		
		stringRevert = nameDisplayString;
		nameText.text = nameDisplayString;
	}

	public virtual void SaveName (int cIndex) 
	{
		// The display form is stored, including any break FormatName inserted; on load FormatName
		// finds that "\n" and splits there again.
		PlayerPrefs.SetString("userCar_" + cIndex + ".nameString", nameDisplayString);

		PlayerPrefs.SetFloat("userCar_" + cIndex + ".nameColor.r", nameColor.r);
		PlayerPrefs.SetFloat("userCar_" + cIndex + ".nameColor.g", nameColor.g);
		PlayerPrefs.SetFloat("userCar_" + cIndex + ".nameColor.b", nameColor.b);      	

		PlayerPrefs.SetFloat("userCar_" + cIndex + ".helmetColor.r", helmetColor.r);
		PlayerPrefs.SetFloat("userCar_" + cIndex + ".helmetColor.g", helmetColor.g);
		PlayerPrefs.SetFloat("userCar_" + cIndex + ".helmetColor.b", helmetColor.b);  

		PlayerPrefs.SetFloat("userCar_" + cIndex + ".uniformColor.r", uniformColor.r);
		PlayerPrefs.SetFloat("userCar_" + cIndex + ".uniformColor.g", uniformColor.g);
		PlayerPrefs.SetFloat("userCar_" + cIndex + ".uniformColor.b", uniformColor.b);  	
		nameText.text = string.Empty;
	}

	public virtual void OnGUI () 
	{ 
		// While the picker is active, none of the buttons are drawn.
		if (EditMenu.editMode == 4)
		{
			GUI.skin = skin;
			if (!ColorPicker.pickerActive)
			{
				// Reapplying the colors on every GUI pass keeps the materials in step with the
				// fields.
				nameMaterial.color = nameColor;
				crewMaterials[0].color = helmetColor;
				crewMaterials[1].color = uniformColor;

				// mobile
				if (!Application.isEditor) 
				{
					// A null keyboard means none is open. While it is visible, its text is copied
					// and cut to charMax, and done closes it and marks the name changed. If it
					// hides after having been visible without done, the reference is dropped and
					// the last copied text stays, but changedName is not set.
					if (keyboard == null)
					{
						keyboardUP = false;

						if (GUI.Button(fieldRect, "DRIVER NAME", skin.customStyles[1]))
						{
							SoundControl.PlaySound(0);
							if (!changedName)
							{
								// The first edit of the default name starts from an empty field.
								nameString = string.Empty;
							}
							keyboard = TouchScreenKeyboard.Open(nameString, TouchScreenKeyboardType.ASCIICapable, false, false, false, false, string.Empty);
					    	keyboard.text = nameString;
						}		
					}
					else
					{
						if (TouchScreenKeyboard.visible)
						{
							keyboardUP = true;
							
							nameString = keyboard.text;
							if (nameString.Length > charMax)
							    nameString = nameString.Substring(0, charMax);
							
							if (keyboard.done)
							{
								keyboard = null;
							    changedName = true;
							}
						}
						else if (keyboardUP)
						    keyboard = null;
					}
				}
				else
				    nameString = GUI.TextField(fieldRect, nameString, charMax);
				
				// The display form and its offset are recomputed on every pass, so they follow
				// each keystroke.
				if (nameString.Length > 9)
				{
					nameDisplayString = FormatName(nameString);
				}
				else
				{
					nameDisplayString = nameString;
				}
				
				if (nameDisplayString.Contains("\n"))
				{
					var thisOffset = nameText.pixelOffset;
					thisOffset.y = 278;
					nameText.pixelOffset = thisOffset;
				}
				else
				{
					var thisOffset2 = nameText.pixelOffset;
					thisOffset2.y = 275;
					nameText.pixelOffset = thisOffset2;
				}
				nameText.text = nameDisplayString;
				
				// The color buttons are hidden while the touch keyboard is open.
				if (keyboard == null) 
				{
					if (GUI.Button(colorRect, "NAME COLOR", skin.customStyles[1]))
					{
						SoundControl.PlaySound(0);
						ColorPicker.ActivatePicker(false, nameColor);
						gettingColor[0] = true;
					}
					if (GUI.Button(helmetRect, "HELMET", skin.customStyles[1]))
					{
						SoundControl.PlaySound(0);
						ColorPicker.ActivatePicker(false, helmetColor);
						gettingColor[1] = true;
						ToggleCrewPlanes(true);
					}
					if (GUI.Button(uniformRect, "SUIT", skin.customStyles[1]))
					{
						SoundControl.PlaySound(0);
						ColorPicker.ActivatePicker(false, uniformColor);
						gettingColor[2] = true;
						ToggleCrewPlanes(true);
					}
				}
				
				if (GUI.Button(cancelRect, "CANCEL", skin.customStyles[1]))
				{
					SoundControl.PlaySound(1);
					
					// stringRevert holds the display form, so the editable name may come back
					// already split across two lines.
					nameString = stringRevert;
					nameDisplayString = stringRevert;
					nameColor = colorRevert;
				    nameMaterial.color = nameColor;
					
					helmetColor = helmetRevert;
					crewMaterials[0].color = helmetColor;
					
					uniformColor = uniformRevert;
					crewMaterials[1].color = uniformColor;
					
					nameText.text = nameDisplayString;
					
					EditMenu.editMode = 0;
					PScamControl.locked = false;
					ToggleCrewPlanes(false);
				}

				if (GUI.Button(applyRect, "APPLY", skin.customStyles[1]))
				{
					SoundControl.PlaySound(0);
					
					// Apply only moves the revert point; nothing is written to PlayerPrefs until
					// SaveName runs.
					stringRevert = nameDisplayString;
					colorRevert = nameColor;
					helmetRevert = helmetColor;
					uniformRevert = uniformColor;
					
			        EditMenu.editMode = 0;
					PScamControl.locked = false;
					ToggleCrewPlanes(false);
				}
			}
		}
	}

	/// <summary>
	/// Splits at the first newline, or else the first space, with a later space used instead when
	/// both fall before half the length. "John Smith" becomes "John\nSmith", "Mary Ann Smith"
	/// becomes "Mary\nAnn Smith" (8 is not below 7), and "A B Longername" becomes "A
	/// B\nLongername". A name with no separator stays whole below 14 characters; otherwise it is
	/// cut after 12 characters with "-\n".
	/// </summary>
	public virtual string FormatName (string nString) 
	{
		var stringLength = 0;
		var splitIndex = 0;
		var nextSplit = 0;
		string nName = null;
		string fName = null;
		stringLength = nString.Length;
		if (nString.Contains("\n"))
		    splitIndex = nString.IndexOf("\n");
		else
		    splitIndex = nString.IndexOf(" ");
		if (splitIndex > -1)
		{
			if (splitIndex < stringLength)
			{
				// The search starts after the first separator, so a name that breaks at a newline
				// can still move its break to a later space.
				nextSplit = nString.IndexOf(" ", splitIndex + 1);
				if (nextSplit > -1)
				{
					if (splitIndex < stringLength / 2)
					{
						if (nextSplit < stringLength / 2)
						{
							nName = nString.Substring(0, nextSplit);
							fName = nString.Substring(nextSplit + 1);
						}
						else
						{
							nName = nString.Substring(0, splitIndex);
							fName = nString.Substring(splitIndex + 1);
						}
					}
					else
					{
						nName = nString.Substring(0, splitIndex);
						fName = nString.Substring(splitIndex + 1);
					}
				}
				else
				{
					nName = nString.Substring(0, splitIndex);
					fName = nString.Substring(splitIndex + 1);
				}
				nName += "\n" + fName;
				return nName;
			}
			else if (stringLength < 14)
				return nString;
			else
			{
				nName = nString.Substring(0, 12);
				fName = nString.Substring(12, stringLength - 12);
				nName += "-\n" + fName;
				return nName;
			}
		}
		else if (stringLength < 14)
			return nString;
		else
		{
			// For 15 characters with no separator, this gives the first 12 characters, "-\n", then
			// the last 3.
			nName = nString.Substring(0, 12);
			fName = nString.Substring(12, stringLength - 12);
			nName += "-\n" + fName;
			return nName;
		}
	}
}
