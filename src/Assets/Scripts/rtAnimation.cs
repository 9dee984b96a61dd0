/*
 * Drives the tire carrier's legacy Animation clips and the Parent's rtStep path clips from the
 * stage in GameplayController.fwStatus, once CarAnimation.pitStarted is set. Update starts a part
 * coroutine on every frame of its stage. onSwitch lets only the first of those calls do work, and
 * oldPart marks the stage that has already been handled. Each coroutine chains clips with
 * WaitForSeconds timed from clip lengths. When isTruck is set, it picks the _Truck variant of a
 * Parent clip. Renderer toggles hand over the new wheel and hide the old one.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class rtAnimation : MonoBehaviour
{
	public bool isTruck;
	public bool onSwitch;
	public int part;
	public int oldPart;
	public bool activeB;
	
	public  GameplayController GameplayController;
	public  CarAnimation CarAnimation;

	public GameObject handProp;
	
	public  GameObject Parent;
	
	public  GameObject RR_wheel;
	public  GameObject RR_wheel_New;
	public  GameObject RL_wheel_New;
		
	public virtual void Awake()
	{
	}
	
	/// <summary>
	/// vehicleType is fixed at 1, so this always sets isTruck to true.
	/// </summary>
	public virtual void SetVehicleType()
	{
		var vehicleType = 1;
		if (vehicleType == 0)
			isTruck = false;
		else
			isTruck = true;		
	}
		
	public virtual void Start()
	{
		part = 0;
		oldPart = 0;
		onSwitch = true;
		
		animation["Allrun"].wrapMode = WrapMode.Loop;
		animation["FTidle"].wrapMode = WrapMode.Loop;
		animation["FTrunCarry"].wrapMode = WrapMode.Loop;
		animation["FTidleCarry"].wrapMode = WrapMode.Once;
		animation["FTplaceTire"].wrapMode = WrapMode.Once;
		animation["FTpickTire"].wrapMode = WrapMode.Once;
		animation["FTpickTireWall"].wrapMode = WrapMode.Once;
		
		Parent.animation["rtStep1"].wrapMode = WrapMode.Clamp;
		Parent.animation["rtStep2"].wrapMode = WrapMode.Clamp;
		Parent.animation["rtStep3"].wrapMode = WrapMode.Clamp;
		Parent.animation["rtStep4"].wrapMode = WrapMode.Clamp;
		Parent.animation["rtStep5"].wrapMode = WrapMode.Clamp;
			
		// The carried tire in handProp starts visible. part3 and part8 hide it when the new wheel
		// is shown on the car.
		handProp.renderer.enabled = true;
	}
	public virtual void Update()
	{
		part = (int)GameplayController.fwStatus;
		if(!CarAnimation.pitStarted)
			animation.Play ("FTidle");
		else if(CarAnimation.pitStarted)
		{
			if(part==1)
				StartCoroutine (part1());
			if(part==3)
			{
				// This is true only on the first frame of stage 3 or 8, because the coroutine then
				// copies part into oldPart. That re-arms onSwitch once per stage.
				if(part>oldPart) onSwitch = true;
				StartCoroutine (part3());
			}
			if(part==7)
			{
				// The first frame of stage 7 starts part7, which sets oldPart to 7 at once. Every
				// later frame of stage 7 therefore plays FTidleCarry.
				if(part==oldPart)
					animation.Play ("FTidleCarry");
				else
					StartCoroutine (part7());
			}
			if(part==8)
			{
				if(part>oldPart) onSwitch = true;
				StartCoroutine (part8());
			}
		}
	}
	
	public virtual  IEnumerator part1()
	{
		if(!onSwitch)
			yield break;
		if (onSwitch)
		{
			onSwitch = false;
			// After waiting 0.45 s, the carrier carries the tire along rtStep1 and blends to the
			// carry idle after 70% of that clip's length. For example, a 2 s clip gives a 1.4 s
			// wait. The wait always uses rtStep1's length, even when the truck clip plays.
			yield return new WaitForSeconds(.45f); 
			if(!isTruck)
				Parent.animation.Play ("rtStep1");
			else
				Parent.animation.Play ("rtStep1_Truck");
			animation.Play ("FTrunCarry");
			yield return new WaitForSeconds(Parent.animation["rtStep1"].length*.7f);	
			animation.CrossFade ("FTidleCarry",.3f);		
 		}
	}
	
	
	public virtual  IEnumerator part3()
	{
		if(!onSwitch)
			yield break;
		if( onSwitch)
		{
			onSwitch = false;
			oldPart = part;
			// The sequence is: place the tire and show RR_wheel_New, run along rtStep2, play
			// FTpickTireWall, show handProp and hide RR_wheel, carry along rtStep3, then idle.
			// Every Parent wait uses the length of the non-truck clip.
			yield return new  WaitForSeconds(.8f);
			animation.Play ("FTplaceTire");
			yield return new  WaitForSeconds(animation["FTplaceTire"].length);
			handProp.renderer.enabled = false;
			RR_wheel_New.renderer.enabled = true;

			if(!isTruck)
				Parent.animation.Play ("rtStep2");
			else
				Parent.animation.Play ("rtStep2_Truck");
			animation.CrossFade ("Allrun",.2f);
			yield return new  WaitForSeconds(Parent.animation["rtStep2"].length);
			animation.CrossFade ("FTpickTireWall",.1f);
			yield return new  WaitForSeconds(animation["FTpickTireWall"].length);
			
			handProp.renderer.enabled = true;
			RR_wheel.renderer.enabled = false;
			animation.CrossFade ("FTrunCarry",.1f);
			if(!isTruck)
				Parent.animation.Play ("rtStep3");
			else
				Parent.animation.Play ("rtStep3_Truck");
			yield return new  WaitForSeconds(Parent.animation["rtStep3"].length);
			animation.CrossFade ("FTidle",.1f);
		}
	}
	
	
	public virtual  IEnumerator part7()
	{
		// There is no onSwitch gate here. Update's part == oldPart check is what keeps this from
		// starting again on later frames.
		oldPart = part;
		yield return new  WaitForSeconds(1);
		if(!isTruck)
			Parent.animation.Play ("rtStep4");
		else
			Parent.animation.Play ("rtStep4_Truck");
		animation.Play ("FTrunCarry");
		yield return new  WaitForSeconds(Parent.animation["rtStep4"].length);
	}
	
	public virtual  IEnumerator part8()
	{
		if(!onSwitch)
			yield break;
		if( onSwitch)
		{
			onSwitch = false;
			oldPart = part;
			// These are the same placement steps as in part3, for the left side. It shows
			// RL_wheel_New, runs along rtStep5 and ends in FTidle without a pickup.
			yield return new  WaitForSeconds(.8f);
			animation.Play ("FTplaceTire");
			yield return new  WaitForSeconds(animation["FTplaceTire"].length);
			handProp.renderer.enabled = false;
			RL_wheel_New.renderer.enabled = true;

			if(!isTruck)
				Parent.animation.Play ("rtStep5");
			else
				Parent.animation.Play ("rtStep5_Truck");
			animation.CrossFade ("Allrun",.2f);
			yield return new  WaitForSeconds(Parent.animation["rtStep5"].length);
			animation.CrossFade ("FTidle",.1f);
		}
	}
	
	public virtual  void Main()
	{
	}
}
