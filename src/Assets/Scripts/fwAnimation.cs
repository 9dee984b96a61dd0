/*
 * Drives one crew member's legacy Animation clips, plus clips on Parent and the front wheels, from
 * the stage number read each frame from GameplayController.fwStatus. Update sends each stage to
 * Wrench or to a part method on every frame of that stage. The onSwitch flag lets each action do
 * its work only once until it is re-armed, and oldPart records the stage that last re-armed it.
 * Stage 1 runs only before CarAnimation.carPitted is set, and later stages only after it is set.
 * The wrench in handProp is swapped for the tire props in setProp while a wheel is pulled.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class fwAnimation : MonoBehaviour
{
	/// <summary>
	/// part is the current stage copied from fwStatus. oldPart is the stage whose coroutine last
	/// ran, so part &gt; oldPart holds only on the first frame of a new stage.
	/// </summary>
	public int part, oldPart;
	public float step1L;
	
	public  GameplayController GameplayController;
	public  CarAnimation CarAnimation;
	
	public GameObject handProp;
	
	public  GameObject[] setProp;
	 
	public  GameObject FR_wheel;
	public  GameObject FL_wheel;
			
	public bool onSwitch;
	public  GameObject Parent;
			
	public virtual void Start()
	{
		part = 0;
		onSwitch = true;

		animation["RunWwrench"].wrapMode = WrapMode.Loop;
		animation["FWidle"].wrapMode = WrapMode.Loop;
		animation["PullTire"].wrapMode = WrapMode.Once;
		animation["IdleWwrench"].wrapMode = WrapMode.Once;
		
		Parent.animation["fwStep1"].wrapMode = WrapMode.Clamp;
		Parent.animation["fwStep2"].wrapMode = WrapMode.Clamp;
		Parent.animation["fwStep3"].wrapMode = WrapMode.Clamp;
		FL_wheel.animation["FL_wheel1"].wrapMode = WrapMode.Clamp;
		
		// The wrench starts visible and both tire props start hidden. part3 and part8 swap them,
		// and stages 4 and 9 swap them back.
		handProp.renderer.enabled = true;
		setProp[0].renderer.enabled = false;
		setProp[1].renderer.enabled = false;
		
		step1L = Parent.animation["fwStep1"].length;
	}
	public virtual void Update()
	{
		// This is read every frame, so the branches below run again and again for as long as a
		// stage lasts.
		part = (int)GameplayController.fwStatus;	
		
		if (!CarAnimation.carPitted)	
		{
			if(!CarAnimation.pitStarted)
				animation.Play ("FWidle");
			else if(part==1)
				StartCoroutine (part1());
		}
		else if (CarAnimation.carPitted)
		{
			if(part==2)
				Wrench ();	
			if(part==3)
			{
				// This re-arms onSwitch only on the first frame of stage 3. part3 then sets
				// oldPart to 3, so coroutines started on later frames exit at once.
				if (part > oldPart) onSwitch = true;
				StartCoroutine (part3());
			}
			if(part==4)
			{
				// Stage 4 puts the wrench back in hand and hides the first tire prop on every
				// frame, then plays the wrench idle if onSwitch is still armed.
				handProp.renderer.enabled = true;
				setProp[0].renderer.enabled = false;
				Wrench ();	
			}
			if(part==5)
			{
				if (part > oldPart) onSwitch = true;
				StartCoroutine (part5());	
			}
			if (part==7)
				Wrench ();
			if(part==8)
			{
				if (part > oldPart) onSwitch = true;
				StartCoroutine (part8());	
			}
			if(part==9)
			{
				handProp.renderer.enabled = true;
				setProp[1].renderer.enabled = false;
				Wrench ();	
			}
			if(part==11)
			{
				// onSwitch is set every frame and part11 never clears it, so fwStep3 and the
				// FWidle cross-fade are called on every frame of stage 11.
				onSwitch = true;
				part11 ();	
			}
		}
	}
	public virtual  void Wrench()
	{
		// This plays IdleWwrench only when onSwitch is armed, then disarms it. Stages 2, 4, 7 and
		// 9 share it, so it plays at most once per arming.
		if(!onSwitch)
			return;
            
		animation.Play ("IdleWwrench");
		onSwitch = false;
	}
	
	
	public virtual  IEnumerator part1()
	{
		if(!onSwitch)
			yield break;
		if (onSwitch)
		{	
			onSwitch = false;
			Parent.animation.Play ("fwStep1");
			animation.Play ("RunWwrench");
			// The crew member runs with the wrench for 0.6 s and blends for 0.3 s into the wrench
			// idle. Once the blend time has passed, the idle is played outright.
			yield return new  WaitForSeconds(.6f);
			
			animation.CrossFade ("IdleWwrench",.3f);
			yield return new  WaitForSeconds(.3f); 
			animation.Play ("IdleWwrench");
		}
	}
	
	
	public virtual  IEnumerator part3()
	{
		if(!onSwitch)
			yield break;
		if(onSwitch)
		{
			onSwitch = false;
			oldPart = part;
			animation.Play ("PullTire");
			FR_wheel.animation.Play ("FR_wheel1");
			handProp.renderer.enabled = false;
			setProp[0].renderer.enabled = true;
			yield return new  WaitForSeconds(animation["PullTire"].length);	
		}
	}
		
	public virtual  IEnumerator part5()
	{
		if(!onSwitch)
			yield break;
		if(onSwitch)
		{
			onSwitch = false;
			oldPart = part;
			Parent.animation.Play ("fwStep2");
			animation.Play ("RunWwrench");
			
			yield return new WaitForSeconds(.6f);
			
			animation.CrossFade ("IdleWwrench",.3f);
			yield return new WaitForSeconds(.1f); 
			animation.Play ("IdleWwrench");
		}
	}
	
	
	public virtual  IEnumerator part8()
	{
		if(!onSwitch)
			yield break;
		if (onSwitch)
		{
			onSwitch = false;
			oldPart = part;
			animation.Play ("PullTire");	
			FL_wheel.animation.Play ("FL_wheel1");
			handProp.renderer.enabled = false;
			setProp[1].renderer.enabled = true;
			yield return new  WaitForSeconds(animation["PullTire"].length);
		}
	}
	public virtual  void part9()
	{
		if(!onSwitch)
			return;
		if (onSwitch)
		{
			onSwitch = false;
			handProp.renderer.enabled = true;
			setProp[1].renderer.enabled = false;
			animation.Play ("IdleWwrench");
		}
	}
	
	public virtual  void part11()
	{
		if(!onSwitch)
			return;
		if (onSwitch)
		{
			Parent.animation.Play ("fwStep3");
			animation.CrossFade ("FWidle",.3f);	
		}
	}
	public virtual  void Main()
	{
	}
}
