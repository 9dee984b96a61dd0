/*
 * Decides at launch whether to ask the player to rate the app, and shows a three-button window if
 * so. Awake adds one to the launch count and walks a chain of checks. No network, a rating or
 * refusal for the current version, too few launches, or a day before the stored prompt day each
 * end in SaveData. SaveData stores the count unless rated or refused, then destroys the object.
 * Otherwise shouldPrompt lets OnGUI show the window. A version change clears both flags.
 */
using UnityEngine;

[System.Serializable]
public class RatingPrompt : MonoBehaviour
{
	private	GUISkin	skin	;
	public GUISkin[]	mySkin	;
	
	private int	hasRated;
	private int	refusedRating;
	
	private int	launchCount;
	private int promptDay;
	
	private string	ratedVersion;
	
	private bool	shouldPrompt;
	private System.DateTime	myDay;
	private int	dayNumber;
	
	private NetworkReachability	internets;
	
	public int	launchTarget;
	public string	appLink;
	public string	appName;
	public string	currentVersion;
	
	private Rect	winRect	;
	public Rect[]	bRect	;
	public string[]	pString	;
	
	private string	promptString;
	//=============== SET UP ================//
	public void Awake ()
	{
		// A missing key reads as 0, so the first launch counts as 1.
		launchCount	=	PlayerPrefs.GetInt("launchCount"	);
		launchCount++	;
		
		internets	=	Application.internetReachability	;
		
		if(internets == NetworkReachability.NotReachable)
		{
			SaveData	();
		}
		
		else
		{
			hasRated	=	PlayerPrefs.GetInt("hasRated"	);
		
			if(hasRated == 0)
			{
				CheckRefused	()	;
			}
			
			else
			{
				CheckVersion	()	;
			}
		
		}//END else
		
	}//END Awake()
	
	public void Start ()
	{
		//========= SKIN ==============//
		int	bSize	=	0	;
		
		// Exact widths pick a skin and unit size, and any other width uses the third. For example,
		// 960 gives an 840x480 window at (60,60).
		if(Screen.width == 480)
		{
			bSize		=	60	;
			skin		=	mySkin[0]	;
		}
		
		else if(Screen.width == 960)
		{
			bSize		=	120	;
			skin		=	mySkin[1]	;
		}
		
		else
		{
			bSize		=	128	;
			skin		=	mySkin[2]	;
		}
		
		//========== RECTS ========//
		winRect = new Rect(	bSize/2,
							bSize/2,
							bSize*7,
							bSize*4
						);
		
		bRect[0]	=	new Rect(	bSize/2,
									bSize/2,
									(bSize	*	3.25f	),
									bSize*3
								);
		
		// The three buttons are one unit tall at y of 3/8, 12/8 and 21/8 units, leaving an eighth
		// of a unit between them. Coordinates are relative to the window.
		bRect[1]	=	new Rect	(	(bSize	*	4	),
											bSize	*	(3f/8f),
											bSize	*	2,
											bSize
										);
		
		bRect[2]	=	new Rect	(	(bSize	*	4	),
											bSize	*	(3f/2f),
											bSize	*	2,
											bSize
										);
		
		bRect[3]	=	new Rect	(	(bSize	*	4	),
											bSize	*	(21f/8f),
											bSize	*	2,
											bSize
										);
					
	}//END Start()
	public void CheckRefused ()
	{
		
		refusedRating	=	PlayerPrefs.GetInt("refusedRating")	;
		
		if(refusedRating == 1)
		{
			CheckVersion	(	)	;
		}
		
		else
		{
			CheckLaunchCount	(	)	;
		}//END else
		
		
		
	}//END CheckRefused()
	
	public void CheckLaunchCount ()
	{
		// Reaching the target only leads on to the day check. It does not prompt by itself.
		if(launchCount >= launchTarget)
		{
			CheckHours();
		}
		
		else
		{
			SaveData	(	)	;
		}
		
		
	}//END CheckLaunchCount()
	
