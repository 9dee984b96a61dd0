using UnityEngine;
using System.Collections;
[System.Serializable]

public class ftAnimation : MonoBehaviour
{
	//This script controls the animations of the front right tire animations
	
	//variables
	public int part, oldPart;
	public float idleValue;
	public bool onSwitch;
	public GameObject handProp, FR_wheel, FR_wheel_New, FL_wheel_New, Parent;

	//scripts
	public GameplayController GameplayController;
	public CarAnimation CarAnimation;
	public GUIdrag GUIdrag;
	public Factors Factors;

	public void Start () {
		idleValue = 3;
		part = 0;
		oldPart = 0;
		onSwitch = true;
		animation["Allrun"].wrapMode = WrapMode.Loop;
		animation["FTidle"].wrapMode = WrapMode.Loop;
		animation["FTrunCarry"].wrapMode = WrapMode.Loop;
		animation["FTwipeGrill"].wrapMode = WrapMode.Loop;
		animation["G2idle"].wrapMode = WrapMode.Loop;
		// ClampForever holds the last frame of the clip after it ends.
		animation["Allunpit"].wrapMode = WrapMode.ClampForever;
		animation["FTidleCarry"].wrapMode = WrapMode.Once;
		animation["FTplaceTire"].wrapMode = WrapMode.Once;
		animation["FTpickTire"].wrapMode = WrapMode.Once;
		animation["FTpickTireWall"].wrapMode = WrapMode.Once;
		
		
		Parent.animation["ftStep1"].wrapMode = WrapMode.ClampForever;
		Parent.animation["ftStep2"].wrapMode = WrapMode.ClampForever;
		Parent.animation["ftStep3"].wrapMode = WrapMode.ClampForever;
		Parent.animation["ftStep4"].wrapMode = WrapMode.ClampForever;
		Parent.animation["ftStep5"].wrapMode = WrapMode.ClampForever;
		Parent.animation["ftStep6"].wrapMode = WrapMode.ClampForever;
		
		FR_wheel.animation["FR_wheel1"].wrapMode = WrapMode.ClampForever;
		FR_wheel.animation["FR_wheel2"].wrapMode = WrapMode.ClampForever;
		
		handProp.renderer.enabled = true;
		FR_wheel.renderer.enabled = false;
}
	
	/// <summary>
	/// Update runs every frame and starts coroutines each time. onSwitch and oldPart are what keep
	/// each sequence from running more than once.
	/// </summary>
	public void Update () {
		//part of the process
		part = (int)GameplayController.fwStatus;
		
		//idle
		if (part <= 1 && !CarAnimation.pitStarted)
			animation.Play("FTidle");
		
		//wait till gratz switch to start pit animations
		else if (CarAnimation.pitStarted == true)
			{
			//first part
			if (part == 1)
				StartCoroutine(part1());
			
			//part3 - repeatable
			if (part == 3)
				{
				// onSwitch is re-armed only when the status moves past oldPart. part3 sets oldPart
				// to 3, so staying on status 3 does not re-arm it.
				if (part > oldPart) onSwitch = true;
				StartCoroutine(part3());
				}	
				
			//part 7
			if (part == 7)
				{	
				// part7 sets oldPart at once, so only the first frame of status 7 starts it. Later
				// frames play FTidleCarry.
				if(part == oldPart)
				animation.Play("FTidleCarry");
				else
				StartCoroutine(part7());
				}
			
			//part 8 - second throw
			if (part == 8)
				{
				if (part > oldPart) onSwitch = true;
				StartCoroutine(part8());
				}
			
			if (part == 11)
				{
				
				if (part != oldPart)
					onSwitch = true;
				
				//grill skipped
				else if (Factors.skip == true)
					StartCoroutine(part12());
				
				//part 11
				else if (part == oldPart)
					{
					// A grillFactor of 0 runs the wipe in part11. Any other value goes to unpit.
					if (Factors.grillFactor == 0)
						{
						StartCoroutine(part11());
						}
					else
						StartCoroutine(part12());
					}
				}
			
			//part 12
			if (part == 12)
				{
				StartCoroutine(part12());
				
				if (part != oldPart)
					onSwitch = true;
				}
				
			//part 13 - unpit
			if (part == 13)
				{
				// part13 sets oldPart only after Allunpit finishes.
				if (part != oldPart)
				StartCoroutine(part13());
				}


			}
	}

	//RACEBY
	IEnumerator part1 () {
		
		if (onSwitch == false)
			yield break;
		
		//first time pressing play - play the sequence!
		if (onSwitch == true)
			{
			onSwitch = false;
			Parent.animation.Play("ftStep1");
			animation.Play("FTrunCarry");
			
			//wait till reaching tire
			yield return new WaitForSeconds(Parent.animation["ftStep1"].length * 0.7f);
			animation.CrossFade("FTidleCarry", 0.3f);
			}
	}
	
