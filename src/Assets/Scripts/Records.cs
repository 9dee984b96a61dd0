using UnityEngine;

[System.Serializable]
public class Records : MonoBehaviour
{
	//======================= VARIABLE DECLARATIONS ==========================//
	public float[]	records	;
	public string[]	times	;
	
	public float[]	newRecords	;
	public string[]	newTimes		;
	
	public	float	mytime		;
	public	string	mytime_S		;
	public	int		myRank		;
	
	public	bool	lower	;
	
	public	string	lbString	;
	
	public	PitTimer	PitTimer	;
	private	int		pitCount		;
	private int		pitTotal		;
	//======================== MAIN CODE BODY ==============================//
	public void Start ()
	{
		lower = false;
	}//END Start()
	
	//--------------- CHECK ROUND ---------------//
	public void CheckRound ()
	{
		// The stored count excludes the current pit. Stored 2 with pitTotal 3 gives 3, so records
		// are checked.
		pitCount	=	PlayerPrefs.GetInt("pitCount") 	+ 1	;
		pitTotal	=	PlayerPrefs.GetInt("pitTotal")		;
		
		// Only totals of 1, 3 and 5 set lbString; any other total keeps the previous label.
		if	(pitTotal == 1)
		{
			lbString	= "Single Pit";
		}
		
		else if(pitTotal == 3)
		{
			lbString		= "Three Pits"	;
		}
		
		else if(pitTotal == 5)
		{
			lbString		= "Five Pits"	;
		}
		
		
		if	(pitCount	>=	pitTotal)
		{
			getRecords();
		}
	}//END CheckRound()
	
	
	//--------------- GET INITIAL RECORDS ---------------//
	public void getRecords ()
	{
		for(int i= 0; i < times.Length; i++)
		{//starts for
			// Single-pit keys carry no label, e.g. "ftime0". Others include it, e.g. "ftimeFive
			// Pits2".
			if(pitTotal <= 1)
			{
				records[i] = PlayerPrefs.GetFloat("ftime" 	+ i		);
				times[i] = PlayerPrefs.GetString("time" 	+ i		);
			}
			
			else
			{
				records[i] = PlayerPrefs.GetFloat(	"ftime" 	+ lbString	+ i		);
				times[i] = PlayerPrefs.GetString(	"time" 		+ lbString	+ i		);
			}
		}//ends for
		
		if(pitCount >= pitTotal)
		{
			checkRecords(this.PitTimer.currentTime);
		}//END if
		
	}//END getRecords()
	/// <summary>
	/// Inserts mytime into the ascending table and shifts later entries down one, dropping the
	/// last. [10,20,30] with 15 becomes [10,15,20] and myRank is 1.
	/// </summary>
	public void checkRecords (float checkTime)
	{
		mytime = checkTime	;
		mytime_S = this.PitTimer.s_timetext	;
		
		//ARRAY	RECORD CHECK
		for(int i=0; i<times.Length; i++)
		{
			if(!lower)
			{
				// A stored 0 counts as an empty slot, so the first empty slot takes the new time.
				if(mytime < records[i] || records[i] == 0)
				{
					lower = true;
					newRecords[i] = mytime;
					newTimes[i] = mytime_S;
					myRank = i;
					
				}
				else
				{
					newRecords[i] = records[i];
					newTimes[i] = times[i];
				}
				
			}//END if not lower
			
			else
			{//starts else lower
				if(i>0)
				{//starts if i
					newRecords[i] = records[i-1];
					newTimes[i] = times[i-1];
				}//ends if i
				
				else
				{//starts else i [==0]
					newRecords[i] = records[0];
					newTimes[i] = times[0];
				}//ends else i
				
			}//ends else lower
				
		}//END for
		
		if(lower == false)
		{
			// 100 marks a time that made no rank.
			myRank = 100;
		}//END if
		
		setRecords();
		
	}//END checkRecords()
	public void setRecords ()
	{
		for(int i= 0; i < times.Length; i++)
		{
			if	(pitTotal <= 1)
			{
				PlayerPrefs.SetFloat	( "ftime"
										+ i	,
										newRecords[i]	);
				PlayerPrefs.SetString	( "time" 	
										+ i	,
										newTimes[i]	);
			}
			
			else
			{
				PlayerPrefs.SetFloat	(	"ftime" 	+ 
											lbString	+ i,
											newRecords[i]);
											
				
				PlayerPrefs.SetString	(	"time"	+
											lbString	+ i,	
											newTimes[i]	);
			}
			
		}
		
	}//END setRecords()
}//END class Records
