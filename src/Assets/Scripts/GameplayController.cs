/*
 * Runs a pit-stop sequence as a stage counter, fwStatus, which only fwProgress moves forward, one
 * step per call, up to 13. Update checks the current stage on every frame and sets the tire flags,
 * the pit timer and the tutorial step values for that stage. delayedProgress calls fwProgress
 * twice with a short pause between the calls. At stage 13 it stops the timer and starts the car's
 * exit. On the first frame there, if the tutorial is on, it also saves the tutorial as finished
 * and runs finTut.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameplayController : MonoBehaviour {

	/// <summary>
	/// Stage counter. It holds whole numbers from 0 to 13 because fwProgress only adds 1, so the
	/// exact == checks in Update work even though the field is a float.
	/// </summary>
	public float fwStatus;
	public bool fPsideDone;
	public bool showTire;
	public bool tireON;
	public bool cleaning;
	public bool allDone;
	public GameObject[] wheels;
	public GameObject[] eCar;
	
	//Reference Main scripts:
	public PitTimer PitTimer;
	public Testing_Interface Testing_Interface;
	public CarAnimation CarAnimation;
	public Factors Factors;
	public Tutorial Tutorial;

	public virtual void  Start (){
		allDone = false;
		fPsideDone = false;
		fwStatus = 0;
		tireON = true;
		showTire = false;
		cleaning = false;
		// The wheels stay hidden until stage 1 is reached with the car fully pitted.
		wheels[0].renderer.enabled = false;
		wheels[1].renderer.enabled = false;
		wheels[2].renderer.enabled = false;
		wheels[3].renderer.enabled = false;
	}
	
	public virtual void  Update (){ 
		// Enabled when car fully enters bay, shows tires
		if (fwStatus == 1 && CarAnimation.carPitted){
			// The pit timer is started only when the tutorial is off (tutON == 0).
			if (Tutorial.tutON == 0)
				PitTimer.timerState = true;
			wheels[0].renderer.enabled = true;
			wheels[1].renderer.enabled = true;
			wheels[2].renderer.enabled = true;
			wheels[3].renderer.enabled = true;
			showTire = false;
		}

		// Remove Tire and Show Brake
		if (fwStatus == 2)
		{
			// These branches run on every frame while the stage holds, so the tutorial values are
			// rewritten each frame rather than set once.
			showTire = true;
			Tutorial.bigStep = 4;
			Tutorial.step = 1;
		}
		// Disable Tire and Wheel Sliders
		if (fwStatus == 3){
			showTire = false;
			tireON = false;
		}

		
		// Show Brakes
		if (fwStatus == 4)
		{
			showTire = true;
			Tutorial.step = 2;
		}
		// Restoring Tire, trigger moving Wheel away, disabling Tire and Inflator
		if (fwStatus == 6){
			// fPsideDone is set here and never cleared except in Start.
			fPsideDone = true;
			showTire = false;
			tireON = true;
			Tutorial.step = 3;
		}

		// Show Tire, Hide Brakes
		if (fwStatus == 7)
			showTire = true;
		

		// Remove Tire				
		if (fwStatus == 8){
			showTire = false;
			tireON = false;
		}
				
		//Show Inflator
		if (fwStatus == 9)
			showTire = true;


		// Disable Inflator and Brakes					
		if (fwStatus == 10){
			showTire = false;
			Tutorial.bigStep = 5;
		}

		
		// Stages 0, 5, 11 and 12 have no branch, so the flags keep the values set at the previous
		// stage.
		if (fwStatus == 13)	{
			PitTimer.timerState = false;
			showTire = false;
			CarAnimation.StartCoroutine(CarAnimation.UnPitCar());
			// allDone limits the prefs write and finTut to the first frame at stage 13. The timer
			// stop and UnPitCar above run on every frame at this stage.
			if(allDone == false){
				if (Tutorial.tutON == 1)
				{
					PlayerPrefs.SetInt("Played",1);
					PlayerPrefs.SetInt("Tutorial", 0);
					StartCoroutine(finTut());
				}
				allDone = true;
			}
		}
	}
	
	/// <summary>
	/// Moves the tutorial to bigStep 7, then to 8 after 7 seconds, then to 9 after 4 more, so 9 is
	/// reached 11 seconds after the call.
	/// </summary>
	public virtual IEnumerator  finTut (){
		Tutorial.bigStep = 7;
		yield return new WaitForSeconds (7);
		Tutorial.bigStep = 8;
		yield return new WaitForSeconds (4);
		Tutorial.bigStep = 9;
	}
	
	/// <summary>
	/// The stage is checked before the first step. Example: from stage 2 it goes to 3 at once and
	/// to 4 after 0.4 s; from stage 3 it goes to 4 and then to 5 after 0.2 s.
	/// </summary>
	public virtual IEnumerator  delayedProgress (){
		if (fwStatus == 2 || fwStatus == 7)
		{
			fwProgress ();
			yield return new WaitForSeconds (0.4f);
			fwProgress ();
		}

		else {
			fwProgress ();
			yield return new WaitForSeconds (0.2f);
			fwProgress ();
		}

	}

	public virtual void fwProgress (){
		// The cap stops the count at 13: a call at 12 gives 13, and a call at 13 changes nothing.
		if (fwStatus <= 12) {
			fwStatus += 1;
		}
	}
	
	public virtual void  Main (){}
}
