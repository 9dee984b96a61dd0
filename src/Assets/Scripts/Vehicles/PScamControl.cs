/*
 * Orbits a camera around a car model from touch drags. Each Update collects drags that began
 * inside boundRect. A drag turns horizontal motion into a car yaw target and vertical motion into
 * a camera pitch target. With no drag held, it eases the camera's local z toward an auto-zoom
 * distance. SlideCamera then picks target position and angles from PScontrol.menuIndex and
 * EditMenu.editMode, and eases the current values toward them every frame. Start must fill bRect,
 * which needs at least three entries, before Update runs.
 */
using UnityEngine;

[System.Serializable]
public class PScamControl : MonoBehaviour {
	private int i;
	private Touch touch;
	private int count;
	
	private bool selected;
	public bool locked;
	public bool keylocked;
	
	public bool sharing;
	public bool zoomEnabled;
	
	private int bWidth;
	public Rect[] bRect;
	public Rect boundRect;
	private float touchRange;

	public void Reset () {
		selected = false;
	}
	
	private Vector2 lastTouch;
	private Vector2 deltaTouch;
	
	public Vector3 camPos;
	public Vector3 camRot;
	public Vector3 carRot;
	public Vector3 camTarget;
	public Vector3 carTarget;
	public float zoomTarget;
	public Vector3 targetPos;
	
	public Texture2D textureToPNG;
	public string docPath;
	
	public Transform carTransform;
	public Transform camTransform;
	public Camera cam;
	
	public EditMenu EditMenu;
	public PScontrol PScontrol;
	public DetailPicker DetailPicker;
	public ColorPicker ColorPicker;
	public PScarName PScarName;
	
	public void Start(){
		
		// Current values are copied from the targets so the first frames do not ease in.
		targetPos = new Vector3(0, -0.5f, -7.2f);
		camPos = targetPos;
		
		camTarget = new Vector3(0, 90, 0);
		carTarget = new Vector3(0, 320, 0);
		camRot = camTarget;
		carRot = carTarget;
		
		carTransform.localEulerAngles = carRot;
		camTransform.localEulerAngles = camRot;
		camTransform.position = camPos;
		
		// For a 1080 px wide screen, bWidth is 135 and touchRange is 540.
		bWidth = Screen.width/8;
		touchRange = bWidth * 4;
		
		// Touch positions are measured from the bottom-left, so boundRect starts as the lower 85%
		// of the screen.
		bRect[0] = new Rect(0, 0, Screen.width, Screen.height * 0.85f);
		bRect[1] = new Rect(0, 0, Screen.width, Screen.height * 0.45f);
		bRect[2] = new Rect(0, Screen.height * 0.6f, Screen.width, Screen.height * 0.4f);
		
		boundRect = bRect[0];
		
		// On first run, zoom is enabled and both keys are stored. Later runs enable zoom whenever
		// the AutoZoom key exists, whatever its value.
		if(!PlayerPrefs.HasKey("zoomSet")){
			zoomEnabled = true;
			PlayerPrefs.SetInt("AutoZoom", 1);
			PlayerPrefs.SetInt("zoomSet", 1);
		}
		else{
			if(PlayerPrefs.HasKey("AutoZoom"))
				zoomEnabled = true;
			else
				zoomEnabled = false;
		}
	}
	
	public void SetTarget (int action) {
	}
	
	public void Update(){
		count = Input.touchCount;

		// Clearing selected when no finger is down lets the auto-zoom branch run.
		if(count == 0)
			Reset();

		for(i=0; i<count; i++){
			touch = Input.GetTouch(i);
			
			// deltaTouch measures from lastTouch, which is updated once per frame after this loop,
			// so a move only counts for a touch that began inside boundRect.
			if(touch.phase == TouchPhase.Began){
				if (boundRect.Contains(touch.position)){
					selected = true;
					lastTouch = touch.position;
					deltaTouch = Vector2.zero;
				}
			}
			
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary){
				if (boundRect.Contains(touch.position) && selected == true){
						deltaTouch = touch.position - lastTouch;
				}
				else
					deltaTouch = Vector2.zero;
			}
		}
		
