/*
 * Drives a wheel changer's legacy Animation clips, the Parent's rwStep path clips and the rear
 * wheels' clips from the stage in GameplayController.fwStatus, once CarAnimation.pitStarted is
 * set. Stages here are not gated on CarAnimation.carPitted. Update calls Wrench or a part method
 * on every frame of a stage. onSwitch makes each action run once until it is re-armed, and oldPart
 * records the stage that re-armed it. The wrench in handProp is swapped for setProp[0] while
 * RR_wheel is pulled and for setProp[1] while RL_wheel is pulled. isTruck selects the _Truck clip
 * variants.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class rwAnimation : MonoBehaviour
{
    public bool isTruck;
    public bool onSwitch;
    public int part, oldPart;
    public float step1L;

    public GameplayController GameplayController;
    public CarAnimation CarAnimation;

    public GameObject handProp;

    public GameObject[] setProp;

    public GameObject RR_wheel;
    public GameObject RL_wheel;
    public GameObject Parent;

    public virtual void Awake()
    {
    }
    
    public virtual void SetVehicleType()
    {
		// vehicleType is fixed at 1, so isTruck always ends up true.
		var vehicleType = 1;
		if (vehicleType == 0)
			isTruck = false;
		else
			isTruck = true; 
    }

    public virtual void Start()
    {
        part = 0;
        onSwitch = true;

        animation["RunWwrench"].wrapMode = WrapMode.Loop;
        animation["FWidle"].wrapMode = WrapMode.Loop;
        animation["PullTire"].wrapMode = WrapMode.Once;
        animation["IdleWwrench"].wrapMode = WrapMode.Once;

        Parent.animation["rwStep1"].wrapMode = WrapMode.Clamp;
        Parent.animation["rwStep2"].wrapMode = WrapMode.Clamp;
        Parent.animation["rwStep3"].wrapMode = WrapMode.Clamp;
        // Both the Default and RL_wheel1 clips on RL_wheel are set to Clamp, because part8 plays
        // one or the other depending on isTruck.
        RL_wheel.animation["Default"].wrapMode = WrapMode.Clamp;
        RL_wheel.animation["RL_wheel1"].wrapMode = WrapMode.Clamp;

        handProp.renderer.enabled = true;
        setProp[0].renderer.enabled = false;
        setProp[1].renderer.enabled = false;
        // step1L is the length of rwStep1. It is read once here and used by part1 to time the
        // blend into the wrench idle.
        step1L = Parent.animation["rwStep1"].length;
    }
    public virtual void Update()
    {
        part = (int)GameplayController.fwStatus;
		if(!CarAnimation.pitStarted)
			animation.Play ("FWidle");
		else if(CarAnimation.pitStarted)
		{
			if (part == 1)
				StartCoroutine(part1());
			if (part == 2)
				Wrench();
			if (part == 3)
			{
				// This re-arms onSwitch only on the first frame of stage 3 or 8. part3 and part8
				// then set oldPart, so part > oldPart is false on later frames.
				if (part > oldPart) onSwitch = true;
				StartCoroutine(part3());
			}
			if (part == 4)
			{
				handProp.renderer.enabled = true;
				setProp[0].renderer.enabled = false;
				Wrench();
			}
			// Stage 5 has no re-arming step, so part5 does its work only if onSwitch is still true
			// when the stage begins.
			if (part == 5)
				StartCoroutine(part5());
			if (part == 7)
				Wrench();
			if (part == 8)
			{
				if (part > oldPart) onSwitch = true;
				StartCoroutine(part8());
			}
			if (part == 9)
			{
				handProp.renderer.enabled = true;
				setProp[1].renderer.enabled = false;
				Wrench();
			}
			if (part == 11)
			{
				// onSwitch is armed every frame and part11 never clears it, so the rwStep3 clip
				// and the FWidle cross-fade are issued on every frame of stage 11.
				onSwitch = true;
				part11();
			}
		}
    }
    public virtual void Wrench()
    {
        // This plays IdleWwrench once per arming and leaves onSwitch false. Stages 2, 4, 7 and 9
        // all go through it.
        if (!onSwitch)
            return;

        animation.Play("IdleWwrench");
        onSwitch = false;
    }


    public virtual IEnumerator part1()
    {
        if (!onSwitch)
            yield break;
        onSwitch = false;
        yield return new WaitForSeconds(.45f);
        if (!isTruck)
            Parent.animation.Play("rwStep1");
        else
            Parent.animation.Play("rwStep1_Truck");
        animation.Play("RunWwrench");
        // The wait is timed so that the 0.3 s blend ends as rwStep1 ends. For a 2.0 s clip, it
        // waits 1.7 s after starting the clip, blends for 0.3 s, then plays IdleWwrench outright.
        // step1L is rwStep1's length even when the truck clip plays.
        yield return new WaitForSeconds(step1L - .3f);
        animation.CrossFade("IdleWwrench", .3f);
        yield return new WaitForSeconds(.3f);
        animation.Play("IdleWwrench");
    }


    public virtual IEnumerator part3()
    {
        if (!onSwitch)
            yield break;
        if (onSwitch)
        {
            onSwitch = false;
            oldPart = part;
            animation.Play("PullTire");
            // isTruck picks which RR_wheel clip animates the wheel coming off, while the crew
            // member plays PullTire.
            if (!isTruck)
                RR_wheel.animation.Play("RR_wheel1");
            else
                RR_wheel.animation.Play("RR_wheel1_Truck");

            handProp.renderer.enabled = false;
            setProp[0].renderer.enabled = true;
            yield return new WaitForSeconds(animation["PullTire"].length);
        }
    }

    public virtual IEnumerator part5()
    {
        if (!onSwitch)
            yield break;
        if (onSwitch)
        {
            onSwitch = false;
            if (!isTruck)
                Parent.animation.Play("rwStep2");
            else
                Parent.animation.Play("rwStep2_Truck");
            animation.Play("RunWwrench");
            
			yield return new WaitForSeconds(.6f);
            
			animation.CrossFade("IdleWwrench", .3f);
            
			yield return new WaitForSeconds(.1f);
            
			animation.Play("IdleWwrench");
        }
    }


    public virtual IEnumerator part8()
    {
        if (!onSwitch)
            yield break;
        if (onSwitch)
        {
            onSwitch = false;
            oldPart = part;
            animation.Play("PullTire");
            // A non-truck plays RL_wheel's Default clip, and a truck plays RL_wheel1.
            if (!isTruck)
                RL_wheel.animation.Play("Default");
            else
                RL_wheel.animation.Play("RL_wheel1");

            handProp.renderer.enabled = false;
            setProp[1].renderer.enabled = true;
            yield return new WaitForSeconds(animation["PullTire"].length);
        }
    }
    /// <summary>
    /// Once per arming, this puts the wrench back in hand, hides setProp[1] and plays the wrench
    /// idle. Update does the same steps inline for stage 9.
    /// </summary>
    public virtual void part9()
    {
        if (!onSwitch)
            return;
        if (onSwitch)
        {
            onSwitch = false;
            handProp.renderer.enabled = true;
            setProp[1].renderer.enabled = false;
            animation.Play("IdleWwrench");
        }
    }
    public virtual void part11()
    {
        if (!onSwitch)
            return;
        if (onSwitch)
        {
			if(!isTruck)
				Parent.animation.Play ("rwStep3");
			else
				Parent.animation.Play ("rwStep3_Truck");
			animation.CrossFade ("FWidle",.3f);	
        }
    }
    public virtual void Main()
    {
    }
}
