/*
 * Draws the pause overlay while the RestartButton found on the object tagged "pButton" reports
 * paused. It offers main menu, restart and resume buttons. Start sizes the label and buttons, then
 * caches that component one frame later, and OnGUI draws nothing while the field is unset. Main
 * menu and restart restore time scale, zero "pitCount" and clear the round-time prefs before
 * loading a scene. Resume hands control back to RestartButton.ResumeGame. Once the game is no
 * longer paused, the overlay resets the label colour and destroys its own object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseScreen : MonoBehaviour
{
	public GUISkin	skin	;
	
	public Rect		textRect;
	public Rect[]	buttonRect;
	
	public RestartButton	RestartButton;
	
	public Texture	mainMenuTexture;
	public Texture	resumeTexture;
	
	int	bWidth, bHeight;
	
	//========================= SET UP =====================================//
	public IEnumerator Start ()
	{
		bWidth = Screen.width / 8;
		bHeight = Screen.height / 8;
		
		textRect = new Rect(Screen.width*0.2f,
							Screen.height*0.2f,
							Screen.width*0.6f,
							Screen.height*0.4f );
							
		//===========================================================//
		buttonRect[0] = new Rect(Screen.width/2 - (bHeight*5.22950f),
								bHeight*5.75f,
								bHeight * 3.459f,
							 	bHeight * 0.75f
							);
		
		// All three buttons are 3.459 bHeight wide. The middle one is offset by half that width
		// (1.7295), so it is centred. The outer offsets of -5.2295 and +1.7705 leave a gap of
		// 0.041 bHeight on each side. buttonRect must already hold at least three entries.
		buttonRect[1] = new Rect(Screen.width/2 - (bHeight*1.7295f),
								bHeight*5.75f,
								bHeight * 3.459f,
							 	bHeight * 0.75f
							);
		
		buttonRect[2] = new Rect(Screen.width/2 + (bHeight*1.77050f),
								bHeight*5.75f,
								bHeight * 3.459f,
							 	bHeight * 0.75f
							);
		
		
		
		//===========================================================//
		GameObject	pButtonObject	=	null	;
		
		pButtonObject	=	GameObject.FindWithTag("pButton"	);
		// Yielding a plain object resumes the coroutine on the next frame.
		yield return pButtonObject;
		
		RestartButton = (RestartButton)pButtonObject.GetComponent("RestartButton"	);

	}
	
	public void OnGUI ()
	{
		GUI.skin	=	skin	;
		
		if(RestartButton != null)
		{
			if(RestartButton.paused)
			{
				// Style 14 belongs to the shared skin, so every path that ends this overlay sets
				// it back to white.
				skin.customStyles[14].normal.textColor	=	Color.red	;
				
				GUI.Label(textRect, "PAUSED", skin.customStyles[14]	);
				
				skin.customStyles[5].normal.background	=	(Texture2D)(mainMenuTexture)	;
				
				if(GUI.Button(buttonRect[0], string.Empty, skin.customStyles[5]	))
				{
					// PauseGame set the scale to 0, and the loaded scene would otherwise start
					// frozen.
					Time.timeScale	=	1	;
					PlayerPrefs.SetInt("pitCount", 	0	);
					ResetRoundTimes();
					Application.LoadLevel("MainMenu"	);
				}//END m0 btn
				
				if(GUI.Button(buttonRect[1], "Restart", skin.customStyles[15]	))
				{
					Time.timeScale	=	1	;
					PlayerPrefs.SetInt("pitCount", 	0	);
					ResetRoundTimes();
					Application.LoadLevel("Level_Arcade"	);
				}//END m1 btn
				
				if(GUI.Button(buttonRect[2], "Resume", skin.customStyles[15]	))
				{
					RestartButton.ResumeGame();
					skin.customStyles[14].normal.textColor	=	Color.white	;
					Destroy(gameObject);
				}//END m2 btn
				
				
			}//END if paused
			else
			{
				skin.customStyles[14].normal.textColor	=	Color.white	;
				Destroy(gameObject);
			}//END else		
		}//END if not null
	}//END 	OnGUI ()
	
	public void ResetRoundTimes ()
	{
		int n = 0;
		
		while(n < 5)
		{
			// Deletes ten keys in total, roundTimes_S0 to 4 and roundTimes0 to 4.
			PlayerPrefs.DeleteKey("roundTimes_S" + n.ToString()	);
			PlayerPrefs.DeleteKey("roundTimes" + n.ToString()	);
			
			++n;
		}//END while
	}//END ResetRoundTimes ()
}//END class
