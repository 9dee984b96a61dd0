/*
 * Drives one crew member's legacy Animation clips and moves its Parent object through the pit
 * stop, choosing what to do each frame from the CarAnimation flags and the Gas.GasTank value
 * copied into part. Before carPitted the member idles, walks or plays G1over. Once the car is
 * pitted, stall starts stall1, which after 0.4 seconds makes ostall equal nstall; from then on
 * Update walks or pushes the Parent leftward instead of starting the part coroutines. Each part
 * coroutine acts once because it clears onSwitch first, and Update re-arms onSwitch only when part
 * reaches a new trigger value, tracked through oldPart.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class G1Animation : MonoBehaviour {
	public int part;
	/// <summary>
	/// Tank value at which part2, part3 or part4 last ran; comparing part against it lets Update
	/// re-arm onSwitch once per new value.
	/// </summary>
	public int oldPart;
	/// <summary>
	/// nstall and ostall start unequal; stall1 copies nstall into ostall, which switches Update to
	/// its walking and pushing branches.
	/// </summary>
	public int nstall;
	public int ostall;
	bool pitBegan;
	bool crewBegan;
	public bool onSwitch;
	public bool activeB;
	public GameObject[] handProp;
	public GameObject Parent;
	public GameplayController GameplayController;
	public CarAnimation CarAnimation;
	public Gas Gas;
	
	public virtual void Start (){
		part = 0;
		onSwitch = true;
		//Crew Animations
		animation["Allrun"].wrapMode = WrapMode.Loop;
		animation["Allpush"].wrapMode = WrapMode.Loop;
		animation["Allwalk"].wrapMode = WrapMode.Loop;
		animation["G2walk"].wrapMode = WrapMode.Loop;
		animation["G1place"].wrapMode = WrapMode.Loop;
		animation["G1idle"].wrapMode = WrapMode.Loop;
		// ClampForever clips hold their last frame, so the pose stays after take, hold and switch
		// finish.
		animation["G1take"].wrapMode = WrapMode.ClampForever;
		animation["G1hold"].wrapMode = WrapMode.ClampForever;
		animation["G1switch"].wrapMode = WrapMode.ClampForever;
		animation["G1over"].wrapMode = WrapMode.Once;
			
		Parent.animation["g1Step0"].wrapMode = WrapMode.ClampForever;
		Parent.animation["g1Step1"].wrapMode = WrapMode.ClampForever;
		Parent.animation["g1Step2"].wrapMode = WrapMode.ClampForever;
		
		handProp[0].renderer.enabled = false;
		handProp[1].renderer.enabled = false;
		handProp[2].renderer.enabled = false;
		handProp[3].renderer.enabled = false;
		nstall = 1;
		ostall = 0;
	}
	
	public virtual void Update (){
		part = Gas.GasTank;
		if (!CarAnimation.carPitted) {
			if (CarAnimation.pitStarted) {
				// crewBegan is set by BeginPit 0.2 seconds after pitStarted is first seen;
				// pitBegan keeps that coroutine from being started again on later frames.
				if (crewBegan) {
					if (part == 0) {
						animation.Play( "G1over" );
						Parent.animation.Play( "g1Step0" );
					}
					else if (ostall != nstall) {
						animation.Play( "G1idle" );
						
					}
					else {
						// Clip speed and leftward drift both scale with pushspeed: with pushspeed
						// 30 and a 0.02-second frame the Parent moves 30*0.02/15 = 0.04 units.
						animation["Allwalk"].speed = (CarAnimation.pushspeed / 12);
						animation.Play( "Allwalk" );
						var nx = (Parent.transform.position.x - ((CarAnimation.pushspeed * UnityEngine.Time.deltaTime) / 15));
						var v = Parent.transform.position;
						v.x = nx;
						Parent.transform.position = v;
					}
				}
				else if (pitBegan !=true) {
					pitBegan = true;
					StartCoroutine( BeginPit() );
				}
			}
			else {
				animation.Play( "G1idle" );
			}
		}
		else if (CarAnimation.carPitted) {
			if (!CarAnimation.stall) {
				if (ostall != nstall) {
					// part1 is started every frame while part is 0, but only the first call acts,
					// because it clears onSwitch before its first yield.
					if (part == 0) StartCoroutine( part1() );
					if (part == 1) {
						// oldPart starts at 0, so reaching 1 re-arms onSwitch once; part2 then
						// sets oldPart to 1 and later frames leave onSwitch alone. The same holds
						// at 10 after part3.
						if (part > oldPart) onSwitch=true;
						StartCoroutine( part2() );
					}
					if (part == 10) {
						if (part > oldPart) onSwitch = true;
						StartCoroutine( part3() );
					}
					if (part == 19) {
						onSwitch = true;
					}
					// part4 sets oldPart to 20 at once, so it is not restarted while onSwitch
					// stays true during g1Step2; once it clears onSwitch, each frame restarts it
					// only to play G1idle.
					if (part == 20 && (part > oldPart || !onSwitch)) StartCoroutine( part4() );
				}
				else {
					animation["Allwalk"].speed = (CarAnimation.pushspeed / 12);
					animation.Play( "Allwalk" );
					var nx = (Parent.transform.position.x - ((CarAnimation.pushspeed * UnityEngine.Time.deltaTime) / 15));
					var v = Parent.transform.position;
					v.x = nx;
					Parent.transform.position = v;
				}
			}
			else {
				if (ostall != nstall) {
					StartCoroutine( stall1() );
				}
				else stall2();
			}
		}
	}
	
	public virtual IEnumerator BeginPit (){
		yield return new WaitForSeconds(0.2f);
		crewBegan = true;
	}
	
	public virtual IEnumerator stall1 (){
		handProp[0].renderer.enabled = false;
		handProp[1].renderer.enabled = false;
		handProp[2].renderer.enabled = false;
		handProp[3].renderer.enabled = false;
		Parent.animation.Play( "G1Stall1" );
		animation.Play("Allrun");
		animation.CrossFade("Allpush",0.4f);
		yield return new WaitForSeconds(0.4f);
		ostall = nstall;
	}
	
	public virtual void stall2 (){
		animation.Play("Allpush");
		animation["Allpush"].speed = ((CarAnimation.pushspeed / 12));
		// Divides by 5 rather than 15, so pushing moves the Parent three times as far per frame as
		// walking at the same pushspeed.
		var nx = ((Parent.transform.position.x - ((CarAnimation.pushspeed * UnityEngine.Time.deltaTime) / 5)));
		var v = Parent.transform.position;
		v.x = nx;
		Parent.transform.position = v;
	}
	
	public virtual IEnumerator part1 (){
		if (!onSwitch) yield break;
		if (onSwitch) {
			onSwitch = false;
			Parent.animation.Play( "g1Step1" );
			animation.CrossFade( "Allrun",0.2f );
			yield return new WaitForSeconds(0.2f);
			animation.Play( "Allrun" );
			yield return new WaitForSeconds(0.3f);
			animation.CrossFade( "G1place",0.2f );
		}
	}
	
	public virtual IEnumerator part2 (){
		if (!onSwitch) yield break;
		if (onSwitch) {
			onSwitch = false;
			oldPart = part;
			animation.Play( "G1take" );
			animation.CrossFade( "G1hold",0.2f );
			yield return new WaitForSeconds((animation["G1hold"].length + 0.5f));
			handProp[0].renderer.enabled = true;
			handProp[1].renderer.enabled = false;
			handProp[2].renderer.enabled = true;
			handProp[3].renderer.enabled = false;
		}
	}
	
	public virtual IEnumerator part3 (){
		if (!onSwitch) yield break;
		if (onSwitch) {
			onSwitch = false;
			oldPart = part;
			animation.Play( "G1switch" );
			// The props swap to 1 and 3 a third of the way into G1switch, e.g. 0.5 seconds into a
			// 1.5-second clip.
			yield return new WaitForSeconds((animation["G1switch"].length / 3));
			handProp[0].renderer.enabled = false;
			handProp[1].renderer.enabled = true;
			handProp[2].renderer.enabled = false;
			handProp[3].renderer.enabled = true;
		}
	}
	
	public virtual IEnumerator part4 (){
		if (!onSwitch) {
			animation.Play( "G1idle" );
			yield break;
		}
		else if (onSwitch) {
			oldPart = part;
			// Mixes G1switch and G2walk at half weight each, fading in over 0.2 seconds while the
			// Parent plays g1Step2.
			animation.Blend("G1switch",0.5f,0.2f);
			animation.Blend("G2walk",0.5f,0.2f);
			Parent.animation.Play("g1Step2");
			yield return new WaitForSeconds(Parent.animation["g1Step2"].length);
			onSwitch = false;
		}
	}
}
