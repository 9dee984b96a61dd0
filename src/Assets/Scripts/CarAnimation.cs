/*
 * Drives the pit-stop car from the shared GameplayController.fwStatus. At status 1, Update plays
 * the drive-in clip, spins the wheels and raises the engine volume, and it starts PitCar once,
 * which flags the car as pitted when that clip's length has passed. At status 12 or 13, Update
 * emits tire smoke, fades the audio and starts UnPitCar, which cross-fades to the exit clip. While
 * stall is set, FixedUpdate runs a push minigame: taps on the lit pad call carMove, which raises
 * pushspeed until the stall ends. Update decays pushspeed, and FixedUpdate turns it into pTrans,
 * which Update writes to the parent's x.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class CarAnimation : UnityEngine.MonoBehaviour
{
	public int i;

	public int count;

	public UnityEngine.Touch touch;

	/// <summary>
	/// Set by PitCar once the drive-in clip length has elapsed. UnPitCar clears it after 0.3 s, and
	/// carMove clears it when a stall ends.
	/// </summary>
	public bool carPitted;

	/// <summary>
	/// One-shot guard: it keeps the arrival sounds and PitCar from starting again on every status-1
	/// frame. Playing the departure clip at status 12 or 13 clears it.
	/// </summary>
	public bool pitCar;

	public bool stall;

	/// <summary>
	/// Length in seconds of "Car Animation", read in Start. PitCar waits this long in total, and
	/// Update divides by it to get the drive-in progress.
	/// </summary>
	public float carMoveTime;

	/// <summary>
	/// Copied from Testing_Interface in Start and used as a multiplier on every volume that Update
	/// sets.
	/// </summary>
	private int soundVol;

	public UnityEngine.AudioClip[] carclip;

	public UnityEngine.GameObject[] wheels;

	public UnityEngine.Transform[] setWheels;

	public UnityEngine.GameObject Chassis;

	public UnityEngine.GameObject[] tireSmoke;

	/// <summary>
	/// Indexed by touch fingerId. Start writes entries 0 to 9, so the array needs at least ten
	/// entries.
	/// </summary>
	public bool[] arr;

	public UnityEngine.GameObject stallGUI;

	/// <summary>
	/// Steps by 0.5 between 0 and 1 to time the red/white flashing of stallGUI. stallswitch 2
	/// counts up, 3 counts down, and 0 hides the GUI.
	/// </summary>
	public float stallvar;

	public int stallswitch;

	/// <summary>
	/// Either 2 or 3, selecting pad 0 or pad 1 as the tap target. carMove flips it after each
	/// accepted tap, so the player must alternate pads.
	/// </summary>
	public int stallfix;

	public UnityEngine.GameObject[] stallPad;

	/// <summary>
	/// Hit area for the active pad. FixedUpdate copies it from sRect after testing touches, so each
	/// step's touches use the previous step's choice.
	/// </summary>
	public UnityEngine.Rect stallRect;

	/// <summary>
	/// Two square pad areas in screen pixels, built by setScreen, so the array needs two entries.
	/// </summary>
	public UnityEngine.Rect[] sRect;

	public int stallInt;

	/// <summary>
	/// Kept between 0 and 12. Update lowers it by 0.05 per frame, and each accepted tap adds 1. For
	/// example, 12 decays to 0 in 240 frames.
	/// </summary>
	public float pushspeed;

	private int sw;

	private int sh;

	public UnityEngine.GameObject carParent;

	/// <summary>
	/// World x of carParent, written every Update. FixedUpdate lowers it during a stall, and
	/// carMove ends the stall once it is at or below -14.
	/// </summary>
	public float pTrans;

	public bool push;

	public string docPath;

	public UnityEngine.MeshRenderer[] carParts;

	public UnityEngine.MeshRenderer[] truckParts;

	public UnityEngine.Transform driver;

	public UnityEngine.Material crewMaterial;

	public UnityEngine.Texture meanTexture;

	public UnityEngine.Texture meanCrewTexture;

	public UnityEngine.Camera cam;

	public bool pitStarted;

	public GameplayController GameplayController;

	public Testing_Interface Testing_Interface;

	public Factors Factors;

	/// <summary>
	/// Starts with smoke off and the pit guard cleared, and lays out the stall pads before the
	/// first FixedUpdate uses sRect.
	/// </summary>
	public virtual void Awake()
	{
		tireSmoke[0].particleEmitter.emit = false;
		tireSmoke[1].particleEmitter.emit = false;
		pitCar = false;
		setScreen();
	}

	/// <summary>
	/// A vehicleType of 0 enables car renderers and uses the car offsets; any other value enables
	/// truck renderers and uses the truck offsets. The local value here is 1, which takes the truck
	/// branch in each test.
	/// </summary>
	public virtual void SetVehicleType()
	{
		int vehicleType = 1;
		int t = 0;
		int truckCount = truckParts.Length;
		while (t < truckCount)
		{
			if (vehicleType == 1)
			{
				truckParts[t].enabled = true;
			}
			else
			{
				truckParts[t].enabled = false;
			}
			t++;
		}
		int c = 0;
		int carCount = carParts.Length;
		while (c < carCount)
		{
			if (vehicleType == 0)
			{
				carParts[c].enabled = true;
			}
			else
			{
				carParts[c].enabled = false;
			}
			c++;
		}
		if (vehicleType == 0)
		{
			// localPosition returns a Vector3 struct, so each component is changed on a local and
			// assigned back.
			UnityEngine.Vector3 driverPos = driver.localPosition;
			driverPos.y = -0.617f;
			driver.localPosition = driverPos;
			UnityEngine.Vector3 driverPos2 = driver.localPosition;
			driverPos2.z = -0.08f;
			driver.localPosition = driverPos2;
			UnityEngine.Vector3 wheelPos2 = wheels[2].transform.localPosition;
			wheelPos2.z = -1.182f;
			wheels[2].transform.localPosition = wheelPos2;
			UnityEngine.Vector3 wheelPos3 = wheels[3].transform.localPosition;
			wheelPos3.z = -1.182f;
			wheels[3].transform.localPosition = wheelPos3;
			UnityEngine.Vector3 setWheelPos0 = setWheels[0].localPosition;
			setWheelPos0.x = 1.182f;
			setWheels[0].localPosition = setWheelPos0;
			UnityEngine.Vector3 setWheelPos1 = setWheels[1].localPosition;
			setWheelPos1.x = 1.182f;
			setWheels[1].localPosition = setWheelPos1;
		}
		else
		{
			UnityEngine.Vector3 driverPos = driver.localPosition;
			driverPos.y = -0.533f;
			driver.localPosition = driverPos;
			UnityEngine.Vector3 driverPos2 = driver.localPosition;
			driverPos2.z = 0.208f;
			driver.localPosition = driverPos2;
			UnityEngine.Vector3 wheelPos2 = wheels[2].transform.localPosition;
			wheelPos2.z = -1;
			wheels[2].transform.localPosition = wheelPos2;
			UnityEngine.Vector3 wheelPos3 = wheels[3].transform.localPosition;
			wheelPos3.z = -1;
			wheels[3].transform.localPosition = wheelPos3;
			UnityEngine.Vector3 setWheelPos0 = setWheels[0].localPosition;
			setWheelPos0.x = 1.003f;
			setWheels[0].localPosition = setWheelPos0;
			UnityEngine.Vector3 setWheelPos1 = setWheels[1].localPosition;
			setWheelPos1.x = 1.003f;
			setWheels[1].localPosition = setWheelPos1;
		}
	}

	/// <summary>
	/// Pad side is Screen.width / 8 using integer division. At 1024x768 the side is 128, sRect[0]
	/// is (256, 230.4, 128, 128) and sRect[1] starts at x 640. Each pad is placed at its rect's
	/// centre, one unit in front of cam. The stall banner is 512x256 at x 256, y 384.
	/// </summary>
	public virtual void setScreen()
	{
		sw = UnityEngine.Screen.width;
		sh = UnityEngine.Screen.height;
		int width = UnityEngine.Screen.width / 8;
		sRect[0] = new UnityEngine.Rect(UnityEngine.Screen.width * 0.25f, UnityEngine.Screen.height * 0.3f, (float)width, (float)width);
		sRect[1] = new UnityEngine.Rect(UnityEngine.Screen.width * 0.75f - width, UnityEngine.Screen.height * 0.3f, (float)width, (float)width);
		stallPad[0].transform.position = cam.ScreenToWorldPoint(new UnityEngine.Vector3(sRect[0].x + width / 2, sRect[0].y + width / 2, 1));
		stallPad[1].transform.position = cam.ScreenToWorldPoint(new UnityEngine.Vector3(sRect[1].x + width / 2, sRect[1].y + width / 2, 1));
		stallGUI.guiTexture.pixelInset = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - width * 2, UnityEngine.Screen.height / 2, width * 4, width * 2);
	}

	/// <summary>
	/// Resets all stall and push state each time the component starts.
	/// </summary>
	public virtual void Start()
	{
		pTrans = 0;
		pushspeed = 0;
		stall = false;
		stallvar = 0;
		stallswitch = 0;
		stallInt = 0;
		push = false;
		carPitted = false;
		// Cached so that PitCar and the status-1 volume ramp can both measure against the clip
		// length.
		carMoveTime = animation["Car Animation"].length;
		wheels[0].renderer.enabled = true;
		wheels[1].renderer.enabled = true;
		wheels[2].renderer.enabled = true;
		wheels[3].renderer.enabled = true;
		// ClampForever keeps the exit clip on its last frame after the cross-fade ends, instead of
		// snapping back.
		animation["Car_OUT Animation"].wrapMode = UnityEngine.WrapMode.ClampForever;
		audio.loop = false;
		soundVol = this.Testing_Interface.soundVol;
		audio.volume = 0.2f;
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

	/// <summary>
	/// The file is filename + aUC + ".png". In a built player it is read from Documents under the
	/// personal folder; in the editor it is read from CustomCars under dataPath. If the read fails,
	/// the car or crew falls back to its default texture. Only the exact name "userCar_Complete_"
	/// targets the car's shared material; any other name targets crewMaterial.
	/// </summary>
	public virtual IEnumerator LoadTexture(string filename, int aUC)
	{
		docPath = UnityEngine.Application.dataPath;
		if (!UnityEngine.Application.isEditor)
		{
			docPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Documents/" + filename + aUC + ".png");
		}
		else
		{
			docPath = docPath + "/CustomCars/" + filename + aUC + ".png";
		}
		UnityEngine.WWW www = new UnityEngine.WWW("file://" + docPath);
		// Resumes once the local file read has finished or failed.
		yield return www;
		if (www.error != null)
		{
			if (filename == "userCar_Complete_")
			{
				renderer.sharedMaterial.mainTexture = meanTexture;
			}
			else
			{
				crewMaterial.mainTexture = meanCrewTexture;
			}
		}
		else
		{
			UnityEngine.Texture2D tex = new UnityEngine.Texture2D(512, 512, UnityEngine.TextureFormat.PVRTC_RGB4, false);
			www.LoadImageIntoTexture(tex);
			if (filename == "userCar_Complete_")
			{
				renderer.sharedMaterial.mainTexture = tex;
				renderer.material.color = UnityEngine.Color.white;
			}
			else
			{
				crewMaterial.mainTexture = tex;
				crewMaterial.color = UnityEngine.Color.white;
			}
		}
		www.Dispose();
		www = null;
	}

	public virtual void Update()
	{
		// Applied every frame, so the parent's x always equals pTrans whether or not the car is
		// stalled.
		UnityEngine.Vector3 parentPos = carParent.transform.position;
		parentPos.x = pTrans;
		carParent.transform.position = parentPos;
		// Decays toward zero and clamps there, so the wheel spin and drift from the last push die
		// out.
		if (!(pushspeed <= 0.0))
		{
			pushspeed -= 0.05f;
		}
		else
		{
			pushspeed = 0;
		}
		// During a stall, the wheels turn in proportion to pushspeed, with left and right given
		// opposite signs.
		if (stall)
		{
			wheels[0].transform.Rotate(UnityEngine.Vector3.right * pushspeed);
			wheels[1].transform.Rotate(UnityEngine.Vector3.right * pushspeed * -1);
			wheels[2].transform.Rotate(UnityEngine.Vector3.right * pushspeed);
			wheels[3].transform.Rotate(UnityEngine.Vector3.right * pushspeed * -1);
		}
		UnityEngine.Quaternion localRotation = Chassis.transform.localRotation;
		// Copies the raw quaternion z component, not an Euler angle, from this object's world
		// rotation into the chassis.
		localRotation.z = this.transform.rotation.z;
		Chassis.transform.localRotation = localRotation;
		// While the car drives in, volume rises from 0.3 × soundVol to soundVol as the clip plays.
		// With soundVol 1, halfway through gives 0.3 + 0.35 = 0.65.
		if (this.GameplayController.fwStatus == 1 && !carPitted)
		{
			audio.volume = 0.3f * (float)soundVol + 0.7f * animation["Car Animation"].time / carMoveTime * (float)soundVol;
			Chassis.audio.volume = (float)soundVol * audio.volume;
			if (!pitCar)
			{
				Chassis.audio.Play();
				audio.PlayOneShot(carclip[0]);
				pitCar = true;
				StartCoroutine(PitCar());
			}
			animation.Play("Car Animation");
			wheels[0].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -1100);
			wheels[1].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -1100);
			wheels[2].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -1100);
			wheels[3].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -1100);
		}
		// Only statuses 12 and 13 run the departure logic below.
		if (this.GameplayController.fwStatus != 12 && this.GameplayController.fwStatus != 13)
		{
			return;
		}
		tireSmoke[0].particleEmitter.emit = true;
		tireSmoke[1].particleEmitter.emit = true;
		// While still pitted, each frame starts another UnPitCar, which clears carPitted after 0.3
		// s. Only after that does the fade-out branch below run.
		if (carPitted)
		{
			StartCoroutine(UnPitCar());
			tireSmoke[0].particleEmitter.emit = true;
			tireSmoke[1].particleEmitter.emit = true;
			wheels[2].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * 2000);
			wheels[3].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -2000);
			return;
		}
		// Lerp with deltaTime moves each volume a fraction of the way to zero each frame, then
		// scales it by soundVol.
		audio.volume = (float)soundVol * UnityEngine.Mathf.Lerp(audio.volume, 0, UnityEngine.Time.deltaTime);
		Chassis.audio.volume = (float)soundVol * UnityEngine.Mathf.Lerp(Chassis.audio.volume, 0, UnityEngine.Time.deltaTime);
		audio.loop = false;
		// Plays the departure clip once and re-arms the guard for the next arrival.
		if (pitCar)
		{
			audio.PlayOneShot(carclip[2]);
			pitCar = false;
		}
		wheels[0].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * 1100);
		wheels[1].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -1100);
		wheels[2].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * 2000);
		wheels[3].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * -2000);
		// With carPitted false, UnPitCar cross-fades to "Car_OUT Animation" over 3 seconds.
		StartCoroutine(UnPitCar());
	}

	public virtual void FixedUpdate()
	{
		if (stall)
		{
			// The car drifts by pushspeed / 5 units per second. At pushspeed 10 with a 0.02 s
			// step, that is 0.04 per step.
			pTrans -= pushspeed * UnityEngine.Time.deltaTime / 5;
			count = UnityEngine.Input.touchCount;
			for (i = 0; i < count; ++i)
			{
				touch = UnityEngine.Input.GetTouch(i);
				// Only touches that begin inside the active pad count as pushes. fingerId must be
				// below arr's length.
				if (touch.phase == UnityEngine.TouchPhase.Began && stallRect.Contains(touch.position))
				{
					push = true;
					carMove();
					arr[touch.fingerId] = true;
				}
				if (touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled)
				{
					if (arr[touch.fingerId])
					{
						arr[touch.fingerId] = false;
					}
				}
			}
			stallGUI.guiTexture.enabled = true;
			// Flash cycle: the counter goes 0, 0.5, 1 in red, then switches to white and goes 1,
			// 0.5, 0, so the colour alternates about every three fixed steps. Any other
			// stallswitch value leaves the banner shown in its last colour.
			if (stallswitch == 2)
			{
				stallGUI.guiTexture.color = UnityEngine.Color.red;
				if (!(stallvar >= 1))
				{
					stallvar += 0.5f;
				}
				else if (!(stallvar < 1))
				{
					stallswitch = 3;
				}
			}
			else if (stallswitch == 3)
			{
				stallGUI.guiTexture.color = UnityEngine.Color.white;
				if (!(stallvar <= 0))
				{
					stallvar -= 0.5f;
				}
				else if (!(stallvar > 0))
				{
					stallswitch = 2;
				}
			}
			else if (stallswitch == 0)
			{
				stallGUI.guiTexture.enabled = false;
			}
			// The lit pad spins at 45 × pushspeed degrees per second and becomes the hit area; the
			// other pad is hidden.
			if (stallfix == 2)
			{
				stallPad[0].renderer.enabled = true;
				stallPad[0].transform.Rotate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 45 * pushspeed);
				stallPad[1].renderer.enabled = false;
				stallRect = sRect[0];
			}
			else if (stallfix == 3)
			{
				stallPad[0].renderer.enabled = false;
				stallPad[1].renderer.enabled = true;
				stallPad[1].transform.Rotate(UnityEngine.Vector3.forward * UnityEngine.Time.deltaTime * 45 * pushspeed);
				stallRect = sRect[1];
			}
		}
		else
		{
			stallGUI.guiTexture.enabled = false;
			stallPad[0].renderer.enabled = false;
			stallPad[1].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Each accepted tap swaps the active pad. Below 12, a tap adds 1 and clears push. A tap at 12
	/// or more clamps pushspeed to 12 and ends the stall: goFactor becomes 1, the engine sound
	/// plays, and the drive clip jumps to 1.3 s. Without decay, thirteen taps from 0 would end it.
	/// With a stallfix of neither 2 nor 3, taps change nothing.
	/// </summary>
	public virtual void carMove()
	{
		if (stallfix == 2)
		{
			stallfix = 3;
			if (push)
			{
				if (!(pushspeed >= 12))
				{
					push = false;
					pushspeed += 1;
				}
				else if (!(pushspeed < 12))
				{
					pushspeed = 12;
					stall = false;
					this.Factors.goFactor = 1;
					Chassis.audio.Play();
					carPitted = false;
					animation["Car Animation"].time = 1.3f;
				}
			}
		}
		else if (stallfix == 3)
		{
			stallfix = 2;
			if (push)
			{
				if (!(pushspeed >= 12))
				{
					push = false;
					pushspeed += 1;
				}
				else if (!(pushspeed < 12))
				{
					pushspeed = 12;
					stall = false;
					this.Factors.goFactor = 1;
					Chassis.audio.Play();
					carPitted = false;
					animation["Car Animation"].time = 1.3f;
				}
			}
		}
		// A separate exit: once the car has drifted to x -14 or less, the stall ends however fast
		// it is pushed.
		if (!(pTrans > -14))
		{
			stall = false;
			this.Factors.goFactor = 1;
			Chassis.audio.Play();
			carPitted = false;
			animation["Car Animation"].time = 1.3f;
		}
	}

	/// <summary>
	/// Timeline: pitStarted is set at 0.8 s, the sound stops and carPitted is set at carMoveTime,
	/// and the wheels are hidden 0.05 s later. With carMoveTime 3, these happen at 0.8, 3.0 and
	/// 3.05 s.
	/// </summary>
	public virtual IEnumerator PitCar()
	{
		yield return new UnityEngine.WaitForSeconds(0.8f);
		pitStarted = true;
		yield return new UnityEngine.WaitForSeconds(carMoveTime - 0.8f);
		audio.Stop();
		carPitted = true;
		yield return new UnityEngine.WaitForSeconds(0.05f);
		wheels[0].renderer.enabled = false;
		wheels[1].renderer.enabled = false;
		wheels[2].renderer.enabled = false;
		wheels[3].renderer.enabled = false;
	}

	/// <summary>
	/// On a car that is not pitted, it nudges the front wheels and starts the exit cross-fade. On a
	/// pitted car, it waits 0.3 s and clears the flag, so a later call takes the cross-fade path.
	/// </summary>
	public virtual IEnumerator UnPitCar()
	{
		if (!carPitted)
		{
			wheels[0].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * 1100);
			wheels[1].transform.Rotate(UnityEngine.Vector3.right * UnityEngine.Time.deltaTime * 1100);
			animation.CrossFade("Car_OUT Animation", 3);
		}
		else if (carPitted)
		{
			yield return new UnityEngine.WaitForSeconds(0.3f);
			carPitted = false;
		}
	}

	public virtual void Main()
	{
	}
}