	//REMOVE FRONT WHEEL
	IEnumerator part3 () {
		
		if (onSwitch == false)
			yield break;
		
		//first time pressing play - play the sequence!
		if (onSwitch == true)
			{
			// onSwitch is cleared before the first yield, so copies started on later frames exit
			// at once.
			onSwitch = false;
			oldPart = part;
			//ease into placetire
			yield return new WaitForSeconds(0.8f);
			animation.Play("FTplaceTire");
			
			//wait for animation
			yield return new WaitForSeconds(animation["FTplaceTire"].length);
			// The carried tire is hidden and the mounted one shown only after FTplaceTire has
			// fully played.
			handProp.renderer.enabled = false;
			FR_wheel_New.renderer.enabled = true;
	
			//READY TO GO
			//step 2
			Parent.animation.Play("ftStep2");
			animation.CrossFade("Allrun", 0.2f);
			yield return new WaitForSeconds(Parent.animation["ftStep2"].length);
			
			//START 3
			//pick up wheel
			animation.CrossFade("FTpickTire", 0.1f);
			FR_wheel.animation.Play("FR_wheel2");
			yield return new WaitForSeconds(animation["FTpickTire"].length);
			handProp.renderer.enabled = true;
			FR_wheel.renderer.enabled = false;
			
			//ready to go
			animation.CrossFade("FTrunCarry", 0.1f);
			Parent.animation.Play("ftStep3");
			yield return new WaitForSeconds(Parent.animation["ftStep3"].length);
			
			//done
			animation.CrossFade("FTidle", 0.1f);
			}
	}
	
	IEnumerator part7 () {
	
	oldPart = part;
	
	yield return new WaitForSeconds(1);
		
	//first part, RUN TO CAR
	Parent.animation.Play("ftStep4");
	animation.Play("FTrunCarry");
	yield return new WaitForSeconds(Parent.animation["ftStep4"].length);
		
	}
	
	//RIGHT and LEFT FRONT
	IEnumerator part8 () {
		
		if (onSwitch == false)
			{
			// Setting oldPart to 11 while the status is still 8 makes status 11 count as already
			// seen. Update then goes straight to the grill or skip branch instead of re-arming
			// onSwitch.
			oldPart = 11;
			}
		
		//first time pressing play - play the sequence!
		else if (onSwitch == true)
			{
			onSwitch = false;
			oldPart = part;
			
			//ease into placetire
			yield return new WaitForSeconds(0.8f);
			animation.Play("FTplaceTire");
			
			//wait for animation
			yield return new WaitForSeconds(animation["FTplaceTire"].length);
			handProp.renderer.enabled = false;
			FL_wheel_New.renderer.enabled = true;

			//step 2
			Parent.animation.Play("ftStep5");
			yield return new WaitForSeconds(Parent.animation["ftStep5"].length);
			animation.CrossFade("FTwipeGrill", 0.5f);
			
			oldPart = 11;
			}
	}
	
	//GRILL
	IEnumerator part11 () {
		
		//grill wipe
		oldPart = part;

		if (GUIdrag.ragSelect == true)
			animation.Play("FTwipeGrill");
		else
			{
			yield return new WaitForSeconds(0.2f);
			animation.Stop();
			}
	}
	
	//UNPIT
	IEnumerator part12 () {
		
		// Once the unpit step has run, later calls fall back to the idle cycle.
		if (onSwitch == false)
			StartCoroutine(idle());
			
		else if (onSwitch == true)
			{
				if (CarAnimation.stall == false)
				{
				//plays when grill wipe is complete - completed is set to true in grillCheck
				
				if (part == 12)
					{
					
					// onSwitch and oldPart change only after the whole Allunpit clip has played.
					animation.CrossFade("Allunpit", 0.5f);
					
					yield return new WaitForSeconds(animation["Allunpit"].length);
					oldPart = part;
					onSwitch = false;
					}
				
				//if skipping grill wiping
				else if (part == 11)
					{
					animation.CrossFade("G2idle", 0.3f);
					onSwitch = false;
					oldPart = part;	
					}
				
				}
		
			else
				{
			
				//plays when stall is set to true in grillcheck
				Parent.animation.Play("ftStep6");
				animation.Play("Allrun");
				yield return new WaitForSeconds(0.5f);
				animation.CrossFade("G2idle", 0.3f);
				onSwitch = false;
				oldPart = part;
				
				}
			}
	}
	
	//UNPIT 13
	IEnumerator part13 () {
			
			animation.Play("Allunpit");
			yield return new WaitForSeconds(animation["Allunpit"].length);
			oldPart = part;
	
	}
	
	//idle and idle check
	IEnumerator idle () {
	// idleValue adds up frame time between calls. Below 3 the animation is held stopped; at 3 or
	// more G2idle plays and the counter restarts at 0. Start sets it to 3, so the first call plays
	// G2idle.
	if(idleValue < 3)
		{
		idleValue += Time.deltaTime;
		animation.Stop();
		}
	
	//if changing idle state
	else if (idleValue >= 3)
		{
		animation.Play("G2idle");
		yield return new WaitForSeconds(animation["G2idle"].length);
		idleValue = 0;
		}
	}
	}
