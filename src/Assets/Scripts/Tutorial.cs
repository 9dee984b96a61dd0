using UnityEngine;
using System.Collections;
[System.Serializable]

public class Tutorial : MonoBehaviour
{
	//This script carries out the tutorial sequence
	
	//Variables
		// skin for GUI
	public GUISkin skin;
	
		// base style for tutorial text
	public GUIStyle tStyle;
	public int bigStep;
	public int step; 
	
	public int boxY;
	public int tarY;
	public int lastY;
	public int textY;
	public int boxC;
	
	public int boxOffset;
	public int [] boxYval;
	public string [] tText;
	public string htext;
	
	public int tutON; 

	// objects
	public GameObject spout, jack, rag;
	
	//scale
	public int sw;
	public int sh;
	
	//target Y position for tut box
	public int targetY;
	
	//flag to show grill debris
	public bool grillFlashed;
	public bool showGrill;
	
	//scripts
	public Gas Gas;
	public GUIdrag[] GUIdrag;
	public Jack Jack;
	public Dirt Dirt;
	public Debris Debris;
	public CarAnimation CarAnimation;

	//font stuff
	public Font[] founFont;
	public int yOffset;
	
	//rect for instructions
	public Rect textRect;
	private int boxWidth;
	
	//for adjusting box position
	public GUIContent tipContent;
	
	public PitButton PitButton;
	
	
	public void Awake () {
		
		//is the tutorial on
		tutON = PlayerPrefs.GetInt("Tutorial");
		
		//grab the sw and sh
		sw = Screen.width;
		sh = Screen.height;
		
		//here we figure which font to use, based on resolution
		int whichFont = Mathf.RoundToInt(Screen.height / 320) - 1;
		tStyle.font = founFont[whichFont];
		
	}	
	
	
	public void Start () {
			
		//if we're doing the Tutorial, set some stuff up  
		if(tutON == 1)
			{
			//boolean to control instruction steps
			bigStep = 1;
			step = 1;
				
			//lock all other scripts
			Jack.@lock = true;
			GUIdrag[0].@lock = true;
			GUIdrag[1].@lock = true;
			
			//box position
			boxY = lastY;
			
			//sets up the padding
			tStyle.padding.left = Screen.width/48;
			tStyle.padding.right = Screen.width/48;
			
			//set instruction stuff
			yOffset = (int)(Screen.height * 0.4f);
			textRect = new Rect(Screen.width * 0.6f, Screen.height - yOffset, Screen.width * 0.4f, Screen.height * 0.4f);
			
			//set width of the instruction rect
			boxWidth = (int)(Screen.width * 0.4f);
						
			//fill out the tutorial text array
			tText[0] = "\nStart the pit stop by pressing the Start button.\n";
			tText[1] = "\nTouch the fuel icon.\n";
			tText[2] = "\nDrag the gascan spout over the gas intake and line up the red indicators to start fueling.\n";
			tText[3] = "\nIt takes two cans of fuel to fill the gas tank.  So when the fuel icon reappears, repeat the process.\n";
			tText[4] = "\nTouch the jack icon, and slide it up and down until the car is fully jacked.\n";
			tText[5] = "\nTouch each of the five lug nuts to remove them from the wheel.\n";
			tText[6] = "\nRepeat the process to secure the new wheel to the axel.\n";
			tText[7] = "\nNow do it again on this side of the car.\n";
			tText[8] = "\nTouch the windshield icon.\n";
			tText[9] = "\nUse the rag to wipe off the windshield.\n";
			tText[10] = "\nWiping dirt and debris from the grill follows the same process, but for the sake of this tutorial, let's skip that part.  Touch the clock to finish.\n";
			tText[11] = "\nUh-oh!  The grill was clogged with debris, which caused the engine to stall.\n";
			tText[12] = "\nDuring a pit stop, you can choose to clean the grill, or skip it and risk a possible stall.\n";
			tText[13] = "\nTime for a push start.  Tap the red indicators, until you have built up enough speed and the car starts.\n";
			tText[14] = "During a pit stop, you can perform the actions in any order you wish.";
			tText[15] = "Experiment with different strategies to find the one that is best and ultimately fastest.";
			tText[16] = "That completes the PCT tutorial.\n\nTo replay the tutorial, select 'Tutorial' from the Options Menu.";
			
			//fill out the array of Y values
			for (var i = 0; i < boxYval.Length; i++)
				boxYval[i] = (int)CalculateBoxPosition(tText[i]);
			}
			
		}

