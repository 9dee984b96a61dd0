/*
 * Drives the edit panel for one selected layer. ShowControl copies the layer's position, scale,
 * rotation and pattern values into posF, patSize and patDef. OnGUI then draws the mode buttons and
 * a window whose content depends on eMode, and DoLayerWindow writes the edited values back to
 * LayerControl at the end of every window pass. While gettingColor is set, the screen is handed to
 * ColorPicker and the picked color is streamed onto the layer until the picker closes. Text layers
 * are edited with the on-screen keyboard on device or a TextField in the editor. Finished text is
 * run through ProfanityCheck, and HideControl ends editing and returns DetailsMenu to its first
 * menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DetailControl : MonoBehaviour
{
	public GUISkin skin;
	
	private iPhoneKeyboard keyboard;
	
	private bool keyboardUP;
	
	public bool showControls;
	public bool gettingColor;
	public bool gettingDetail;
	public bool isFlipped;
	
	private bool isBad;
	private float notifyCountdown;
	
	/// <summary>
	/// Both the selected mode and the window ID passed to DoLayerWindow: 1 options, 2 position, 3
	/// scale, 4 rotation, while 5 is the close button. Values 0 and 10 match no window branch, so
	/// the window shows nothing but the write-back still runs.
	/// </summary>
	public int eMode;
	
	public int bWidth;
	public int bHeight;
	
	public Rect winRect;
	public Rect modeRect;
	
	public Rect mySliderRect;
	
	/// <summary>
	/// Index 0 and 1 are the layer position x and y, 2 and 3 the scale x and y, 4 the rotation in
	/// degrees, as written back at the end of DoLayerWindow; posF[1] is clamped by xRange and
	/// posF[0] by yRange.
	/// </summary>
	public float[] posF;
	
	public int rotF;
	
	public float patDef;
	public float patSize;
	
	public Vector2 xRange;	
	public Vector2 yRange;	
	public Vector2 scaleRange;
	
	/// <summary>
	/// Two entries, the decrease and increase arrows; DoLayerWindow moves their y to reuse them for
	/// both rows.
	/// </summary>
	public Rect[] arrowRect;
	
	/// <summary>
	/// posButtonRect and labelRect are filled by the same loop over posSliderRect.Length, so they
	/// need at least as many entries; the windows use two rows.
	/// </summary>
	public Rect[] posSliderRect;
	public Rect[] posButtonRect;
	
	/// <summary>
	/// Four entries, for the -90, -45, +45 and +90 buttons.
	/// </summary>
	public Rect[] rotButtonRect;
	
	public Rect[] labelRect;
	public Rect flipRect;
	
	public Rect textRect;
	
	public string[] modeString;
	
	public string layerText;
	
	public ColorPicker ColorPicker;
	public LayerControl LayerControl;
	public DetailPicker DetailPicker;
	public DetailsMenu DetailsMenu;
	public ProfanityCheck ProfanityCheck;
	public PScamControl PScamControl;
	public PSmenus PSmenus;
	
	private SoundControl SoundControl;
	
	public void Start()
	{
		this.SoundControl = (SoundControl) GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl");
		// Layout unit is an eighth of the screen by integer division.
		this.bWidth = Screen.width / 8;
		this.bHeight = Screen.height / 8;
		
		this.winRect = new Rect(this.bWidth*1.75f, this.bHeight*1.125f,this.bWidth*6,this.bWidth*3.5f);
		this.modeRect = new Rect(
			this.bWidth/4,
			this.bHeight*1.125f,
			this.bWidth*1.25f,
			this.bHeight*1.125f);
		
		this.mySliderRect = new Rect(this.bWidth/4,this.bHeight*1.7625f,this.bWidth*1.5f,this.bHeight*1.125f);
		
		this.textRect = new Rect(this.bWidth*0.125f,this.bHeight*1.5f,this.bWidth*1.125f,this.bHeight*1.125f);
		
		// XYRS COntrol
		for(int i=0;i<this.posSliderRect.Length;i++)
		{
			// Each row is 1.5*bHeight below the previous one, matching the arrow y values set in
			// DoLayerWindow.
			this.posSliderRect[i] = new Rect(
				this.bWidth,
				this.bHeight*0.1875f + this.bHeight*1.5f*i,
				this.bWidth*2.75f,
				this.bHeight*0.75f);
			
			this.posButtonRect[i] = new Rect(
				this.bWidth*4.875f,
				this.bHeight*1.5f*i,
				this.bWidth*1.125f,
				this.bWidth*0.75f);
			
			this.labelRect[i] = new Rect(
				this.bWidth,
				this.bHeight*0.1875f + this.bHeight*1.5f*i,
				this.bWidth*2.75f,
				this.bHeight*0.75f);
		}
		
		this.rotButtonRect[0] = new Rect(
			this.bWidth*0.25f,
			this.bHeight*1.5f,
			this.bWidth*0.75f,
			this.bHeight*1.125f);
		
		this.rotButtonRect[1] = new Rect(
			this.bWidth*1.375f,
			this.bHeight*1.5f,
			this.bWidth*0.75f,
			this.bHeight*1.125f);
		
		this.rotButtonRect[2] = new Rect(
			this.bWidth*2.625f,
			this.bHeight*1.5f,
			this.bWidth*0.75f,
			this.bHeight*1.125f);
		
		this.rotButtonRect[3] = new Rect(
			this.bWidth*3.75f,
			this.bHeight*1.5f,
			this.bWidth*0.75f,
			this.bHeight*1.125f);
		
		// Arrows
		
		this.arrowRect[0] = new Rect(
			this.bWidth*0.125f,
			0,
			this.bWidth*0.75f,
			this.bHeight*1.125f);
		
		this.arrowRect[1] = new Rect(
			this.bWidth*3.875f,
			0,
			this.bWidth*0.75f,
			this.bHeight*1.125f);
		
		this.flipRect = new Rect(this.bWidth*0.375f,this.bHeight*3.375f,this.bWidth*0.75f,this.bHeight*1.125f);
	}
	 
	/// <summary>
	/// Locks the camera and opens the detail picker; eMode 10 leaves no mode button highlighted.
	/// </summary>
	public void NewDetail()
	{
		this.eMode = 10;
		this.PScamControl.locked = true;
		
		this.DetailPicker.ShowPicker();
		
		this.gettingDetail = true;
	}
	 
	/// <summary>
	/// Applies the chosen sheet and sticker to the current layer through SetMesh and clears the
	/// selected mode.
	/// </summary>
	public void SetGraphic(int leSheet, int leSticker)
	{
		this.LayerControl.SetMesh(leSheet,leSticker,true);
		this.eMode = 0;
	}
	
	public void OnGUI()
	{	
		if(this.showControls)
		{
			GUI.skin = this.skin;			
			if(!this.gettingColor)
			{
				if(!this.keyboardUP)
				{
					// Mode buttons 1 to 5 stacked down the left edge; button 1's label follows the
					// layer kind, and button 5 closes the panel.
					for(int mI=1;mI<6;mI++)
					{
						string modeText = null;
						
						if(mI==1)
						if(this.LayerControl.isPattern)
							modeText = "Pattern Options";
						else
						if(!this.LayerControl.isText)
							modeText = "Decal Options";
						else
							modeText = "Text Options";
						else
							modeText = this.modeString[mI];
						
						this.modeRect.x = 0;
						this.modeRect.y = this.bHeight*1.125f *mI;
						
						// The selected mode is drawn wider, 1.5 units against 1.25, and clicking
						// it again only replays the sound.
						if(mI == this.eMode)
						{
							this.modeRect.width = this.bWidth*1.5f;	
							
							if(GUI.Button(this.modeRect,modeText,this.skin.customStyles[1]))
							{
								this.SoundControl.PlaySound(0);
								this.eMode = mI;
							}
							
						}
						else
						{
							this.modeRect.width = this.bWidth*1.25f;	
							
							// The close button is shifted right by a quarter unit and down an
							// extra 0.375*bHeight to set it apart from the mode buttons.
							if(mI < 5)
								this.modeRect.x = 0;
							else
							{
								this.modeRect.x = this.bWidth/4;
								this.modeRect.y = (this.bHeight*0.375f) + (this.bHeight*1.125f *mI);
							}
							if(GUI.Button(this.modeRect,modeText,this.skin.customStyles[1]))
							if(mI == 5)
							{
								this.SoundControl.PlaySound(1);
								this.HideControl();
							}
							else
							{
								this.SoundControl.PlaySound(0);
								this.eMode = mI;	
							}
						}
					}
				}
				
				// Using eMode as the window ID is what selects the DoLayerWindow branch.
				this.winRect = GUI.Window(this.eMode,this.winRect,this.DoLayerWindow, string.Empty);
			}
			else
			{
				// Each frame the layer's color and material follow newColor, so the edit previews
				// live; after Cancel newColor equals the old color and the layer reverts.
				this.LayerControl.myColor = this.ColorPicker.newColor;
				this.LayerControl.myMaterial.color = this.ColorPicker.newColor;
				
				// When the picker closes, editing returns to the options mode that opened it.
				if(!this.ColorPicker.pickerActive)
				{
					this.gettingColor = false;
					this.eMode = 1;
				}
			}
		}
	}
	
	public void DoLayerWindow(int windowID)
	{
		if(windowID == 2)
		{
			// Row 0 (y 0) edits posF[1], row 1 (y 1.5*bHeight) edits posF[0].
			this.arrowRect[0].y = 0;
			this.arrowRect[1].y = 0;
			
			if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
			{
				this.SoundControl.PlaySound(1);
				this.posF[1] = Mathf.Clamp(this.posF[1] + 0.05f, 
					this.xRange.x,
					this.xRange.y);
			}
			
			if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[1] = Mathf.Clamp(this.posF[1] - 0.05f, 
					this.xRange.x,
					this.xRange.y);
			}
			
			// Slider ends are given as xRange.y then xRange.x, the reverse of the row below, in
			// line with arrow 0 adding 0.05 here.
			this.posF[1] = GUI.HorizontalSlider(this.posSliderRect[0],this.posF[1],this.xRange.y, this.xRange.x, this.skin.customStyles[4], this.skin.customStyles[5]);
			
			if(GUI.Button(this.posButtonRect[0],"Center",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(0);
				// Center resets from myCenter.y because posF[1] is the layer's y position.
				this.posF[1] = this.LayerControl.myCenter.y;
			}
			
			this.arrowRect[0].y = this.bHeight*1.5f;
			this.arrowRect[1].y = this.bHeight*1.5f;
			
			if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
			{
				this.SoundControl.PlaySound(1);
				this.posF[0] = Mathf.Clamp(this.posF[0] - 0.05f, 
					this.yRange.x,
					this.yRange.y);
			}
			
			if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[0] = Mathf.Clamp(this.posF[0] + 0.05f, 
					this.yRange.x,
					this.yRange.y);
			}
			
			this.posF[0] = GUI.HorizontalSlider(this.posSliderRect[1],this.posF[0],this.yRange.x, this.yRange.y, this.skin.customStyles[4], this.skin.customStyles[5]);
			
			if(GUI.Button(this.posButtonRect[1],"Center",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[0] = this.LayerControl.myCenter.x;
			}
			
			GUI.Label(this.labelRect[0],"Right-Left", this.skin.customStyles[2]);
			GUI.Label(this.labelRect[1],"Front-Back", this.skin.customStyles[2]);
		}
		else		
		if(windowID == 3)
		{
			// Text layers get a narrower scale range, 0.1 to 1.5, than other layers' 0 to 10.
			if(this.LayerControl.isText)
				this.scaleRange = new Vector2(0.1f,1.5f);
			else
				this.scaleRange = new Vector2(0,10);
					
			this.arrowRect[0].y = 0;
			this.arrowRect[1].y = 0;
			
			if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
			{
				this.SoundControl.PlaySound(1);
				this.posF[3] = Mathf.Clamp(this.posF[3] - 0.05f, 
					this.scaleRange.x,
					this.scaleRange.y);
			}
			
			if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[3] = Mathf.Clamp(this.posF[3] + 0.05f, 
					this.scaleRange.x,
					this.scaleRange.y);
			}
			
			this.posF[3] = GUI.HorizontalSlider(this.posSliderRect[0],this.posF[3],this.scaleRange.x, this.scaleRange.y, this.skin.customStyles[4], this.skin.customStyles[5]);
			
			if(GUI.Button(this.posButtonRect[0],"Square",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(0);
				// Square copies the other axis so both scales match.
				this.posF[3] = this.posF[2];
			}
			
			this.arrowRect[0].y = this.bHeight*1.5f;
			this.arrowRect[1].y = this.bHeight*1.5f;
			
			if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
			{
				this.SoundControl.PlaySound(1);
				this.posF[2] = Mathf.Clamp(this.posF[2] - 0.05f, 
					this.scaleRange.x,
					this.scaleRange.y);
			}
			
			if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[2] = Mathf.Clamp(this.posF[2] + 0.05f, 
					this.scaleRange.x,
					this.scaleRange.y);
			}
			
			this.posF[2] = GUI.HorizontalSlider(this.posSliderRect[1],this.posF[2],this.scaleRange.x, this.scaleRange.y, this.skin.customStyles[4], this.skin.customStyles[5]);
			
			if(GUI.Button(this.posButtonRect[1],"Square",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[2] = this.posF[3];
			}
			
			if(!this.LayerControl.isText)
				GUI.Label(this.labelRect[0],"Width", this.skin.customStyles[2]);
			else
				GUI.Label(this.labelRect[0],"Height", this.skin.customStyles[2]);
			
			GUI.Label(this.labelRect[1],"Length", this.skin.customStyles[2]);
			
			// Flip writes straight to the layer, unlike the other values, which go through posF.
			this.LayerControl.flip = GUI.Toggle(this.flipRect,this.LayerControl.flip,"FLIP");
		}
		else
		if(windowID == 4)
		{
			this.arrowRect[0].y = 0;
			this.arrowRect[1].y = 0;
			
			if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
			{
				this.SoundControl.PlaySound(1);
				// Arrows step the angle by 1 degree and the buttons by 45 or 90.
				this.posF[4] = this.posF[4]-1;
			}
			
			if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[4] = this.posF[4]+1;
			}
			
			this.posF[4] = GUI.HorizontalSlider(this.posSliderRect[0],this.posF[4],0,360, this.skin.customStyles[4], this.skin.customStyles[5]);
			
			if(GUI.Button(this.rotButtonRect[0],"-90",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(1);
				this.posF[4] = this.posF[4] - 90;
			}
			
			if(GUI.Button(this.rotButtonRect[1],"-45",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(1);
				this.posF[4] = this.posF[4] - 45;
			}
			
			if(GUI.Button(this.rotButtonRect[2],"+45",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[4] = this.posF[4] + 45;
			}
			
			if(GUI.Button(this.rotButtonRect[3],"+90",this.skin.customStyles[1]))
			{
				this.SoundControl.PlaySound(0);
				this.posF[4] = this.posF[4] + 90;
			}
			
			// Brings the angle back into range by one turn, e.g. 30 - 90 = -60 becomes 300, and
			// 350 + 45 = 395 becomes 35.
			if(!(this.posF[4] >=0))
				this.posF[4] = this.posF[4] + 360;
			
			if(!(this.posF[4] <=360))
				this.posF[4] = this.posF[4] - 360;
			
			GUI.Label(this.labelRect[0],"Angle", this.skin.customStyles[2]);
		}
		else
		if(windowID == 1)
		{
			// Definition and color controls are hidden while the device keyboard is up.
			if(!this.keyboardUP)
			{
				this.arrowRect[0].y = 0;
				this.arrowRect[1].y = 0;
				
				if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
				{
					this.SoundControl.PlaySound(1);
					this.patDef = Mathf.Clamp(this.patDef-0.05f,0,1);
				}
				
				if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
				{
					this.SoundControl.PlaySound(0);
					this.patDef = Mathf.Clamp(this.patDef+0.05f,0,1);
				}
				
				this.patDef = GUI.HorizontalSlider(this.posSliderRect[0],this.patDef,0,1, this.skin.customStyles[4], this.skin.customStyles[5]);
				GUI.Label(this.labelRect[0],"Definition", this.skin.customStyles[2]);
				
				// The color button appears only for colorable layers; it hands control to
				// ColorPicker, seeded with the layer's current color.
				if(this.LayerControl.canColor)
				if(GUI.Button(this.posButtonRect[0],"Color", this.skin.customStyles[1]))
				{
					this.SoundControl.PlaySound(0);
					this.gettingColor = true;
					this.ColorPicker.ActivatePicker(false,this.LayerControl.myColor);
				}	
			}
			if(this.LayerControl.isPattern)
			if(this.LayerControl.repeatY)
			{
				this.arrowRect[0].y = this.bHeight*1.5f;
				this.arrowRect[1].y = this.bHeight*1.5f;
				
				if(GUI.Button(this.arrowRect[0],string.Empty,this.skin.customStyles[13]))
				{
					this.SoundControl.PlaySound(1);
					// The left arrow enlarges patSize here, matching the slider running from 2
					// down to 0.1; both stay within 0.1–2.
					this.patSize = Mathf.Clamp(this.patSize+0.025f,0.1f,2);
				}
				
				if(GUI.Button(this.arrowRect[1],string.Empty,this.skin.customStyles[12]))
				{
					this.SoundControl.PlaySound(0);
					this.patSize = Mathf.Clamp(this.patSize-0.025f,0.1f,2);
				}
				
				this.patSize = GUI.HorizontalSlider(this.posSliderRect[1],this.patSize,2,0.1f, this.skin.customStyles[4], this.skin.customStyles[5]);
				GUI.Label(this.labelRect[1],"Pattern Scale", this.skin.customStyles[2]);
			}
			
			// On device the keyboard is used; in the editor the else branch uses a GUI TextField.
			if(this.LayerControl.isText)
			if(!Application.isEditor)
			{
				// No keyboard open: show EDIT TEXT and reset keyboardUP. Opening the keyboard
				// seeds it with the layer text, reselects the layer, switches the camera bounds to
				// bRect[2] and sets keylocked.
				if(this.keyboard == null)
				{
					this.keyboardUP = false;
			
					if(GUI.Button(this.textRect,"EDIT TEXT",this.skin.customStyles[1]))
					{
						this.SoundControl.PlaySound(0);
						this.layerText = this.LayerControl.myText;
						this.keyboard = iPhoneKeyboard.Open(this.LayerControl.myText, 
							iPhoneKeyboardType.ASCIICapable, 
							false, 
							false, 
							false, 
							false);
						
						this.keyboard.text = this.LayerControl.myText;
							
						this.DetailsMenu.SelectLayer(this.DetailsMenu.layerIndex);	
							
						this.PScamControl.boundRect = this.PScamControl.bRect[2];
						
						if(!this.PScamControl.keylocked)
							this.PScamControl.keylocked = true;	
					}
				}
				else
				if(iPhoneKeyboard.visible)
				{
					// While the keyboard is visible, its text is streamed into the layer each pass
					// and cut to 20 characters, e.g. a 25-character entry keeps its first 20.
					iPhoneKeyboard.hideInput = true;
					this.keyboardUP = true;
	
					this.LayerControl.myText = this.keyboard.text;	
					if(this.LayerControl.myText.Length > 20)
						this.LayerControl.myText = this.LayerControl.myText.Substring(0,20);
					
					this.LayerControl.myTextMesh.text = this.LayerControl.myText;
					
					// On done the camera bounds and key lock are restored and the keyboard
					// dropped, so the next pass shows EDIT TEXT again; the mesh is updated after
					// the check so it shows "BAD WORD" if flagged.
					if(this.keyboard.done)
					{
						this.PScamControl.boundRect = this.PScamControl.bRect[1];
						this.PScamControl.keylocked = false;
						this.keyboard = null;
											
						if(this.ProfanityCheck.CheckString(this.LayerControl.myText))
							NotifyBadWord();
						
						this.LayerControl.myTextMesh.text = this.LayerControl.myText;
					}
					
				}
				else
				if(this.keyboardUP)
				{	
					// Keyboard closed without done: the same cleanup and profanity check as the
					// done case. keyboardUP is only cleared on the next pass, in the no-keyboard
					// branch.
					this.PScamControl.boundRect = this.PScamControl.bRect[1];	
					this.PScamControl.keylocked = false;
					
					this.keyboard = null;
					
					if(this.ProfanityCheck.CheckString(this.LayerControl.myText))
						NotifyBadWord();
					
					this.LayerControl.myTextMesh.text = this.LayerControl.myText;
				}
			}
			else
			{
				// The TextField limits input to 20 characters, the same cap as on device.
				this.LayerControl.myText = GUI.TextField(this.textRect,this.LayerControl.myText,20);
				
				this.textRect.x = this.bHeight*0.1875f;
				// The button reuses textRect at another x; the x set after it is where the
				// TextField is drawn from the next pass on.
				if(GUI.Button(this.textRect,"Check TEXT",this.skin.customStyles[1]))
				{
					this.SoundControl.PlaySound(0);
					this.DetailsMenu.SelectLayer(this.DetailsMenu.layerIndex);
					
					if(this.ProfanityCheck.CheckString(this.LayerControl.myText))
							NotifyBadWord();
					
					// Check TEXT toggles the camera key lock on each press.
					if(!this.PScamControl.keylocked)
						this.PScamControl.keylocked = true;
					else
						this.PScamControl.keylocked = false;
				}
				this.textRect.x = this.bHeight*1.875f;
			}
			
		}
		
		// Runs on every window pass for every mode, so slider and button changes reach the layer
		// in the same frame.
		this.LayerControl.myPos = new Vector2(posF[0],posF[1]);
		this.LayerControl.myScale = new Vector2(posF[2], posF[3]);
		
		this.LayerControl.myRot = this.posF[4];
		this.LayerControl.patSize = this.patSize;
		this.LayerControl.patDef = this.patDef;
	}
	
	/// <summary>
	/// Replaces the layer text with "BAD WORD" and starts a coroutine that clears it after two
	/// seconds.
	/// </summary>
	public void NotifyBadWord()
	{
		this.isBad = true;
		this.notifyCountdown = 2;
		this.LayerControl.myText = "BAD WORD";
		
		this.StartCoroutine(this.DisplayBadWordNotification());
	}
	
	/// <summary>
	/// Subtracts frame time each frame; once the countdown reaches 0 it empties the text and leaves
	/// the loop without yielding again.
	/// </summary>
	public IEnumerator DisplayBadWordNotification()
	{
		while(this.isBad)
		{
			this.notifyCountdown -= Time.deltaTime;
			
			if(this.notifyCountdown <= 0)
			{
				this.LayerControl.myText = string.Empty;
				this.isBad = false;
			}
			else
				yield return null;
		}
	}
	
	/// <summary>
	/// Binds the panel to the given layer's LayerControl, copies its values into the edit fields,
	/// selects it in DetailsMenu and starts a half-second highlight, a text flash for text layers.
	/// </summary>
	public void ShowControl(GameObject currentLayer)
	{
			this.eMode = 0;
					
			this.LayerControl = (LayerControl) currentLayer.GetComponent("LayerControl");
			this.showControls = true;
			
			this.posF[0] = this.LayerControl.myPos.x;
			this.posF[1] = this.LayerControl.myPos.y;
			
			this.posF[2] = this.LayerControl.myScale.x;
			this.posF[3] = this.LayerControl.myScale.y;
			this.posF[4] = this.LayerControl.myRot;
			
			this.patSize = this.LayerControl.patSize;			
			this.patDef = this.LayerControl.patDef;
			
			this.DetailsMenu.SelectLayer(this.LayerControl.layerID);
			
			if(this.LayerControl.isText)
				this.LayerControl.StartCoroutine(this.LayerControl.FlashText(0.5f, true));
			else
				this.LayerControl.StartCoroutine(this.LayerControl.ShowLayerSelect(0.5f,true));
	}
	
	/// <summary>
	/// Ends editing on the layer, renames text layers from their text, and resets DetailsMenu to
	/// menu 0 with a recomputed scroll height.
	/// </summary>
	public void HideControl()
	{
		this.eMode = 0;
		this.LayerControl.editing = false;
		
		if(this.LayerControl.isText)
			this.LayerControl.SetNameToText();
		
		this.showControls = false;
		
		this.DetailsMenu.menuIndex = 0;
		this.DetailsMenu.GetScrollHeight();
	}
}
