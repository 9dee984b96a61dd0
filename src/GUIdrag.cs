/*
 * Lets the player drag a rag sprite by touch from a square screen region, for the windshield or,
 * when amGrill is set, the grill. Start sizes the region from the screen and places the icon at
 * its centre in world space. Update allows dragging only while not paused, with the car pitted and
 * not stalled, and iconIdent not above fwStatus. A touch that begins inside the region is marked
 * in arr by fingerId, and that finger's moves drag and spin the rag until it lifts.
 */
using UnityEngine;

[System.Serializable]
public class GUIdrag : MonoBehaviour {
	public int count;
	public int i;
	public Touch touch;
	public bool[] arr;
	public bool amGrill;
	public Rect ragPosition;
	public GameObject rag;
	public bool ragSelect;
	public int iconIdent;
	public bool canSelect;
	public GameObject icon;
	public GameObject windshield;
	public GameObject bg;
	public Camera cam;
	public bool @lock;
	public Vector2 lastTouch;
	public Vector2 touchDiff;
	public GameplayController GameplayController;
	public CarAnimation CarAnimation;
	public Tutorial Tutorial;
	public RestartButton RestartButton;
	
	
	/// <summary>
	/// Clears the selection and the per-finger flags; it writes indices 0 to 9, so arr needs at
	/// least ten entries.
	/// </summary>
	public virtual void Reset (){
		ragSelect = false;
		arr[0] = false;
		arr[1] = false;
		arr[2] = false;
		arr[3] = false;
		arr[4] = false;
		arr[5] = false;
		arr[6] = false;
		arr[7] = false;
		arr[8] = false;
		arr[9] = false;
	}
	
	public virtual void Awake (){
		if (!amGrill) {
			// A stored soundON of 2 mutes the windshield sound; any other value, including an
			// unset key, gives half volume.
			if (UnityEngine.PlayerPrefs.GetInt("soundON") == 2) windshield.audio.volume = 0;
			else windshield.audio.volume = 0.5f;
		}
	}
	
	public virtual void Start (){
		if (amGrill) {
			// Both sizes use Screen.height, so the region is square. On a 1024x768 screen the
			// grill region sits at (21.3, 52.8) and the other at (448, 624), each 144 pixels wide,
			// in touch coordinates measured from the bottom-left.
			ragPosition = new UnityEngine.Rect( ( Screen.width * 0.0208f ), ( Screen.height * 0.06875f ),( Screen.height * 0.1875f ), ( Screen.height * 0.1875f ));
		}
		else{
			ragPosition = new UnityEngine.Rect( ( Screen.width * 0.4375f ), ( Screen.height * 0.8125f ),( Screen.height * 0.1875f ), ( Screen.height * 0.1875f ));
		}
		PlaceHUD();
		Reset();
		canSelect = false;
	}
	
	public virtual void PlaceHUD (){
		Vector3 icoPos;
		Vector2 iconCenter;
		iconCenter = new Vector2( ragPosition.x + ragPosition.width / 2, ragPosition.y + ragPosition.height / 2 );
		// Depth 1 places the icon one unit in front of cam, the same depth ragMove uses for the
		// rag.
		icoPos = cam.ScreenToWorldPoint( new Vector3( iconCenter.x, iconCenter.y, 1 ) );
		icon.transform.position = icoPos;
	}
	
	public virtual void Update (){
		if (RestartButton.paused != true){
			if (iconIdent <= GameplayController.fwStatus && CarAnimation.carPitted == true)
			{if (CarAnimation.stall != true) canSelect = true;}
			else canSelect = false;
			count = Input.touchCount;
			// Visibility follows ragSelect as left by earlier frames, before this frame's touches
			// are read.
			if (ragSelect) {
				bg.renderer.enabled = true;
				rag.renderer.enabled = true;
				icon.renderer.enabled = false;
			}
			else{
				bg.renderer.enabled = false;
				rag.renderer.enabled = false;
				icon.renderer.enabled = true;
			}
			
			if (iconIdent == 11 && Tutorial.tutON == 1) canSelect = false;
			
			
			// With no touches left, any selection is dropped.
			if (count == 0) Reset();
			
			if (canSelect == true)
			{
				if (@lock != true)
				{
					for (i = 0; i < count; i++) {
						touch = UnityEngine.Input.GetTouch( i );
						if (touch.phase == TouchPhase.Began) {
							if (ragPosition.Contains( touch.position )) {
								if (amGrill == false) windshield.audio.Play();
								ragSelect = true;
								arr[touch.fingerId] = true;
							}
							// A marked finger drags the rag on the frame its touch begins as well
							// as on each move.
							if (arr[touch.fingerId]) ragMove();
						}
						if ((touch.phase == TouchPhase.Moved && arr[touch.fingerId])) ragMove();
						if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) if (arr[touch.fingerId]) {
							ragSelect = false;
							arr[touch.fingerId] = false;
						}
					}
				}
				else
				{
					bg.renderer.enabled = false;
					rag.renderer.enabled = false;
					icon.renderer.enabled = false;
				}
			}
			else
			{
				bg.renderer.enabled = false;
				rag.renderer.enabled = false;
				icon.renderer.enabled = false;
				if (amGrill == true && Tutorial.showGrill == true) icon.renderer.enabled = true;
			}
		}
	}
	
	public virtual void ragMove (){
		touchDiff = lastTouch - touch.position;
		this.rag.transform.position = cam.ScreenToWorldPoint( new Vector3( touch.position.x, touch.position.y, 1 ) );
		// Turns by touchDiff.x divided by touchDiff.y, clamped to at least 1, in degrees: going
		// from lastTouch (100,100) to touch (90,95) gives diff (10,5) and a 2-degree turn.
		this.rag.transform.Rotate( Vector3.forward * ( touchDiff.x / ( Mathf.Max( touchDiff.y, 1 ) ) ) );
		lastTouch = touch.position;
	}
}