	public void CheckVersion ()
	{
		
		ratedVersion	=	PlayerPrefs.GetString("ratedVersion"	)	;

		
		// A newer version clears both flags in memory and in prefs, so the launch count decides
		// again.
		if(ratedVersion != currentVersion)
		{
			hasRated	=	0	;
			refusedRating	=	0	;
			
			PlayerPrefs.SetInt("hasRated"			,	0	)	;
			PlayerPrefs.SetInt("refusedRating"	,	0	)	;
			
			CheckLaunchCount	(	)	;
		}//END if
		
		else
		{
			SaveData	()	;
		}
		
	}//END CheckVersion ()
	public void CheckHours	()
	{
		promptDay	=	PlayerPrefs.GetInt("promptDay"	);
		
		myDay 			=	System.DateTime.Today;
		// Whole days since the start of the calendar, so adding 1 means tomorrow.
		dayNumber 	=	(int)(myDay.Ticks / System.TimeSpan.TicksPerDay);
		
		if(promptDay != 0)
		{
			if	(dayNumber	>=	promptDay)
			{
				// Random.Range with ints excludes the upper bound, so any entry can be picked.
				// pString must not be empty.
				promptString = pString[Random.Range(0,pString.Length	)];
				
				shouldPrompt	=	true	;
			}//END if

			else
			{
				SaveData	();
			}//END else
		}//END hours != 0
		
		else
		{
			// The first qualifying launch only schedules the prompt for the next day.
			PlayerPrefs.SetInt("promptDay"	,	dayNumber+1		);
			
			SaveData	();
			
		}//END else
		
		
	}//END CheckHours()
	
	public void SaveData ()
	{
		// Once rated or refused, the count stops being saved and stays at the 0 stored by the
		// button.
		if(hasRated != 1 && refusedRating != 1)
		{
			PlayerPrefs.SetInt("launchCount",	launchCount);
		}
		
		Destroy	(	gameObject	)	;
		
	}//SaveData()
	
	//========== MAIN LOOP ==========//
	public void OnGUI ()
	{
		if(shouldPrompt	)
		{
			GUI.skin	=	skin	;
			
			// GUI.Window returns the moved rect, so storing it keeps the window where it was
			// dragged.
			winRect	=	GUI.Window(	0,
									winRect,
									DoMyWindow,
									string.Empty	);
		}
	}//END OnGUI()
	
	public void DoMyWindow (int windowID	)
	{
		GUI.Label	(	bRect[0],
						promptString + "\nRate " + appName + " v" + currentVersion + "?",
						skin.customStyles[10]);
		
		if(GUI.Button	(	bRect[1],
							"YES",
							skin.customStyles[9]))
		{
			UnlockContent	(	"gotRatingDLC"	);
			
			PlayerPrefs.SetString 	(	"ratedVersion", 	currentVersion	);
			PlayerPrefs.SetInt		(	"hasRated",		1			);
			
			// YES does not call SaveData. The object stays until OnApplicationPause runs on
			// resume.
			PlayerPrefs.SetInt		(	"launchCount",	0			);
			PlayerPrefs.SetInt		(	"promptDay",		0	);
			
			shouldPrompt	=	false	;
			
			Application.OpenURL	(	appLink	);
		}//END Rate Button
		
		if(GUI.Button	(	bRect[2],
							"LATER",
							skin.customStyles[9]))
		{
			
			// The launch count is still saved, so only the day check holds the prompt back.
			PlayerPrefs.SetInt("promptDay",		dayNumber+3);
			
			SaveData	();
			
		}//END LATER Button
		
		if(GUI.Button	(	bRect[3],
							"NEVER",
							skin.customStyles[9]))
		{
			
			PlayerPrefs.SetString	(	"ratedVersion"	,	currentVersion	);
			PlayerPrefs.SetInt		(	"refusedRating"	,	1	);
			// Set in the field too, so that SaveData skips saving the count.
			refusedRating	=	1	;
			
			PlayerPrefs.SetInt		(	"launchCount",	0);
			PlayerPrefs.SetInt		(	"promptDay",		0);
			
			SaveData	();
			
		}//END NEVER Button
		
	}//END DoMyWindow
	
	public void UnlockContent	(	string	unlockPrefString	)
	{
		// Searches slots loadSheet_0 to loadSheet_19 for the first free one. The inner HasKey
		// check stops any further writes once one is taken. For example, if slots 0 and 1 are
		// used, the key gets 2. With all twenty used, nothing is stored.
		if(!PlayerPrefs.HasKey(""+unlockPrefString+""	))
		{
			int	n;
			n = 0;
			
			while(n < 20)
			{
				if(	!	PlayerPrefs.HasKey(	"loadSheet_" + n ) 	&&	!PlayerPrefs.HasKey(""+unlockPrefString+""	)	)
				{
					PlayerPrefs.SetInt		(	unlockPrefString, n	);
					
					PlayerPrefs.SetString	(	"loadSheet_" + n,
												unlockPrefString
											);
				}
				
				++n;
				
			}//END while
		}//END if
		
	}//END UnlockContent
	
	public void OnApplicationPause (bool didPause)
	{
		// A false argument means the app has resumed. This tidies up unless the window is still
		// waiting for an answer.
		if(didPause == false	&& shouldPrompt == false)
		{
			SaveData	( )	;
		}//END if
		
	}//END OnApplicationPause()
	
}//END class RatingPrompt
