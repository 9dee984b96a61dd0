/*
 * Edit screen for a car's racing number. While EditMenu.editMode is 3 it draws GUI buttons that
 * step the number through 0–109, cycle the style across the texture sheets, and open the shared
 * ColorPicker for the digit colour. Update copies the picked colour each frame until the picker
 * closes. Revert fields hold the last applied values so CANCEL can restore them and APPLY commits
 * them. SaveNumber and LoadNumber persist per-car values to PlayerPrefs and hide or show the
 * digits of the NumberControl components, which read myNumber, styleIndex, numColor and mySheet
 * from here.
 */
using UnityEngine;

[System.Serializable]
public class NumberPicker : MonoBehaviour {
	public GUISkin skin;
	public int bWidth;
	public int bHeight;
	public int myNumber;
	/// <summary>
	/// Value restored by CANCEL; it is updated by APPLY and LoadNumber.
	/// </summary>
	private int numberRevert;

	public bool gettingColor;
	public int colorIndex;
	public int[] colorCount;
	
	public Rect[] numRect;
	public Rect styleRect;
	public Rect colorRect;
	public Rect cancelRect;
	public Rect applyRect;
	
	public Color numColor;
	private Color colorRevert;
	
	public int styleIndex;
	private int styleRevert;
	/// <summary>
	/// Number of selectable styles, eight for each non-null entry in setSheet; it is set by
	/// GetStyles and used by ChangeStyle for wrap-around.
	/// </summary>
	public int styleCount;
	
	public int setIndex;
	private int setRevert;
	public Texture[] setSheet;
	
	public Texture mySheet;
	public Material numMaterial;

	public EditMenu EditMenu;
	public ColorPicker ColorPicker;
	public NumberControl[] NumberControl;
	public PScamControl PScamControl;
	private SoundControl SoundControl;
	
	public void Start () {
		SoundControl = (SoundControl)( GameObject.FindWithTag("soundCTRL") ).GetComponent("SoundControl");
	
		// Layout is in eighths of the screen and is computed once here; for example, 1920x1080
		// gives 240x135 cells. numRect needs at least four elements.
		bWidth = Screen.width/8;
		bHeight = Screen.height/8;
		numRect[0] = new Rect(bWidth * 4.5f, bHeight * 2.25f, bWidth, bHeight * 1.5f);
		numRect[1] = new Rect(bWidth * 4.5f, Screen.height - bHeight * 1.5f, bWidth, bHeight * 1.5f);
		numRect[2] = new Rect(bWidth * 2, bHeight * 1.5f, bWidth * 0.75f, bHeight * 1.125f);
		numRect[3] = new Rect(bWidth * 0.25f, bHeight * 1.5f, bWidth * 0.75f, bHeight * 1.125f);
		
		styleRect = new Rect(bWidth * 1, bHeight * 0.375f, bWidth, bHeight * 1.125f);
		colorRect = new Rect(bWidth * 1, bHeight * 1.5f, bWidth, bHeight * 1.125f);
		cancelRect = new Rect(bWidth/4, Screen.height - bHeight * 3, bWidth * 1.5f, bHeight * 1.125f);
		applyRect = new Rect(bWidth/4, Screen.height - bHeight * 1.5f, bWidth * 1.5f, bHeight * 1.125f);
	
		InitializeNumber();
	}
	
	public void InitializeNumber () {
		numColor = Color.white;
		colorRevert = Color.white;
		
		myNumber = 0;
		numberRevert = 0;
		
		styleIndex = 0;
		styleRevert = 0;
		
		// Uses setIndex as serialized, without deriving it from styleIndex.
		mySheet = setSheet[setIndex];
	}
	
	public void GetStyles(){
		styleCount = 0;
		styleIndex = 0;
		
		// Null sheets add no styles.
		for(int i = 0; i < setSheet.Length; i ++){
			if(setSheet[i] != null)
				styleCount += 8;
		}
	}
	
	public void Update () {
		if(gettingColor){
			numColor = ColorPicker.newColor;
			if(!ColorPicker.pickerActive)
				gettingColor = false;
		}
	}
	
