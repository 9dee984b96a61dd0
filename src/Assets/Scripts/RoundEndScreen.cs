/*
 * Shows the end-of-turn results table for a timed mode with several players and rounds, then sends
 * play to the next turn or back to the main menu. Start saves the current player's time to
 * PlayerPrefs and reads every player's times for the rounds so far into five parallel arrays. It
 * formats those times and their averages, and SetScreen then sizes the layout from the screen
 * width. OnGUI draws the table through DoMyWindow; NEXT advances the saved turn indexes and
 * reloads the level, while DONE and Quit reset gameMode and load the main menu.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class RoundEndScreen : MonoBehaviour
{
	
	
	GUISkin skin;
	public GUISkin[] mySkin;
	public bool showMenu;
	public bool showFinal;
	public int bWidth;
	public Rect winRect;  
	public Rect bRect;
	public Rect quitRect;
	public Rect nextRect;
	public float pitTime;
	public string ptString;
	public int roundIndex;
	public int roundCount;
	public int playerIndex;
	public int playerCount;
	/// <summary>
	/// p1 to p5 are rows 0 to 4, and element i holds round i+1. Start writes indexes below
	/// roundIndex and DoMyWindow reads text indexes below roundCount, so the arrays need at least
	/// that many elements.
	/// </summary>
	public float[] p1time;
	public float[] p2time;
	public float[] p3time;
	public float[] p4time;
	public float[] p5time;
	public string[] p1text;
	public string[] p2text;
	public string[] p3text;
	public string[] p4text;
	public string[] p5text;
	public float[] pAve;
	public string[] pAveString;
	public string[]  pName;
	public GameObject LoadScreen;

	void Start(){
		
		skin = mySkin[0];
		
		roundIndex = PlayerPrefs.GetInt("roundIndex");
		roundCount = PlayerPrefs.GetInt("roundCount");
		
		playerCount = PlayerPrefs.GetInt("playerCount");
		playerIndex = PlayerPrefs.GetInt("playerIndex");
		
		// Saved before the read-back loop so the current player's time appears in the table. A key
		// like p2r3 means player index 2 in round 3, and round numbers start at 1, matching the
		// loop's i + 1.
		PlayerPrefs.SetFloat("p" + playerIndex + "r" + roundIndex, pitTime);
        for(int i = 0; i < pName.Length; i++)
            pName[i] = PlayerPrefs.GetString("lmpName" + i);
		for (int i = 0; i < roundIndex; i++)
		{
			p1time[i] = PlayerPrefs.GetFloat("p0r" + (i + 1));
			p2time[i] = PlayerPrefs.GetFloat("p1r" + (i + 1));
			p3time[i] = PlayerPrefs.GetFloat("p2r" + (i + 1));
			p4time[i] = PlayerPrefs.GetFloat("p3r" + (i + 1));
			p5time[i] = PlayerPrefs.GetFloat("p4r" + (i + 1));
			
			// Only positive times get text; a zero means nothing was stored, so that cell keeps
			// whatever its text array already held.
			if (p1time[i] > 0)
				p1text[i] = outReadableTime(p1time[i]);
			if (p2time[i] > 0)
				p2text[i] = outReadableTime(p2time[i]);
			if (p3time[i] > 0)
				p3text[i] = outReadableTime(p3time[i]);
			if (p4time[i] > 0)
				p4text[i] = outReadableTime(p4time[i]);
			if (p5time[i] > 0)
				p5text[i] = outReadableTime(p5time[i]);
			
		}
		
		for (int i = 0; i < playerCount; i++)
			pAveString[i] = PlayerTimesAverage(i);
		
		SetScreen();
		
	}

	public virtual void SetScreen(){
		
		
		//***480
		if (Screen.width == 480)
		{
			bWidth = 60;
			skin = mySkin[0];
			// At width 480 bWidth is 60, so the window is 420 by 270 at (30, 30); every other rect
			// scales from bWidth.
			winRect = new Rect(bWidth/2, bWidth/2, bWidth * 7, bWidth * 4.5f);
		}
		
		//***960
		else if (Screen.width == 960)
		{
			bWidth = 120;
			skin = mySkin[1];
			winRect = new Rect(bWidth/2, bWidth/2, bWidth * 7, bWidth * 4.5f);
		}
		
		//***1024 and other widths
		else
		{
			bWidth = 128;
			skin = mySkin[2];
			winRect = new Rect(bWidth/2, bWidth, bWidth * 7, bWidth * 4.5f);
		}
		
		
		bRect = new Rect(0, bWidth, bWidth, bWidth/2);
		quitRect = new Rect(0, Screen.height - bWidth/2, bWidth, bWidth/2);
		nextRect = new Rect(bWidth * 5.5f, bWidth * 3.25f, bWidth, bWidth);
		
		// showFinal turns NEXT into DONE. It is set only once the last player has played and
		// roundIndex is past roundCount - 1, for example roundIndex 3 with roundCount 3.
		if (playerIndex < playerCount - 1)
			showMenu = true;
		else if (roundIndex > roundCount - 1)
			showFinal = true;
		
		showMenu = true;
		
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = skin;
			
		if (showMenu)
		{
			winRect = GUI.Window (0, winRect, DoMyWindow, string.Empty);
			if (GUI.Button(quitRect, "Quit", skin.customStyles[9]))
			{
				showMenu = false;
				PlayerPrefs.SetInt("gameMode", 0);
				Instantiate(LoadScreen, new Vector3(0, 0, 2), Quaternion.identity);
				Application.LoadLevel("MainMenu");
			}
		}
		
	}
	
	
	public virtual void DoMyWindow (int windowID) 
	{
		if (windowID == 0)
		{
			for (int i = 0; i < playerCount; i++)
			{
				
				bRect.x = bWidth/4;
				// Player i's row is at y = bWidth + bWidth/2 * i and round j's column is at x =
				// 2*bWidth + bWidth*j. With bWidth 120, player 2 is at y 240 and round 1 at x 360.
				bRect.y = bWidth + bWidth * 0.5f * i;
				GUI.Label(bRect, pName[i], skin.customStyles[18]);
				
				for (int j = 0; j < roundCount; j++)
				{
					bRect.x = bWidth * 2 + bWidth * j;
					
					if (i == 0)
						GUI.Label(bRect, p1text[j], skin.customStyles[18]);
					else if (i == 1)
						GUI.Label(bRect, p2text[j], skin.customStyles[18]);
					else if (i == 2)
						GUI.Label(bRect, p3text[j], skin.customStyles[18]);
					else if (i == 3)
						GUI.Label(bRect, p4text[j], skin.customStyles[18]);
					else if (i == 4)
						GUI.Label(bRect, p5text[j], skin.customStyles[18]);
				}
				
				// The average column follows 1.5 bWidth per round; with bWidth 120 and three
				// rounds it lands at x 780.
				bRect.x = bWidth * 2 + bWidth * 1.5f * roundCount;
				GUI.Label(bRect, pAveString[i], skin.customStyles[18]);
			}
			
			if (!showFinal)
			{
				if(GUI.Button(nextRect, "NEXT", skin.customStyles[4]))
				{
					LoadNextRound();
					
				}
			}
			else
			{
				if(GUI.Button(nextRect, "DONE", skin.customStyles[4]))
				{
					CompleteMode();
					
				}
			}
			
			
		}
		
	}
	
	
	public virtual string PlayerTimesAverage( int pID )
	{
		string str_out = "";
		
		// Only positive times are averaged, so rounds without a stored time don't pull the mean
		// down. DefaultIfEmpty supplies a single 0 when there are none, which gives an empty
		// string; times 60, 0 and 90 average to 75, shown as 1:15:000.
		if (pID == 0)
			pAve[pID] = p1time.Where(t => t > 0).DefaultIfEmpty().Average();
		else if (pID == 1)
			pAve[pID] = p2time.Where(t => t > 0).DefaultIfEmpty().Average();
		else if (pID == 2)
			pAve[pID] = p3time.Where(t => t > 0).DefaultIfEmpty().Average();
		else if (pID == 3)
			pAve[pID] = p4time.Where(t => t > 0).DefaultIfEmpty().Average();
		else if (pID == 4)
			pAve[pID] = p5time.Where(t => t > 0).DefaultIfEmpty().Average();
			
		if (pAve[pID] > 0)
			str_out = outReadableTime(pAve[pID]);
	
		return str_out;
	}
	
	public virtual void LoadNextRound()
	{
		
		showMenu = false;
		
		// With three players, player index 2 rolls over to round + 1 and player 0; these are saved
		// so the reloaded level and the next Start read the new turn.
		if (playerIndex < playerCount - 1)
			playerIndex++;
		else
		{
			roundIndex++;
			playerIndex = 0;
		}
		
		PlayerPrefs.SetInt("roundIndex", roundIndex);
		PlayerPrefs.SetInt("playerIndex", playerIndex);
		
		Instantiate(LoadScreen, new Vector3(0, 0, 2), Quaternion.identity);
		Application.LoadLevel("Level_Arcade");
	}
	
	public virtual void CompleteMode()
	{
		showMenu = false;
		PlayerPrefs.SetInt("gameMode", 0);
		
		Instantiate(LoadScreen, new Vector3(0, 0, 2), Quaternion.identity);
		Application.LoadLevel("MainMenu");
	}
	
	
	public virtual string outReadableTime(float fl_time_fp)
	{
		// Under ten minutes the fraction gets three digits (milliseconds), from ten minutes on two
		// digits (hundredths): 75.5 gives 1:15:500 and 630.25 gives 10:30:25.
		float fl_seconds = Mathf.FloorToInt(fl_time_fp);
		float fl_minutes = Mathf.FloorToInt(fl_seconds / 60);
		float fl_seconds_only = fl_seconds - fl_minutes * 60;
		string str_seconds_only;
		if (fl_seconds_only < 10)
			str_seconds_only = "0" + fl_seconds_only;
		else
			str_seconds_only = "" + fl_seconds_only;
		
		float fl_mliseconds;
		string str_mliseconds;
		
		if (fl_minutes < 10) 
		{
			fl_mliseconds = ((fl_time_fp - fl_seconds) * 1000);
			fl_mliseconds = Mathf.FloorToInt(fl_mliseconds);
			
			if (fl_mliseconds < 10)
				str_mliseconds = "00" + fl_mliseconds;
			else if (fl_mliseconds < 100)
				str_mliseconds = "0" + fl_mliseconds;	
			else if (fl_mliseconds >= 1000)
				str_mliseconds = "000";
			else
				str_mliseconds = "" + fl_mliseconds;
		} 
		else 
		{
			fl_mliseconds = ((fl_time_fp - fl_seconds) * 100);
			fl_mliseconds = Mathf.FloorToInt(fl_mliseconds);
			
			if (fl_mliseconds < 10)
				str_mliseconds = "0" + fl_mliseconds;
			else if (fl_mliseconds >= 100)
				str_mliseconds = "00";
			else
				str_mliseconds = "" + fl_mliseconds;
		}
		
		return "" + fl_minutes + ":" + str_seconds_only + ":" + str_mliseconds;
	}
		
	public virtual void Main()
	{
	}
}
