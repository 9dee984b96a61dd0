/*
 * Drives the windshield crew member's body animation, the parent object's movement and the wipe
 * sound from GameplayController.fwStatus on each frame. Update turns that status into a phase:
 * idle at 0, a run to the car once it is pitted at 1, wiping while the rag is held, then a walk
 * back, or at 13 an unpit animation, once Factors.wsFactor reaches 1. Coroutines part1 and part3
 * copy part into oldPart, and part2 and part3 clear onSwitch, which moves later frames on to the
 * next phase or to idle.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]

public class XAnimation : MonoBehaviour
{
	//This script controls the animations of the windshield crew member
	
	//VARS
	public int part, oldPart;
	public float idleValue;
	public Vector3 begin;
	public bool onSwitch;
	public GameObject Parent, windshield;
	
	//Scripts
	public Factors Factors;
	public GUIdrag GUIdrag;
	public GameplayController GameplayController;
	public CarAnimation CarAnimation;

	public void Start () {
		idleValue = 0;
		part = 0;
		oldPart = 0;
		onSwitch = true;
		animation["Allrun"].wrapMode = WrapMode.Loop;
		animation["Allwalk"].wrapMode = WrapMode.Loop;
		animation["Xwipe"].wrapMode = WrapMode.Loop;
		animation["G2idle"].wrapMode = WrapMode.Loop;
		// ClampForever holds the last frame, so the crew member stays in the unpit pose after it
		// ends.
		animation["Allunpit"].wrapMode = WrapMode.ClampForever;
		
		Parent.animation["XStep1"].wrapMode = WrapMode.ClampForever;
		Parent.animation["XStep2"].wrapMode = WrapMode.ClampForever;
		Parent.transform.position = begin;
}
	
	public void Update () {
		//part of the process
		part = (int)GameplayController.fwStatus;
		
		//idle
		if (part == 0)
			StartCoroutine(idle());
		
		//get out of car and wipe the windshield
		if (part == 1 && CarAnimation.carPitted == true)
			{
			//first part
			if (part > oldPart)
				{
				// Runs while part is above oldPart; part1 sets oldPart only after 0.5 s, after
				// which the wiping branch below takes over.
				StartCoroutine(part1());
				}				
			//second part
			if (part == oldPart)
				{
				if (GUIdrag.ragSelect == true)
					{
					animation.Play("Xwipe");
					// Starts the clip only when it is silent, so it does not restart on each frame
					// the rag is held.
					if (windshield.audio.isPlaying == false)
						{
							windshield.audio.Play();
							windshield.audio.loop = true;
						}
					}
				else
					{	
					animation.CrossFade("Xwipe", 0.1f);
					windshield.audio.loop = false;
					}
				}
			}
		
	
		//second part wipin
		if (part > 1 && part < 13)
			{
			if (GUIdrag.ragSelect == true)
				{
				animation.Play("Xwipe");
				windshield.audio.loop = true;
				}
				
			else
				{
				animation.Stop();
				windshield.audio.loop = false;
				}
			}
	
		//part3
		if (Factors.wsFactor == 1 && part <= 11)
		{
		windshield.audio.Stop();
		
		if (onSwitch == true)
			StartCoroutine(part2());
		else 
		StartCoroutine(idle());
		}
	
		//part33 - last step!
		if(Factors.wsFactor == 1 && part == 13){
			
			windshield.audio.Stop();
			
			if(onSwitch == true)
				StartCoroutine(part3());
			else
				StartCoroutine(idle());
			}
	}
	
	//running to the car
	IEnumerator part1 () {
		Parent.animation.Play("XStep1");
		animation.Play("Allrun");
		yield return new WaitForSeconds(0.5f);
		oldPart = part;
		
	}
	
	//part 3 now - 
	//walking back
		IEnumerator part2() {
		Parent.animation.Play("XStep2");
		animation.Play("Allwalk");
		// Waits the full length of the XStep2 clip before onSwitch is cleared and later frames go
		// to idle.
		yield return new WaitForSeconds(Parent.animation["XStep2"].length);
		onSwitch = false;
	}
	
	//UNPIT
	IEnumerator part3 () {
	animation.Play ("Allunpit");
	yield return new WaitForSeconds(3);
	oldPart = part;
	
	onSwitch = false;
	}
	
		//idle and idle check
	IEnumerator idle () {
	// Each call adds one frame's time; at 60 fps about 180 idle frames pass before G2idle plays
	// once and the count resets.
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