	public void OnGUI () {
		GUI.skin = skin;
		
		// Controls appear only in edit mode 3 and stay hidden while the colour picker is open.
		if(EditMenu.editMode == 3 && !ColorPicker.pickerActive){
			if(GUI.Button(numRect[0], "" , skin.customStyles[10])){
				SoundControl.PlaySound(0);
				ChangeNumber(myNumber + 1);
			}
			if(GUI.Button(numRect[1], "" , skin.customStyles[11])){
				SoundControl.PlaySound(1);
				ChangeNumber(myNumber - 1);
			}
			if(GUI.Button(numRect[2], "" , skin.customStyles[12])){
				SoundControl.PlaySound(0);
				ChangeStyle(styleIndex + 1);
			}
			if(GUI.Button(numRect[3], "" , skin.customStyles[13])){
				SoundControl.PlaySound(1);
				ChangeStyle(styleIndex - 1);
			}
		
			GUI.Label(styleRect, "STYLE " + (styleIndex+1));
		
			if(GUI.Button(colorRect, "COLOR" , skin.customStyles[1])){
				SoundControl.PlaySound(0);
				ChangeColor(0);
			}
		
			if(GUI.Button(cancelRect, "CANCEL" , skin.customStyles[1])){
				SoundControl.PlaySound(1);
				// Restores the last applied values; ChangeStyle also reassigns the matching sheet
				// to numMaterial.
				numColor = colorRevert;
				ChangeNumber(numberRevert);
				ChangeStyle(styleRevert);
				EditMenu.editMode = 0;
				PScamControl.locked = false;
			}
			
			if(GUI.Button(applyRect, "APPLY" , skin.customStyles[1])){
				SoundControl.PlaySound(0);
				colorRevert = numColor;
				numberRevert = myNumber;
				styleRevert = styleIndex;
				EditMenu.editMode = 0;
				PScamControl.locked = false;
			}	
		}
	}
	
	/// <summary>
	/// Wraps within 0–109: 110 becomes 0 and -1 becomes 109.
	/// </summary>
	public void ChangeNumber(int newNumber){
		if(newNumber > 109)
			myNumber = 0;
		else if(newNumber < 0)
			myNumber = 109;
		else
			myNumber = newNumber;
	}
	
	/// <summary>
	/// Wraps at styleCount, so GetStyles must have run first. styleIndex/8 is integer division, so
	/// styles 0–7 select sheet 0 and styles 8–15 select sheet 1.
	/// </summary>
	public void ChangeStyle(int newStyle){
		if(newStyle < 0)
			styleIndex = styleCount - 1;
		else if(newStyle == styleCount)
			styleIndex = 0;
		else
			styleIndex = newStyle;
		
		setIndex = Mathf.CeilToInt(styleIndex/8);
		mySheet = setSheet[setIndex];
		numMaterial.mainTexture = mySheet;
	}
	
	/// <summary>
	/// Opens the picker seeded with the current colour; Update then copies the picker's colour back
	/// until it closes.
	/// </summary>
	public void ChangeColor(int cIndex){
		colorIndex = cIndex;
		ColorPicker.ActivatePicker(false, numColor);
		gettingColor = true;
	}
	
	/// <summary>
	/// Keys are prefixed with userCar_ and the car index, and only RGB is stored. Afterwards the
	/// digits on every NumberControl are hidden.
	/// </summary>
	public void SaveNumber(int carIndex){	
		PlayerPrefs.SetInt("userCar_" + carIndex + ".myNumber", myNumber);
		PlayerPrefs.SetInt("userCar_" + carIndex + ".styleIndex", styleIndex);
		PlayerPrefs.SetFloat("userCar_" + carIndex + ".numColor.r", numColor.r);
		PlayerPrefs.SetFloat("userCar_" + carIndex + ".numColor.g", numColor.g);
		PlayerPrefs.SetFloat("userCar_" + carIndex + ".numColor.b", numColor.b);
		
		for (int i = 0; i < NumberControl.Length; i ++){
			NumberControl[i].HideNumbers();
		}
	}
	
	/// <summary>
	/// Missing keys read as 0. Alpha is forced to 1 because only RGB is saved, and the revert
	/// fields are reset so CANCEL returns to the loaded state.
	/// </summary>
	public void LoadNumber(int carIndex){
		myNumber = PlayerPrefs.GetInt("userCar_" + carIndex + ".myNumber");
		styleIndex = PlayerPrefs.GetInt("userCar_" + carIndex + ".styleIndex");
		numColor.r = PlayerPrefs.GetFloat("userCar_" + carIndex + ".numColor.r");
		numColor.g = PlayerPrefs.GetFloat("userCar_" + carIndex + ".numColor.g");
		numColor.b = PlayerPrefs.GetFloat("userCar_" + carIndex + ".numColor.b");
		numColor.a = 1;
		
		colorRevert = numColor;
		numberRevert = myNumber;
		styleRevert = styleIndex;
		ChangeStyle(styleIndex);
		
		for (int i = 0; i < NumberControl.Length; i ++){
			NumberControl[i].ShowNumbers();
		}
	}
}
