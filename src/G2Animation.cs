/*
 * Animates a second crew member and its Parent in the same way as G1Animation, with its own clips,
 * a walking drift divided by 10 and a five-step Parent path. Gas.GasTank is read directly each
 * frame. At 0 it starts part1, at 1 it starts part2, at 10 and 11 it calls part3 and part4
 * directly, and at 20 it starts part5, while 9 and 19 only re-arm onSwitch. onSwitch makes each
 * step act once, and oldTank records the value at which part2 or part5 ran.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class G2Animation : MonoBehaviour {
	public bool onSwitch;
	public int Switch;
	public int oldTank;
	public int nstall;
	public int ostall;
	public GameObject[] handProp;
	public GameObject Parent;
	public GameplayController GameplayController;
	public Gas Gas;
	public CarAnimation CarAnimation;
	
	public virtual void Start (){
		Switch = 0;
		onSwitch = true;
		//Crew Animations
		animation["Allrun"].wrapMode = WrapMode.Loop;
		animation["Allpush"].wrapMode = WrapMode.Loop;
		animation["G2walk"].wrapMode = WrapMode.Loop;
		animation["Allwalk"].wrapMode = WrapMode.Loop;
		animation["G2idle"].wrapMode = WrapMode.Loop;
		animation["G2carry"].wrapMode = WrapMode.Once;
		animation["G2grabnew"].wrapMode = WrapMode.Once;
		animation["G2place"].wrapMode = WrapMode.Once;
		animation["G2pull1"].wrapMode = WrapMode.Once;
		animation["G1over"].wrapMode = WrapMode.Once;
		
		Parent.animation["g2Step0"].wrapMode = WrapMode.ClampForever;
		Parent.animation["g2Step1"].wrapMode = WrapMode.ClampForever;
		Parent.animation["g2Step2"].wrapMode = WrapMode.ClampForever;
		Parent.animation["g2Step3"].wrapMode = WrapMode.ClampForever;
		Parent.animation["g2Step4"].wrapMode = WrapMode.ClampForever;
		
		// Both hand props start visible; part2 hides them and shows them again during the grab.
		handProp[0].renderer.enabled = true;
		handProp[1].renderer.enabled = true;
		nstall = 1;
		ostall = 0;
	}
	
	public virtual void Update (){
		if (!CarAnimation.carPitted) {
			if (CarAnimation.pitStarted) {
				if (Gas.GasTank == 0) {
					animation.Play( "G1over" );
					Parent.animation.Play("g2Step0");
				}
				else if (ostall != nstall) {
					animation.Play( "G2idle" );
				}
				else {
					animation["Allwalk"].speed = ((CarAnimation.pushspeed / 12));
					animation.Play( "Allwalk" );
					var nx = ((Parent.transform.position.x - ((CarAnimation.pushspeed * UnityEngine.Time.deltaTime) / 10)));
					var v = Parent.transform.position;
					v.x = nx;
					Parent.transform.position = v;
				}
			}
			else {animation.Play( "G2idle" );}
		}
		else if (CarAnimation.carPitted) {
			if (!CarAnimation.stall) {
				if (ostall != nstall) {
					if (Gas.GasTank == 0) {StartCoroutine( part1() );}
					if (Gas.GasTank == 1) {
						// oldTank starts at 0, so reaching 1 re-arms onSwitch once; part2 sets
						// oldTank to 1 immediately, so later frames at 1 find onSwitch false and
						// return.
						if (Gas.GasTank > oldTank) onSwitch = true;
						StartCoroutine( part2() );
					}
					if (Gas.GasTank == 9) {
						onSwitch = true;
					}
					if (Gas.GasTank == 10) {part3();}
					if (Gas.GasTank == 11) {
						// onSwitch is set just before the call, so part4 acts on every frame while
						// the tank reads 11.
						onSwitch = true;
						part4();
					}
					if (Gas.GasTank == 19) {
						onSwitch = true;
					}
					// part5 sets oldTank to 20 at once, so it is not restarted while g2Step4
					// plays; after it clears onSwitch, each frame restarts it only to play G2idle.
					if (Gas.GasTank == 20 && (Gas.GasTank > oldTank || !onSwitch)) StartCoroutine( part5() );
				}
				else {
					animation["Allwalk"].speed = ((CarAnimation.pushspeed / 12));
					animation.Play( "Allwalk" );
					var nx = ((Parent.transform.position.x - ((CarAnimation.pushspeed * UnityEngine.Time.deltaTime) / 10)));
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
	
	public virtual IEnumerator stall1 (){
		handProp[0].renderer.enabled = false;
		handProp[1].renderer.enabled = false;
		Parent.animation.Play( "G2Stall1" );
		animation.Play("Allrun");
		animation.CrossFade("Allpush",0.5f);
		// Waits out the 0.5-second cross-fade before marking the stall handled; until then Update
		// keeps starting stall1.
		yield return new WaitForSeconds(0.5f);
		ostall = nstall;
	}
	
	public virtual void stall2 (){
		animation.Play("Allpush");
		animation["Allpush"].speed = ((CarAnimation.pushspeed / 12));
		var nx = ((Parent.transform.position.x - ((CarAnimation.pushspeed * UnityEngine.Time.deltaTime) / 5)));
		var v = Parent.transform.position;
		v.x = nx;
		Parent.transform.position = v;
	}
	
	public virtual IEnumerator part1 (){
		if (!onSwitch) {
			yield break;
		}
		if (onSwitch) {
			onSwitch=false;
			Parent.animation.Play("g2Step1");
			animation.Play("G2walk");
			yield return new WaitForSeconds(Parent.animation["g2Step1"].length);
			animation.Play("G2place");
		}
	}
	
	public virtual IEnumerator part2 (){
		if (!onSwitch) {
			yield break;
		}
		if (onSwitch) {
			onSwitch = false;
			oldTank = Gas.GasTank;
			animation.Play( "G2pull1" );
			// Sequence: the pull clip plus 0.1 seconds, then hide the props and run along g2Step2,
			// then grab. The props reappear halfway into G2grabnew, and after a further 1.5 clip
			// lengths (two in all, e.g. 2 seconds for a 1-second clip) the Parent walks g2Step3.
			yield return new WaitForSeconds((animation["G2pull1"].length + 0.1f));
			handProp[0].renderer.enabled = false;
			handProp[1].renderer.enabled = false;
			
			Parent.animation.Play("g2Step2");
			animation.Play("Allrun");
			yield return new WaitForSeconds(Parent.animation["g2Step2"].length);
			animation.Play("G2grabnew");
			yield return new WaitForSeconds(animation["G2grabnew"].length / 2);
			handProp[0].renderer.enabled = true;
			handProp[1].renderer.enabled = true;
			yield return new WaitForSeconds(animation["G2grabnew"].length * 1.5f);
			Parent.animation.Play("g2Step3");
			animation.Play("G2walk");
		}
	}
	
	public virtual void part3 (){
		if (!onSwitch) return;
		if (onSwitch) {
			animation.CrossFade("G2place",0.1f);
			animation.Stop();
			onSwitch=false;
		}
	}
	
	public virtual void part4 (){
		if (!onSwitch) return;
		if (onSwitch) {
			animation.Play("G2place");
			onSwitch=false;
		}
	}
	
	public virtual IEnumerator part5 (){
		if (!onSwitch) {
			animation.Play( "G2idle" );
			yield break;
		}
		else if (onSwitch) {
			oldTank = Gas.GasTank;
			Parent.animation.Play("g2Step4");
			animation.Play("G2walk");
			// onSwitch stays true until the Parent's g2Step4 clip has run its full length.
			yield return new WaitForSeconds(Parent.animation["g2Step4"].length);
			onSwitch = false;
		}
	}
}
