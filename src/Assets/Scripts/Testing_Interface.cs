/*
 * Runs the tire step of a pit stop: touching each of five nut hotspots marks it once, plays a
 * wrench sound and can vibrate, and once all five are marked the wheel is reset and
 * GameplayController carries on. Awake reads the vibration and sound settings, locks autorotation
 * and turns the nut objects' world positions into screen-space touch rects. Update does nothing
 * while RestartButton is paused; otherwise it shows or hides the wheel and nuts from
 * GameplayController's showTire and tireON flags and handles touches. When fwStatus reaches 12 or
 * 13, LateUpdate starts one delayed completion that shows a modal screen, fades out the ambient
 * sound and begins polling orientation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Testing_Interface : MonoBehaviour
{
	public GameplayController GameplayController;
	
	public fwAnimation fwAnimation;
	
	public rwAnimation rwAnimation;
	
	public ftAnimation ftAnimation;
	
	public JAnimation JAnimation;
	
	public PitTimer PitTimer;
	
	public GUIdrag GUIdrag;
	
	public CarAnimation CarAnimation;
	
	public Tutorial Tutorial;
	
	public Camera uiCam;
	
	public int i;
	
	public int count;
	
	public Touch touch;
	
	public AudioClip wrench;
	
	public float ambientVol;
	
	public GameObject ambientObj;
	
	public GameObject carObj;
	
	public bool GameOver;
	
	public bool showBack;
	
	public bool showText;
	
	public bool showButtons;
	
	public bool calledCompletion;
	
	/// <summary>
	/// Either 0 or 1, and it multiplies every volume set here, so 0 mutes both the wheel and the
	/// ambient sound.
	/// </summary>
	public int soundVol;
	
	GUISkin skin;
	
	//tire animations var
	public Factors Factors;
	
	
	public int wheelCompletion;
	
	public GameObject wheelObject;
	
	public bool touchActive;
	
	public bool nut1;
	
	public bool nut2;
	
	public bool nut3;
	
	public bool nut4;
	
	public bool nut5;
	
	/// <summary>
	/// Each nutNINT flag is 0 until its nut is first touched, then 1; CheckCompletion sums the five
	/// flags.
	/// </summary>
	public int nut1INT;
	
	public int nut2INT;
	
	public int nut3INT;
	
	public int nut4INT;
	
	public int nut5INT;
	
	public Rect nutton1;
	
	public Rect nutton2;
	
	public Rect nutton3;
	
	public Rect nutton4;
	
	public Rect nutton5;
	
	public GameObject[] nuts;
	
	/// <summary>
	/// The nut most recently marked; after the first nut, Update switches only this nut's renderer.
	/// </summary>
	public int nutIndex;
	
	public bool wheelComplete;
	
	public float doorF;
	
	public float doorTarget;
	
	public bool doorMoving;
	
	public bool canVib;
	
	public bool timeChecked;
	
	public GameObject LoadScreen;
	
	public GameObject[]  endScreenPFB;
	
	public RestartButton RestartButton;
	
	private int pitCount;
	
	private int pitTotal;
	
	/// <summary>
	/// The ambient fade level, from 0 to 0.2, shared by the fade up and the fade down.
	/// </summary>
	private float audVal;
	
	public GameObject modalScreen;
	
	
	public virtual void Awake()
	{

		
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
			iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		
		
		if (PlayerPrefs.GetInt("Vibration") == 1)
		{
			canVib = true;
		}
		else
		{
			canVib = false;
		}
		
		// Any value but 2, including an unset 0, leaves sound on.
		if (PlayerPrefs.GetInt("soundON") == 2)
		{
			soundVol = 0;
		}
		else
		{
			soundVol = 1;   
		}
		
		wheelObject.audio.volume = soundVol;
		
		ambientObj.audio.volume = 0;
		
		
		setScreen();
	}
	
	public virtual void setScreen(){
		
		//for 480x320
		if (Screen.width == 480) {
			// Widths other than 480, 960 and 1024 keep the camera's existing size.
			uiCam.orthographicSize = 2.5f;
		}
		
		//for 960x640
		if (Screen.width == 960) {
			uiCam.orthographicSize = 2.5f;
		}
		
		//for 1024x768
		if (Screen.width == 1024) {
			uiCam.orthographicSize = 2.7f;
		}
		
		 
		 //***Average size of touchable button*** 1/12 of screen width
		nutton1 = GetNutRect(nuts[0].transform.position, Screen.width/12);
		// Integer division: at width 960 each hotspot is 80 pixels square.
		nutton2 = GetNutRect(nuts[1].transform.position, Screen.width/12);
		nutton3 = GetNutRect(nuts[2].transform.position, Screen.width/12);
		nutton4 = GetNutRect(nuts[3].transform.position, Screen.width/12);
		nutton5 = GetNutRect(nuts[4].transform.position, Screen.width/12);
		
	}
	
	public virtual Rect GetNutRect(Vector3 nutWorldCoord, int nutWidth){
		
		Vector3 nutGUICoord;
		
		// WorldToScreenPoint measures pixels from the bottom-left, the same origin as
		// Touch.position, so Update tests touches against these rects with no y flip.
		nutGUICoord = uiCam.WorldToScreenPoint(nutWorldCoord);
		
		// Centres the square on the nut: a width of 80 and a nut at (500, 300) give (460, 260, 80,
		// 80).
		return new Rect(nutGUICoord.x - nutWidth/2, nutGUICoord.y - nutWidth/2, nutWidth, nutWidth);
	}
	
	// Use this for initialization
	public virtual void Start(){
		showBack = false;
		
		//***Tell device not to go to sleep
		Screen.sleepTimeout = 0;
		
		wheelCompletion = 0;
		
		GameOver = false;
		
		timeChecked = false;
	
		pitCount = PlayerPrefs.GetInt("pitCount") + 1;
		pitTotal = PlayerPrefs.GetInt("pitTotal");
		
		StartCoroutine(AudioFade(true));
		
	}
	
	public virtual IEnumerator AudioFade(bool fadeUp)
	{
		
		bool fadeDone = false;
		
		while (!fadeDone)
		{
			
			if (fadeUp)
			{
				
				// Each step adds deltaTime/10 and takes at least two frames (the wait plus a null
				// yield). At a steady frame time dt, reaching 0.2 takes 2/dt steps, about four
				// seconds or more.
				if (audVal < 0.2f)
				{
					audVal += Time.deltaTime/10;
					ambientObj.audio.volume = audVal * soundVol;
				
					yield return new WaitForSeconds(Time.deltaTime/10);
				
					yield return null;
				}
				else
				{
					// Set to exactly 0.2 so the last step can't overshoot.
					audVal = 0.2f;
					fadeDone = true;
					ambientObj.audio.volume = 0.2f * soundVol;
				}
				
			}
			
			else
			{
			
				// The fade down starts from the current audVal, whether or not the fade up had
				// finished.
				if (audVal > 0)
				{
					audVal -= Time.deltaTime/10;
					ambientObj.audio.volume = audVal * soundVol;
				
					yield return new WaitForSeconds(Time.deltaTime/10);
				
					yield return null;
				}
				else
				{
					audVal = 0.0f;
					fadeDone = true;
					ambientObj.audio.volume = 0.0f;
				}
			
			}
			
		}
		
	}
	
	// Update is called once per frame
	public virtual void Update(){
		
	
		if (!RestartButton.paused)
		{
			//***Show tire animation
			if(GameplayController.showTire == false)
			{
				
				//Nut and tire display/touch activation
				touchActive = false;
				
				wheelObject.renderer.enabled = false;
				
				// The flags are cleared while the tire is hidden, and wheelCompletion is
				// recomputed from them at the next CheckCompletion.
				nut1INT = 0;
				nut2INT = 0;
				nut3INT = 0;
				nut4INT = 0;
				nut5INT = 0;
				
				nuts[0].renderer.enabled = false;
				nuts[1].renderer.enabled = false;
				nuts[2].renderer.enabled = false;
				nuts[3].renderer.enabled = false;
				nuts[4].renderer.enabled = false;
				
			
			}
			else
			{
				
				touchActive = true;
				
				wheelObject.renderer.enabled = true;
				
				
				// While tireON is set, touched nuts disappear; while it is clear, they appear.
				// After the first nut, only nuts[nutIndex] is switched, and earlier nuts keep the
				// state set on their own frame.
				if (GameplayController.tireON && wheelCompletion <= 4)
				{
					if (wheelCompletion == 0)
					{
						nuts[0].renderer.enabled = true;
						nuts[1].renderer.enabled = true;
						nuts[2].renderer.enabled = true;
						nuts[3].renderer.enabled = true;
						nuts[4].renderer.enabled = true;
					}
					else{
						nuts[nutIndex].renderer.enabled = false;
					}
				}
				
				else if (GameplayController.tireON == false && wheelCompletion < 5)
				{
					
					if (wheelCompletion == 0)
					{
						nuts[0].renderer.enabled = false;
						nuts[1].renderer.enabled = false;
						nuts[2].renderer.enabled = false;
						nuts[3].renderer.enabled = false;
						nuts[4].renderer.enabled = false;
					}
					else{
						nuts[nutIndex].renderer.enabled = true;
					}
				}
				
			}
			
			
			//***Capture wheel remove phase, confirm if complete	
			if(touchActive)
			{
				if (wheelCompletion < 5)
				{
					count = Input.touchCount;
					// Every touch this frame is checked, so several fingers can mark several nuts
					// at once.
					for (i = 0; i < count; i++)
					{
					
				
						touch = Input.GetTouch (i);
					
						//Was there a touch this frame? 
						if (touch.phase == TouchPhase.Began)
						{
							//**Only touches within the nut areas will be checked for tire interaction
							if (nutton1.Contains(touch.position))
							{
							
								// The animation switches are set on every hit, even on a nut
								// already marked. Only the first hit on a nut marks it, plays the
								// sound and updates the count.
								fwAnimation.onSwitch = true;
								rwAnimation.onSwitch = true;
							
								if (nut1INT == 0)
								{
									nut1INT = 1;
									nutIndex = 0;
									wheelObject.audio.PlayOneShot(wrench);
									CheckCompletion();
									
									if (canVib)
									{
										Handheld.Vibrate();
									}
									
								}
							}
			
							// These are separate ifs rather than else-if, so a touch inside
							// overlapping hotspots marks each of them.
							if (nutton2.Contains(touch.position))
							{
							
								fwAnimation.onSwitch = true;
								rwAnimation.onSwitch = true;
							
								if (nut2INT == 0)
								{
									nut2INT = 1;
									nutIndex = 1;
									wheelObject.audio.PlayOneShot(wrench);
									CheckCompletion();
									
									if (canVib)
									{
										Handheld.Vibrate();
									}
								}
							}
			
							if (nutton3.Contains(touch.position))
							{
			
								fwAnimation.onSwitch = true;
								rwAnimation.onSwitch = true;
							
								if (nut3INT == 0)
								{
									nut3INT = 1;
									nutIndex = 2;
									wheelObject.audio.PlayOneShot(wrench);
									CheckCompletion();
									
									if (canVib)
									{
										Handheld.Vibrate();
									}
								}
							}
			
							if (nutton4.Contains(touch.position))
							{
			
								fwAnimation.onSwitch = true;
								rwAnimation.onSwitch = true;
							
								if (nut4INT == 0)
								{
									nut4INT = 1;
									nutIndex = 3;
									wheelObject.audio.PlayOneShot(wrench);
									CheckCompletion();
									
									if (canVib)
									{
										Handheld.Vibrate();
									}
								}
							}
			
							if (nutton5.Contains(touch.position))
							{
							
								fwAnimation.onSwitch = true;
								rwAnimation.onSwitch = true;
							
								if (nut5INT == 0)
								{
									nut5INT = 1;
									nutIndex = 4;
									wheelObject.audio.PlayOneShot(wrench);
									CheckCompletion();
									
									if (canVib)
									{
										Handheld.Vibrate();
									}
								}
							}
						}
					}
				}
				else
				{
					
					// Reached on the frame after the fifth nut is marked; wheelComplete is cleared
					// so the guard in resetWheel lets the reset run.
					fwAnimation.onSwitch = true;
					rwAnimation.onSwitch = true;
					wheelComplete = false;
					resetWheel();
				}
				
			}
			
		}//end if(!paused)
		
	}
	
	
	public virtual void CheckCompletion()
	{
		// Sums the five 0/1 flags into a count from 0 to 5; three marked nuts give 3, and 5
		// triggers the reset on the next Update.
		wheelCompletion = nut1INT + nut2INT + nut3INT + nut4INT + nut5INT;
	}
	
	public virtual void LateUpdate()
	{
		//check if post race or game mode needs to be completed
		if (GameplayController.fwStatus == 12 || GameplayController.fwStatus == 13)
		{
			// calledCompletion latches so the coroutine starts only once; nothing here clears it.
			if (!calledCompletion)
			{
				RestartButton.buttonEnabled = false;
				calledCompletion = true;
				StartCoroutine(CallCompletion());
			}
		}
	}
	
	public virtual void ListenForOrientation()
	{
		
		StartCoroutine(CheckOrientation());
		
	}
	
	public virtual IEnumerator CheckOrientation()
	{
		
		// Autorotation is off, so this follows the device between the two landscape sides;
		// portrait positions change nothing.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;   
		}
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;   
		}
		
		yield return new WaitForSeconds(1);
		
		// Starts a fresh coroutine each time, so the check repeats once a second.
		ListenForOrientation();
		
	}
	
	public virtual IEnumerator CallCompletion()
	
	{
		
		yield return new WaitForSeconds(1.5f);
		GameOver = true;
		SpawnEndScreen(0);
		
		// Orientation polling begins only after the game is over.
		ListenForOrientation();
	}
	
	public virtual void SpawnEndScreen(int gMode)
	{
		// Both this object's camera and the UI camera are turned off while the modal screen is
		// shown.
		uiCam.enabled = false;
		camera.enabled = false;
		modalScreen.active = true;
		
		StartCoroutine(AudioFade(false));
		
	}
	
	public virtual void resetWheel(){
		
		
			// Nut visibility is set from tireON on every call, before the guard: all nuts are
			// hidden when tireON is set and all are shown when it is clear.
			if (GameplayController.tireON == true)
			{
				nuts[0].renderer.enabled = false;
				nuts[1].renderer.enabled = false;
				nuts[2].renderer.enabled = false;
				nuts[3].renderer.enabled = false;
				nuts[4].renderer.enabled = false;
				
			}
			else
			{
				nuts[0].renderer.enabled = true;
				nuts[1].renderer.enabled = true;
				nuts[2].renderer.enabled = true;
				nuts[3].renderer.enabled = true;
				nuts[4].renderer.enabled = true;
				
			}
		
		if (wheelComplete)
			return;
		
		wheelComplete = true;
		
		// Hiding the tire makes the next Update take the hidden branch, which turns off the wheel
		// and nut renderers.
		GameplayController.showTire = false;
		touchActive = false;
		
		
		
		wheelCompletion = 0;
		
		
		nut1INT = 0;
		nut2INT = 0;
		nut3INT = 0;
		nut4INT = 0;
		nut5INT = 0;
		
		
		Factors.wheelUP();
		
		
		// Started on GameplayController, so the coroutine runs under that component rather than
		// this one.
		GameplayController.StartCoroutine(GameplayController.delayedProgress());
		
		
	}
	
	public virtual void Main()
	{
	}
}
