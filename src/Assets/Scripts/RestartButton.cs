using UnityEngine;

[System.Serializable]
public class RestartButton : MonoBehaviour
{
	//======================= VARIABLE DECLARATIONS ==========================//
	private int	i	;
	private Touch	touch;
	private int	count	;
	
	private	bool	selected	;
	
	public bool	paused;
	public int tutON;
	
	public bool onButton = false;
	public bool buttonEnabled = false;
	
	public Rect	bRect	;
	
	public GameObject	pButtonOBJ	;
	public Camera		cam			;
	
	public GameplayController	GameplayController	;
	
	public GameObject	PauseScreenPFB	;
	//_____________________________________________________________________________________//
	//======================= MAIN CODE BODY ==========================//
	public void Start ()
	{
		pButtonOBJ.renderer.enabled = false	;
		
		tutON = PlayerPrefs.GetInt("Tutorial");

		int	bHeight			;
		
		// The button is a square 3/4 of one-eighth of the screen height, e.g. 90 pixels on a
		// 960-high screen. It sits in the top-right corner in touch coordinates, whose origin is
		// bottom-left.
		bHeight = Screen.height / 8	;
		
		//THE BUTTON RECT IS VERY IMPORTANT
		//ITS MAIN JOB IS TO COMPLIMENT THE BUTTON FUNCTIONALITY
		//THE WORLD COORDINATE DISPLAYED BY UNITY IS HIGHLY
		//CONTRIVED AND INCONGRUENT TO THE IPHONE SCREEN SPACE
		//SO WHAT THEY SAY IS -
		//y = Screen.height - y 
		bRect	=	new Rect	(	Screen.width	-	bHeight*0.75f,
									Screen.height	- bHeight*0.75f,
									bHeight*0.75f,
									bHeight*0.75f	);
		
		
		
		PlaceHUD();
		
		
	}//END START
	public void PlaceHUD ()
	{
		//Place Button in corner-ish
		
		Vector3	buttonPos	;
		
		Vector2	buttonCenter	;
		
		buttonCenter = new Vector2	(	bRect.x	+	bRect.width	/	2,	
										bRect.y	+	bRect.height	/	2	)	;
		
		print(buttonCenter);
		
		// bRect shares the bottom-left screen origin of ScreenToWorldPoint, so its centre maps
		// directly; 3 is the distance in front of the camera.
		buttonPos	=	cam.ScreenToWorldPoint
							(
								new Vector3	(	buttonCenter.x,
												buttonCenter.y,
												3	)
							)	;
		
		pButtonOBJ.transform.position = buttonPos;
		// The button stays hidden until Update enables it.
		pButtonOBJ.renderer.enabled = false;
		
	}//END PlaceHUD()
	
	public void Update ()
	{
		// Shown once fwStatus is strictly between 0 and 2; nothing here hides it again.
		if((GameplayController.fwStatus > 0) && (GameplayController.fwStatus < 2) && buttonEnabled == false)
		{
			buttonEnabled = true;
			pButtonOBJ.renderer.enabled = true;
		}//END if ready to drive
		
		
		// tutON is read once in Start, so touches stay ignored in this scene while the tutorial
		// preference is nonzero.
		if(tutON == 0 && buttonEnabled == true)
		{
			count = Input.touchCount;
			i = 0;
			
			while(i < count)
			{//starts while
				touch = Input.GetTouch(i);
				
				// A press counts only if it begins inside bRect and ends inside it; ending outside
				// clears onButton.
				if(touch.phase == TouchPhase.Began && bRect.Contains(touch.position))
				{//starts if Began
					onButton = true;
					
				}//ends if Began
				
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{//starts if ended touch
					//checks if selection is about to be lifted, while on button
					
					if(bRect.Contains(touch.position))
					{//starts if true
						if(onButton)
						{//starts if onButton
							PauseButtonTouched();
							
						}//ends if onButton
						
					}//ends if true
					
					else if(onButton)
					{//starts else not on swipebutton now
						onButton = false;
					}//ends else not on swipebutton now
					
				}//ends if ended touch
				
				++ i;
				
			}//ends while
			
		}//END if
		
	}//END UPDATE
	
	public void PauseButtonTouched ()
	{
		// Update keeps running at timeScale 0, so the same button can resume the game.
		if(paused == false)
		{
			PauseGame();
		}//END if
		
		else
		{
			ResumeGame();
		}//END else
		
	}//END Func
	
	public void PauseGame ()
	{
		paused = true	;
		
		// A timeScale of 0 stops time-scaled motion; each pause instantiates a new pause screen.
		Time.timeScale	=	0	;
		
		Instantiate(PauseScreenPFB, Vector3.zero, Quaternion.identity);
		
	}//END func PauseGame()
	public void ResumeGame ()
	{
		paused = false	;
		
		Time.timeScale	=	1	;
		
	}//END func ResumeGame()
	
}//END PAUSE BUTTON CLASS
