/*
 * Shows a go button in the lower-right corner until it is tapped, then shows a race clock in the
 * top-left corner. The tap advances gameplay through GameplayController.fwProgress and
 * Tutorial.stepUP, and showClock hides the button afterwards. The clock reads PitTimer.s_timetext,
 * or a fixed zero reading when the tutorial is on. When fwStatus reaches 12 or 13, the object
 * destroys itself one second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PitButton : MonoBehaviour
{
	public GUIStyle	myStyle		;
	public GUIStyle clockStyle	;
	public Rect		goRect		;
	public Rect		rRect		;
	public Rect		pRect		;
	
	public int		devIndex	;
	public int		gameMode	;
	public string	pName;	//PLAYER NAME
	public int		roundIndex	;
	public int		playerIndex	;
	
	public GameplayController	GameplayController	;
	public Tutorial				Tutorial			;
	public Testing_Interface	Testing_Interface	;
	public PitTimer				PitTimer			;
	
	public Font[]					myFont		;
	
	public Rect			clockRect	;
	
	private bool staticClock = false	;
	
	public GUIContent	clockContent	;
	
	public bool	calledDestroy	;
	public bool	showClock		;
	//======================= SETUP ======================//
	public void Start ()
	{			
		StartCoroutine(SetScreen());
		
		// Any non-zero tutorial flag freezes the clock display.
		if(Tutorial.tutON != 0)
		{
			staticClock = true	;
		}
		
	}//END Start()
	
	public IEnumerator SetScreen ()
	{
		// Sample text used only to measure the clock, so the final rect fits a full reading.
		clockContent.text = "0:00:000 "	;
		
		int	bWidth	;
		int	bHeight	;
		
		bWidth	=	Screen.width / 8	;
		bHeight	=	Screen.height / 8	;
		
		//===============================================//
		goRect = new Rect(
							Screen.width	-	(bHeight*4),
							Screen.height	-	(bHeight*4),
							bHeight*4,
							bHeight*4
						);
		
		
		//===============================================//
		//CLOCK
		
		clockRect = new Rect(	(bWidth*0.25f),
								0,
								(bWidth*1.875f),
								bHeight*1	);
		
		clockStyle.padding.left = bHeight	/ 8	;
		
		int	fontInt;
		
		// Screen.height / 320 is integer division, so RoundToInt gets an already truncated value.
		// For example, 640 to 959 give index 1 and 960 gives 2. myFont must hold an entry for that
		// index.
		fontInt	=	Mathf.RoundToInt(Screen.height / 320)	- 1	;
		
		clockStyle.font	=	myFont[fontInt]	;
		
		Vector2	clockSize	;
		
		clockSize	= 	clockStyle.CalcSize(clockContent)	;
		// After a one-frame wait, the rect is rebuilt at the measured size, inset by an eighth of
		// bHeight. This replaces the earlier estimate.
		yield return clockSize	;
		
		clockRect = new Rect(	bHeight*0.125f,
								bHeight*0.125f,
								clockSize.x,
								clockSize.y	);
	}
	//================================================//
	public void OnGUI ()
	{
		// Once showClock is set it is never cleared here, so the button can fire only once.
		if(!showClock)
		{
			if(GUI.Button(goRect,
						  string.Empty,
						  myStyle))
			{
				showClock	=	true	;
				
				
				//do progression of game and call animation/forceUP
				GameplayController.fwProgress();
				
				Tutorial.stepUP	();
				
			}//END instanceProgression
			
		}//END if
		
		//CONTINUE PROGRESSION
		if(GameplayController.fwStatus == 12 || GameplayController.fwStatus==13)
		{
			// OnGUI runs several times per frame and keeps running during the wait, so this flag
			// limits it to one countdown.
			if(!calledDestroy)
			{
				calledDestroy = true	;
				
				StartCoroutine(CountdownToDestroy());
			}//END if not calledDestroy
			
		}//END if Status = 12
		
		if(showClock)
		{	
			// With the tutorial on, a fixed string is shown instead of the live timer text.
			if(!staticClock)
			{
				GUI.Label(clockRect,
						  PitTimer.s_timetext,
						  clockStyle);
			}
			
			else
			{
				
				GUI.Label(clockRect,
						  "0:00:000",
						  clockStyle	);
				
			}//END else
			
		}//END if showClock Time
		
	}//END OnGUI()
	
	//============================== GETTERS/SETTERS =============================//
	
	public IEnumerator CountdownToDestroy	()
	{
		// WaitForSeconds follows Time.timeScale, so while the game is paused at scale 0 the
		// destruction waits.
		yield return new WaitForSeconds	(1)	;
		Destroy(gameObject)	;
		
	}//END CountdownToDestroy
}//END class PitButton
