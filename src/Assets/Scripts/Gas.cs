/*
 * Runs a touch-driven refuelling task. A finger that touches inside the on-screen gasPosition
 * square claims the fuel icon and drags it. When the icon's trigger collider is entered while it
 * is held, fueling starts and the gauge appears. Update fills tank1 and then tank2 to 10 each, and
 * derives the percentage text and the needle angle from their sum out of 20. When the total
 * reaches 20, CompleteGas hides the gauge after a second and Factors.gasFactor is set to 1. arr
 * records which finger ids hold the icon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Gas : MonoBehaviour {
	
	/// <summary>
	/// tank1 and tank2 each range from 0 to 10, and their sum of 20 means full.
	/// </summary>
	public float tank1;
	public float tank2;
	public int GasTank;
	/// <summary>
	/// Selects the tank that Fueling fills: 1 first, then 2, then 0, which means neither.
	/// </summary>
	public int tank;
	public int count;
	public int i;
	public Touch touch;
	public bool gassing;
	public float gasValue;
	public string gasText;
	public Vector3 iconReset;
	public Rect gasPosition;
	public bool selected;
	public GameObject icon;
	public GameObject spout;
	public GameObject intake;
	public GameObject gauge;
	public GameObject glevel;
	/// <summary>
	/// Indexed by touch.fingerId, so its length bounds the finger ids that can grab the icon.
	/// </summary>
	public bool[] arr;

	// Reference Main scripts:
	public GameplayController GameplayController;
	public Factors Factors;
	public CarAnimation CarAnimation;
	public Tutorial Tutorial;
	public PitButton PitButton;
	public RestartButton RestartButton;
	public Font[] myFont;
	public Camera cam;
	public GameObject needle;
	public bool gasDone;

	public virtual void  Awake (){

	}
	
	/// <summary>
	/// Drops the icon: it clears the selection, snaps the icon back to its rest spot and releases
	/// every finger. It runs from Start, on every frame with no touches, and from gasMove during
	/// fueling.
	/// </summary>
	public virtual void  Reset (){
		selected = false;
		transform.localPosition = iconReset;
		
		for (var j = 0; j < arr.Length; j++)
			arr[j] = false;
	}
	
	public virtual void  Start (){
		// The square is in screen pixels and is scaled by screen height. On a 1080-pixel-high
		// screen it starts about 22 px in from the left and 614 px up, and is 202.5 px on each
		// side.
		gasPosition = new Rect(Screen.height*0.0208f, Screen.height*0.5688f, Screen.height*0.1875f, Screen.height*0.1875f);
		PlaceHUD();
			
		// The font is picked by screen width, with breaks at 800 and 1600 pixels.
		if (Screen.width<800) //very small
			glevel.guiText.font = myFont[0];
		else if (Screen.width<1600) //mid
			glevel.guiText.font = myFont[1];
		else //big
			glevel.guiText.font = myFont[2];
		
		tank1 = 0;
		tank2 = 0;
		tank = 1;
	    selected = false;
		gassing = false;
		// Reset has to follow PlaceHUD, because PlaceHUD sets the iconReset position that Reset
		// returns the icon to.
		Reset();
		
	}
	
	public virtual void  PlaceHUD (){
		Vector3 newloc;
		Vector2 guiCenter;
		Rect clockRect;
		
		// The gauge sits to the right of PitButton's clock rect, with a gap of 1/32 of the screen
		// width, at 90% of the screen height. The rect's value at this point decides the
		// placement.
		clockRect = PitButton.clockRect; //where to draw
		guiCenter = new Vector2 (clockRect.x + clockRect.width + Screen.width/32, Screen.height*0.9f)  ;
		
		// The z value is the distance from the camera. The gauge is placed 3 units out and the
		// icon 1 unit out.
		newloc = cam.ScreenToWorldPoint(new Vector3(guiCenter.x, guiCenter.y, 3));
		gauge.transform.position = newloc;
		gauge.renderer.enabled = false;
		needle.renderer.enabled = false;


		glevel.guiText.pixelOffset = new Vector2(guiCenter.x, Screen.height*0.899f);
		glevel.guiText.enabled = false;
		
		Vector2 iconCenter;
		
		//Calculate center of icon.
		iconCenter = new Vector2 (gasPosition.x + gasPosition.width/2, gasPosition.y + gasPosition.height/2);
		newloc = cam.ScreenToWorldPoint(new Vector3(iconCenter.x, iconCenter.y, 1));		
		transform.position = newloc;
		iconReset = transform.localPosition;
		// The intake is offset 0.22 to the right of the icon's rest spot, with a fixed y and z.
		intake.transform.localPosition = new Vector3(transform.localPosition.x+0.22f, -0.3f, 3);
	}
	
	
	public virtual IEnumerator CompleteGas (){
		// gasDone is set before the wait, so Update does not start a second coroutine during that
		// second.
		gasDone = true;
		yield return new WaitForSeconds (1);
		
		gauge.renderer.enabled = false;
		needle.renderer.enabled = false;
		glevel.guiText.enabled = false;
	}
	
	public virtual void  Update (){
		if(RestartButton.paused == false) {
			count = Input.touchCount;
			GasTank = Mathf.FloorToInt(tank1+tank2);
			
			// Example: tank1 = 10 and tank2 = 3.37 gives 13.37/20*100 = 66.85, floored to 66,
			// shown as "%66". The text reads "Full" only once the sum reaches 20.
			gasValue = Mathf.FloorToInt(((tank1+tank2)/20)*100);
			if (gasValue < 100)
		 	 	gasText = "%" + gasValue;
			else {
				if (!gasDone)
					StartCoroutine (CompleteGas());
				gasText = "Full";
			}
			// The needle swings from -65 degrees when empty to +65 when full, and is at 0 at half
			// (a sum of 10).
			var rot = -65 + (130*((tank1+tank2)/20));
			var angle = needle.transform.localEulerAngles;
			needle.transform.localEulerAngles = new Vector3(angle.x, rot, angle.z); 
			if (count == 0)
				Reset();
			
			if (CarAnimation.carPitted) { //after finish fill up, old icon appears again.
				
				// When tank1 reaches 10, Fillup1 clears gassing while GasTank is still 10. Control
				// returns to this drag branch, so the icon must be dragged in again to fill tank2.
				if (!(gassing) && GasTank < 20)//still not finish filling tank.
				{
					if (selected)
					{
						// While the icon is held, it is hidden and the spout and intake are shown
						// in its place.
						renderer.enabled = false;
						spout.renderer.enabled = true;
						intake.renderer.enabled = true;
						
					}
					else
					{
						renderer.enabled = true;		
						spout.renderer.enabled = false;
						intake.renderer.enabled = false;
					}
					
					i = 0;
					while (i < count)
					{
						touch = Input.GetTouch(i); 
						if (touch.phase == TouchPhase.Began)
						{
							// A touch that begins inside the square claims the icon for that
							// finger. Only fingers flagged in arr move the icon.
							if (gasPosition.Contains(touch.position))
							{
								selected = true;
								arr[touch.fingerId]=true;
							}	
							if (arr[touch.fingerId])
								gasMove();
						}
						
						if (touch.phase == TouchPhase.Moved)
						{
							if (arr[touch.fingerId])
								gasMove();	
						}
						
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
						{
							// Only the finger that holds the icon can release it when it lifts.
							if (arr[touch.fingerId])
							{
								selected = false;
								arr[touch.fingerId]=false;
							}	
						}
						
						
						i += 1;
					}
				}
				
				else if (gassing && GasTank < 20) {
				
					renderer.enabled = false;
					spout.renderer.enabled = false;
					intake.renderer.enabled = false;
					
					transform.localPosition = iconReset;
					Fueling();
					
				}
				else // Already done filling.
				{
				
					renderer.enabled = false;
					spout.renderer.enabled = false;
					intake.renderer.enabled = false;

					// Once both tanks are full this runs on every pitted frame, so gasFactor stays
					// at 1.
					Factors.gasFactor = 1;
				}
			}
				
			else
			{
			
				renderer.enabled = false;
				spout.renderer.enabled = false;
				intake.renderer.enabled = false;
			
			}
		}
	}
		
		public virtual void LateUpdate (){
		
			// Shows the text computed in Update for this frame.
			glevel.guiText.text = gasText;
		
		}	
	
	
	/// <summary>
	/// Uses the touch field last set by Update's loop. While not fueling, the icon follows that
	/// touch at 1 unit from the camera. During fueling, touching the icon resets it instead.
	/// </summary>
	public virtual void  gasMove (){ //if clicked
		if (selected && !(gassing))
			transform.position = cam.ScreenToWorldPoint(new Vector3(touch.position.x, touch.position.y, 1));
		else if (selected && gassing)
		{
			transform.localPosition = iconReset;
			Reset();
		
		}
	}
	
	public virtual void  Fueling (){//if on fill up
		if (tank == 1)
			Fillup1();
		else if (tank == 2)
			Fillup2();
	}
	
	public virtual void  Fillup1 (){
		
		// The fill rate is 2 units per second, so each tank takes about 5 s. An overshoot past 10
		// is clamped on the next frame.
		if (tank1 < 10)
			tank1 += Time.deltaTime*2;
		else
		{
			tank1 = 10; 
			gassing = false;
			tank = 2;
		}
	}
	
	public virtual void  Fillup2 (){
		
		if (tank2 < 10)
			tank2 += Time.deltaTime*2;
		else
		{
			tank2 = 10; 
			gassing = false;
			tank = 0;
		}
	}
	
	/// <summary>
	/// Fueling starts only if the icon is held when the trigger is entered. A touch-free entry does
	/// nothing.
	/// </summary>
	public virtual void  OnTriggerEnter (){
		if(selected)
		{
			gassing = true;
			gauge.renderer.enabled = true;
			needle.renderer.enabled = true;
			glevel.guiText.enabled = true;
		}
	}
		public virtual void  Main (){}
}