		if(!selected){
			if(zoomEnabled){
				// Both branches give -5.5 - 3.5 * (pitch/80) * |sin(yaw)|. At pitch 80 and yaw 90
				// or 270 this is -9, pulling back furthest when the car is side-on.
				if(carTarget.y > 180)
					zoomTarget = -5.5f + 1.75f * (camTarget.x/80) * 2 * Mathf.Sin(carTarget.y/180 * Mathf.PI);
				else
					zoomTarget = -5.5f + 1.75f * (camTarget.x/80) * -2 * Mathf.Sin(carTarget.y/180 * Mathf.PI);
				if(!sharing){	
					Vector3 camLocal = cam.transform.localPosition;
					// While locked, zoom is held at the base -5.5 instead.
					if(!locked)
						camLocal.z = Mathf.Lerp(cam.transform.localPosition.z, zoomTarget, Time.deltaTime * 6);
					else if(locked)
						camLocal.z = Mathf.Lerp(cam.transform.localPosition.z, -5.5f, Time.deltaTime * 6);
					cam.transform.localPosition = camLocal;
				}
			}
		}
		else{
			if(!locked)
				carTarget.y = carTarget.y - deltaTouch.x;
			
			// Wrapping carRot by the same 360 as carTarget keeps the easing from spinning the car
			// the long way round.
			if(carTarget.y < 0){
				carTarget.y = carTarget.y + 360; 
				carRot.y = carRot.y + 360;
			}
			else if(carTarget.y > 360){
				carTarget.y = carTarget.y - 360; 
				carRot.y = carRot.y - 360;
			}
			
			// Pitch stays within 10 to 80 degrees, or 0 to 80 while keylocked.
			if(!keylocked)
				camTarget.x = Mathf.Clamp(camTarget.x - deltaTouch.y, 10, 80);
			else
				camTarget.x = Mathf.Clamp(camTarget.x - deltaTouch.y, 0, 80);
		}
		
		ApplyTiltAndTurn();
		lastTouch = touch.position;
	}
	
	public void ApplyTiltAndTurn () {
		if(!sharing)
			SlideCamera ();
	}
	
	public void SlideCamera () {
		// Menu indices 0 and 3 take precedence over any edit mode.
		if(PScontrol.menuIndex == 0 || PScontrol.menuIndex == 3){
			targetPos = new Vector3(0, -0.7f, -7.2f);
			
			camTarget = new Vector3(camTarget.x, 90, 0);
			carTarget = new Vector3(0, carTarget.y, 0);
		}
		else if(EditMenu.editMode == 0){
			targetPos = new Vector3(0, -0.2f, -6);
			
			camTarget = new Vector3(camTarget.x, 90, 0);
			carTarget = new Vector3(0, carTarget.y, 0);
		}
		else if(EditMenu.editMode == 2){
			if(DetailPicker.pickingDetail){
				targetPos = new Vector3(1, -2.35f, -6.45f);
				// Moving yaw into -180..180 lets it ease to 0 by the shorter turn while the car
				// rolls 90 degrees.
				if(carRot.y > 180)
					carRot.y = carRot.y - 360;
				camTarget = new Vector3(0, 90, 0);
				carTarget = new Vector3(0, 0, 90);
			}
			else{
				Vector3 camLocal = cam.transform.localPosition;
				if(keylocked){
					targetPos = new Vector3(-1, -0.2f, -7);
					camLocal.y = 0;
				}
				else{
					targetPos = new Vector3(-0.5f, -0.2f, -6.4f);
					camLocal.y = 1.93f;
				}
				cam.transform.localPosition = camLocal;
				camTarget = new Vector3(camTarget.x, 90, 0);
				carTarget = new Vector3(0, carTarget.y, 0);
			}
		}
		else if(EditMenu.editMode == 3){
			targetPos = new Vector3(2.6f, -1.13f, -6.69f);
	
			camTarget = new Vector3(0, 90, 0);
			carTarget = new Vector3(0, 0, 0);
		}
		else if(EditMenu.editMode == 4){
			if(!ColorPicker.pickerActive)
				targetPos = new Vector3(1.5f, -2.4f, -7.2f);
			else if(PScarName.showCrew)
				targetPos = new Vector3(2, -2, -15);
			else
				targetPos = new Vector3(1.5f, -2, -7.2f);
				
			camTarget = new Vector3(30, 90, 0);
			carTarget = new Vector3(0, 0, 0);
		}
		else {
			camTarget = new Vector3(camTarget.x, 90, 0);
			carTarget = new Vector3(0, carTarget.y, 0);
		}
			
		// Each frame closes deltaTime*6 of the gap, about 10% at 60 fps.
		carRot = Vector3.Lerp(carRot, carTarget, Time.deltaTime * 6);
		camRot = Vector3.Lerp(camRot, camTarget, Time.deltaTime * 6);
		camPos = Vector3.Lerp(camPos, targetPos, Time.deltaTime * 6);
	
		carTransform.localEulerAngles = carRot;
		camTransform.localEulerAngles = camRot;
		camTransform.position = camPos;
	}
	
	/// <summary>
	/// Only rotations jump. The camera position keeps easing.
	/// </summary>
	public void SnapCamera () {
		carRot = carTarget;
		camRot = camTarget;
	}
}