	public float CalculateBoxPosition(string textString){
		tipContent.text = textString;
		return Screen.height - tStyle.CalcHeight(tipContent, boxWidth);
	}

	
	public void Update () {
		
		//if tutorial is on
		if (tutON == 1)
		{
			//for gas
			if (bigStep == 2)
				{
				//can't gas yet
				if (Gas.gassing == false && Gas.GasTank == 0)
					{
					//if the gascan's not been selected
					if (Gas.selected == false)
						{
						step = 1;
						}
					//if it has
					else
						step = 2;	
					}
				//gassiiiiiing
				if (Gas.gassing == true && Gas.GasTank < 9)
					step = 3;
				
				//got 2 cans come on out
				if (Gas.GasTank == 11)
					{
					bigStep = 3;
					step = 1;
					}
				}
			
			//unlock jack 
			if (bigStep == 3 || bigStep == 4)
				{
				Jack.@lock = false;
				}
			else
				Jack.@lock = true;
				
			//wheel stuff
			if (bigStep == 5)
				{
				GUIdrag[0].@lock = false;
				
				//first step
				if (GUIdrag[0].ragSelect == false)
					step = 1;
				//second
				else
					step = 2;
				}
			else
				GUIdrag[0].@lock = true;
		}
	
	}
	
	//moves tutorial box to new position
	public void LateUpdate () {
		if (lastY != tarY)
			StartCoroutine(AdjustBoxY());
	}
	
	
	IEnumerator AdjustBoxY(){
		//new position for the box
		lastY = tarY;

		var boxAdjusted = false;
		var boxF = 0.0f;
	
		//lerp that sucker to the new tarY value
		while(boxAdjusted == false)
			{
			if(boxF < 1)
				boxF += Time.deltaTime * 2;
			else
				{
				boxF = 1;
				boxAdjusted = true;
				textRect.y = tarY;
				}
		
			textRect.y = Mathf.Lerp(textRect.y, tarY, boxF);		
		
			yield return new WaitForSeconds(Time.deltaTime/2);
			yield return null;
			}
	}
	
	
	public void OnGUI () {
		//if the tutorial's on
		if (tutON == 1)
		{
		//check if nothing's happened yet
		//set tarY
		if (bigStep > 1 && bigStep < 7)
			GUI.Label(textRect, htext, tStyle);
		
		if (bigStep == 1)
			{
				tarY = Screen.height;
				htext = tText[0];
			}
		
		//gas cap stuff
		if (bigStep == 2)
			{
			//open cap
			if (step == 1)
				{
					tarY = boxYval[1];
					htext = tText[1];
				}
			//connect can
			if (step == 2)
				{
					
					tarY = boxYval[2];
					htext = tText[2];
				}
			//gassing
			if (step == 3)
				{
					
					tarY = boxYval[3];
					htext = tText[3];
				}
			}
		//jack stuff
		if (bigStep == 3)
			{
				tarY = boxYval[4];
				htext = tText[4];
			}
			
		//wheel stuff
		if (bigStep == 4)
			{
			//undo first batch of lug nuts
			if (step == 1)
				{
				tarY = boxYval[5];
				htext = tText[5];
				}
				
			//replace wheel
			if (step == 2)
				{
				tarY = boxYval[6];
				htext = tText[6];
				}
				//other side of the car
			if (step == 3)
				{
				tarY = boxYval[7];
				htext = tText[7];
				}
			}
		
		//windshield stuff
		if (bigStep == 5)
			{
				//grab wipe rag
				if (step == 1)
					{
					tarY = boxYval[8];
					htext = tText[8];
					}
					
				//swipin
				if (step == 2)
					{
					tarY = boxYval[9];
					htext = tText[9];
					}
			}
		
		//grill stuff
		if (bigStep == 6)
			{
			//flash - show carDebris!
			//flash grill state..then come back and show instructions
			if (grillFlashed == false)
				StartCoroutine(flashGrill());
			
			
			
			if (step == 1)
				{
				GUIdrag[1].@lock = false;
				tarY = boxYval[10];
				htext = tText[10];
				}
			else 
				GUIdrag[1].@lock = true;
				
			if (step == 2)
				{
				PitButton.clockStyle.normal.textColor = Color.white;
				tarY = boxYval[11];
				htext = tText[11];
				}
			
			if (step == 3)
				{
				tarY = boxYval[12];
				htext = tText[12];
				}
				
			//push start
			if (step == 4)
				{
				tarY = boxYval[13];
				htext = tText[13];
				}
			}
		
		if (bigStep == 7)
			{
			tarY = boxYval[14];
			htext = tText[14];
			}
		
		if (bigStep == 8)
			{
			tarY = boxYval[15];
			htext = tText[15];
			}
		
		if (bigStep == 9)
			{
			tarY = boxYval[16];
			htext = tText[16];
			}
		}
	}
	
	
	
	IEnumerator flashGrill (){
		
		grillFlashed = true;
		showGrill = true;
		
		//wait a couple of seconds
		yield return new WaitForSeconds(2);
		showGrill = false;
		
		//flash clock
		PitButton.clockStyle.normal.textColor = Color.red;
		
}
	
	//moves on to the next tutorial stage
	public void stepUP () {	
		bigStep++;
		step = 1;
	}
	
}
