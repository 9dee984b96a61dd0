/*
 * Shows an RGB slider window with Apply and Cancel buttons while pickerActive is set.
 * ActivatePicker loads a starting color into the sliders and remembers it, DoColorPick rebuilds
 * newColor from the sliders on every GUI pass, and Cancel puts the remembered color back into
 * newColor before closing. Other scripts read newColor while the picker is open and take
 * pickerActive turning false as the end of the pick.
 */
using UnityEngine;

[System.Serializable]
public class ColorPicker : MonoBehaviour
{
	public GUISkin skin;
	public bool pickerActive;
	
	public int bWidth;
	public int bHeight;
	
	public Rect winRect;
	public Rect cRect;
	public Rect pRect;
	public Rect applyRect;
	public Rect cancelRect;
	
	/// <summary>
	/// One 0–1 value per slider row; indexes 0–2 are read as red, green and blue, and colorLabels
	/// needs an entry for every row.
	/// </summary>
	public float[] colorF;
	
	public Color newColor;
	public Color oldColor;
	
	private SoundControl SoundControl;
	
	public string[] colorLabels;
	
	public void Start()
	{
		this.SoundControl = (SoundControl) GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl");	
		// Layout unit is an eighth of the screen by integer division, e.g. 480x320 gives bWidth 60
		// and bHeight 40.
		this.bWidth = Screen.width / 8;
		this.bHeight = Screen.height / 8;
		
		this.winRect = new Rect(0,this.bHeight*1.125f,this.bWidth*4.5f,this.bHeight*6);
		
		this.cRect = new Rect(this.bWidth/4,this.bHeight*0.375f,this.bWidth*3,this.bHeight*0.75f);
		this.pRect = new Rect(this.bWidth*3.5f,this.bHeight*0.375f,this.bWidth,this.bHeight*0.75f);
		
		this.cancelRect = new Rect(this.bWidth/4,Screen.height-(this.bHeight*3),this.bWidth*1.5f,this.bHeight*1.125f);
		this.applyRect = new Rect(this.bWidth/4,Screen.height-(this.bHeight*1.5f),this.bWidth*1.5f,this.bHeight*1.125f);
	}
	
	public void OnGUI()
	{
		GUI.skin = this.skin;
		
		if(this.pickerActive)
		{
			this.winRect = GUI.Window(0,this.winRect,this.DoColorPick, "COLOR");
			
			if(GUI.Button(this.applyRect,"Apply",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(2);
				this.pickerActive = false;
			}
			
			if(GUI.Button(this.cancelRect,"Cancel",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(1);
				// Cancel discards slider changes by restoring the color passed to ActivatePicker.
				this.newColor = this.oldColor;	
				this.pickerActive = false;			
			}
		}
	}
	
	public void DoColorPick(int cID)
	{
		this.cRect.y = this.bWidth/4;
		for(int cI=0;cI<this.colorF.Length;cI++)
		{
			// Rows are spaced by bHeight*0.375 plus the row height; with bHeight 40 and height 30,
			// rows sit at 0, 45 and 90.
			this.cRect.y = cI* this.bHeight*0.375f + cI*this.cRect.height;
			
			this.colorF[cI] = GUI.HorizontalSlider(this.cRect, this.colorF[cI], 0,1, this.skin.customStyles[4], this.skin.customStyles[5]);
			
			this.pRect.y = cI* this.bHeight*0.375f + cI*this.pRect.height;
			// Shows the value as a rounded percentage, e.g. 0.504 becomes "50%".
			GUI.Label(this.pRect,(Mathf.RoundToInt(colorF[cI] * 100)+"%"),this.skin.customStyles[4]);
			
			GUI.Label(this.cRect,this.colorLabels[cI],this.skin.customStyles[2]);
		}
		
		// Alpha is fixed at 1; only the first three sliders feed the color.
		this.newColor = new Color(this.colorF[0],this.colorF[1],this.colorF[2],1);
	}
	
	public void ActivatePicker(bool isBase, Color oColor)
	{
		this.colorF[0] = oColor.r;
		this.colorF[1] = oColor.g;
		this.colorF[2] = oColor.b;
		
		this.oldColor = oColor;
		
		this.pickerActive = true;
	}
}
