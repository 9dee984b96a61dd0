/*
 * Race stopwatch that accumulates frame time while timerState is on and shows it as
 * minutes:seconds:fraction in the attached GUIText. startTimer and stopTimer share TimerSet as a
 * one-way counter. Start works only at 0 and stop only at 1, so the timer runs once per lifetime.
 * The text is hidden while fwStatus is below 1. outReadableTime also stores its result in
 * s_timetext for other readers.
 */
using UnityEngine;

[System.Serializable]
public class PitTimer : MonoBehaviour
{
	public float startTime;
	public bool timerState;
	public float currentTime;
	public float elapsedTime;
	public float pastTime;
	public int TimerSet;
	
	public string s_timetext;
	
	public	Font[]	myFont;
	public	Material[]	fontMat	;
	
	public	GameObject	clockBG	;
	public	Camera		cam		;
	
	public	GameplayController	GameplayController	;
	
	//====================== TIMER ===============================//
	public void Start ()
	{
		s_timetext = "0:00:000";
		startTime = Time.timeSinceLevelLoad;
		
		int	fontInt;
		
		fontInt	=	Mathf.RoundToInt(Screen.height / 320)	- 1	;
		
		// fontMat is indexed in parallel with myFont, so both arrays need an entry for the same
		// index.
		guiText.font	=	myFont[fontInt]	;
		
		guiText.material	=	fontMat[fontInt]	;
		
		PlaceHUD();
		
	}//END Start()
	public void PlaceHUD ()
	{
		Vector3	worldToScreen	;
		worldToScreen = new Vector3	();
		
		Vector3	posWorldCam	;
		
		posWorldCam = clockBG.transform.position	;
		worldToScreen =	cam.WorldToScreenPoint(posWorldCam)	;
		
	}//END PlaceHUD
	
	public void Update ()
	{
		// Nothing here turns the text back on.
		if(GameplayController.fwStatus < 1)
		{
			guiText.enabled = false;
		}
		
		if (timerState)
		{
			// The delta stored on one frame is added on the next, so each frame's time is counted
			// one frame late. It uses scaled time, so nothing accumulates while the time scale is
			// 0.
			currentTime = pastTime + elapsedTime;
			elapsedTime = Time.deltaTime;
			guiText.text = outReadableTime(currentTime);
			pastTime = currentTime;
		}//END if
		
	}//END Update()
	public void LateUpdate ()
	{
		
	}//END LateUpdate()
	public void startTimer ()
	{
		// After one start, TimerSet is 1 and further starts do nothing.
		if(TimerSet == 1)
		{
			return;
		}
		
		timerState = true;
		TimerSet++;
		
	}//END startTimer()


	public void stopTimer ()
	{
		// Stop works only after exactly one start, and it moves TimerSet to 2, which locks both
		// calls.
		if(TimerSet != 1)
		{
			return;
		}
		
		timerState = false;
		TimerSet++;
		
	}//END stopTimer()


	
	public string outReadableTime (float fl_time_fp)
	{
		float	fl_sec_fp;
		float	fl_min_fp;
		float	fl_modTime;
		
		string	s_seconds;
		string	s_fraction;
		
		// Example: 75.4567 gives 75 whole seconds, 1 minute and 15 left over. The fraction
		// (75.4567 - 75) * 1000 floors to 456, so the result is "1:15:456".
		fl_sec_fp	=	Mathf.FloorToInt(fl_time_fp)				;
		fl_min_fp	= 	Mathf.FloorToInt(fl_sec_fp / 60				)	;
		fl_modTime	=	fl_sec_fp	-	(fl_min_fp * 60				)	;
		
		
		if (fl_modTime >= 10)
		{
			s_seconds	=	"" + fl_modTime	;
		}
		
		else
		{
			s_seconds	=	"0" + fl_modTime	;
		}//END else
		
		//POST MILLISECOND
		
		if (fl_min_fp < 10)
		{
			float	fl_raw;
			fl_raw = (fl_time_fp - fl_sec_fp)*1000;
			
			fl_raw = Mathf.FloorToInt(fl_raw);
			
			if (fl_raw < 10)
			{
				s_fraction = "00" + fl_raw;
			}
			
			else if (fl_raw < 100)
			{
				s_fraction = "0" + fl_raw;
			}
			
			else if (fl_raw >= 1000)
			{
				s_fraction = "000";
			}
			else
			{
				s_fraction = "" + fl_raw;
			}
		}
		
		else
		{
			// From ten minutes on, the fraction has two digits. For example, 605.25 gives
			// "10:05:25".
			float	fl_raw;
			fl_raw = (fl_time_fp - fl_sec_fp)*100;
			
			fl_raw = Mathf.FloorToInt(fl_raw);
			
			if (fl_raw < 10)
			{
				s_fraction = "0" + fl_raw;
			}
			
			else if (fl_raw >= 100)
			{
				s_fraction = "00";
			}
			
			else
			{
				s_fraction = "" + fl_raw;
			}//END else
			
		}//END largest else
		
		s_timetext = "" + fl_min_fp + ":" + s_seconds + ":" + s_fraction;
		
		return s_timetext;
		
	}//END outReadableTime
	
}//END class PitTimer
