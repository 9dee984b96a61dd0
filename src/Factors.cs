/*
 * Tracks a pit stop's tasks for one car. Awake rolls random windshield-dirt and grill-debris
 * counts, and Start spawns that many Dirt and Debris objects, each linked back to this component.
 * WS_clean and G_clean lower those counts. Every frame, Update sums the task factors against the
 * completion target, marks the windshield and grill done once their counts drop low enough, and
 * watches for a go-button touch. The go press either finishes the stop or starts a stall.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Factors : MonoBehaviour {
	public int jackFactor;
	public int gasFactor;
	public int wheelFactor;
	public int grillFactor;
	public int stallFactor;
	public float stallChance;
	public int goFactor;
	public int wsFactor;
	public int completionTarget = 8;
	public int completionLevel;
	public int wsDirt;
	public int wsDebris;
	public UnityEngine.Rect goButt;
	public bool wsClean;
	public bool gClean;
	public bool skip;
	public int count;
	public Touch touch;
	int g;
	int e;
	int i;
	GameObject dirtP;
	GameObject debP;
	public GameObject dirtPrefab;
	public GameObject[] debrisPrefab;
	public GameObject grill;
	public GameObject grillRag;
	public GameObject windshield;
	public GameObject rag;
	public GameObject gRag;
	public GameObject wRag;
	public GameObject car;
	public GameObject chassis;
	public GameObject grillInd;
	public PitTimer PitTimer;
	public CarAnimation CarAnimation;
	public GameplayController GameplayController;
	public Tutorial Tutorial;
	public Debris Debris;
	public Dirt Dirt;
	public GUIdrag[] GUIdrag;
	
	
	public virtual void Awake (){
		// The int Random.Range excludes its maximum, so dirt is 20–29, debris is 10–14 and
		// stallChance is 2 or 3. These run in Awake so the counts exist before Start spawns
		// objects.
		wsDirt = Random.Range( 20, 30 );
		wsDebris = Random.Range( 10, 15 );
		stallChance = Random.Range( 2, 4 ); 
	}
	
	public virtual void Start (){
		MakeDebris();
		MakeDirt();
		grillInd.renderer.enabled = false;
		wsClean = false;
		gClean = false;
		skip = false;
		jackFactor = 0;
		gasFactor = 0;
		wheelFactor = 0;
		wsFactor = 0;
		grillFactor = 0;
		goFactor = 0;
		// Replaces the field default of 8. Windshield, grill and go each reach only 1, so gas plus
		// wheel must total 4 to reach 7.
		completionTarget = 7;
		completionLevel = 0;
		// On an 800×480 screen this gives x 0, y 402, width 235, height 75.
		goButt = new UnityEngine.Rect( 0, (Screen.height * 0.8375f), (Screen.width * 0.29375f), (Screen.height * 0.15625f) );
	}
	
	public virtual void MakeDirt (){
		for (i = 0; i < wsDirt; i++) {
			dirtP = ((GameObject)(Instantiate( dirtPrefab, Vector3.zero, Quaternion.identity )));
			Dirt = ((Dirt)(dirtP.GetComponent( typeof(Dirt) )));
			Dirt.Factors = ((Factors)(this.GetComponent( typeof(Factors) )));
		}
	}
	
	public virtual void MakeDebris (){
		for (e = 0; e < wsDebris; e++) {
			debP = ((GameObject)(Instantiate( debrisPrefab[Random.Range( 0, debrisPrefab.Length )], Vector3.zero, Quaternion.identity )));
			Debris = ((Debris)(debP.GetComponent( typeof(Debris) )));
			Debris.Factors = ((Factors)(this.GetComponent( typeof(Factors) )));
		}
	}
	
	public virtual void Update (){
		completionLevel = gasFactor + wheelFactor + wsFactor + grillFactor + goFactor;
		// Checked every frame, so it stays true on each frame while the sum equals the target.
		if (completionLevel == completionTarget) {
			PitTimer.timerState = false;
			GameplayController.fwProgress();
		}
		// The wsClean flag is set inside windshieldUP, which keeps the coroutine from restarting
		// on later frames.
		if (((!wsClean) && wsDirt <= 2)) {
			StartCoroutine( windshieldUP() );
		}
		if (((!gClean) && wsDebris <= 1)) {
			grillUP();
		}		
		// The go button is only live at status 11, before Go has run, and once gas and windshield
		// are each exactly 1.
		if (GameplayController.fwStatus == 11 && skip != true && gasFactor == 1 && wsFactor == 1)
		{
			count = Input.touchCount;
			for (g = 0; g < count; g++) {
				touch = UnityEngine.Input.GetTouch( g );
				if ((touch.phase == TouchPhase.Began && goButt.Contains( touch.position ))) {
					StartCoroutine( Go() );
				}
			}
		}
	}
	
	public virtual void jackUP (){
		// Any value from 0 to 3 becomes at least 4, so each call advances progress once and resets
		// to 0.
		if (jackFactor <= 3) {jackFactor = (jackFactor + 4);}
		if (jackFactor >= 4){ 
			GameplayController.fwProgress();
			jackFactor = 0;
		}
	}
	
	public virtual IEnumerator Go (){
		skip = true;
		// In the tutorial the car always stalls, and goFactor stays 0.
		if (Tutorial.tutON == 1) {
			Tutorial.step = 2;
			StartCoroutine(Stall());
			yield return new WaitForSeconds(5);
			Tutorial.step = 3;
			yield return new WaitForSeconds(5);
			Tutorial.step = 4;				
		}
		else {
			// Remaining debris times the chance, truncated. For example, 13×3=39 stalls, while
			// 12×3=36 passes. With a chance of 2 the product peaks at 28, so the car never stalls.
			stallFactor = ((int)((wsDebris * stallChance)));
			if (stallFactor <= 37) {
				goFactor = 1;
				PitTimer.timerState = false;
			}
			else {StartCoroutine(Stall());}
		}
	}
	
	public virtual IEnumerator Stall (){
		chassis.audio.Stop();
		CarAnimation.stall = true;
		CarAnimation.stallswitch = 2;
		// The stall flags are staggered: switch to 2, then fix to 2 after 0.1s, then switch back
		// to 0 a second later.
		yield return new WaitForSeconds(0.1f);
		CarAnimation.stallfix = 2;
		yield return new WaitForSeconds(1);
		CarAnimation.stallswitch = 0;
	}
	
	public virtual void gasUP (){
		gasFactor++;
	}
	
	public virtual void wheelUP (){
		wheelFactor++;
	}
	
	public virtual void WS_clean (){
		wsDirt--;
	}
	
	public virtual void G_clean (){
		wsDebris--;
	}
	
	public virtual IEnumerator windshieldUP (){
		wsFactor = 1;
		wsClean = true;
		Destroy( wRag );
		Destroy( rag );
		Destroy( windshield );
		if (Tutorial.tutON == 1) {
			Tutorial.bigStep = 6;
			Tutorial.step = 1;
			grillInd.renderer.enabled = true;
			yield return new WaitForSeconds(3);
			grillInd.renderer.enabled = false;
		}
		else {yield break;}
	}
	
	public virtual void grillUP (){
		grillFactor = 1;
		gClean = true;
		Destroy( gRag );
		Destroy( grillRag );
		Destroy( grill );
	}
}
