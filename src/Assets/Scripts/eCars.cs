using UnityEngine;
using System.Collections;
[System.Serializable]

public class eCars : MonoBehaviour {

	//This script controls the animation of teh enemy pit cars

//VARS
public int eCarI;
public int eCarInt;
public bool play;

public MeshRenderer[] carParts;
public MeshRenderer[] truckParts;
//vehicle type
public Texture[] vehicleTexture;

public GameObject [] wheels;

public int tut;

//Scripts
public GameplayController GameplayController;


public float raceWaitTime;
public float raceTime;
public bool racedBy;

public void Awake () {
	
	tut = PlayerPrefs.GetInt("Tutorial");

	SetVehicleType();
	}

public void SetVehicleType () {
	
	//pick a vehicle
	var whichVehicle = 0;


	//set up a parts array for each vehicle
	
	for (var i = 0; i < truckParts.Length; i++)
		{
		if (whichVehicle == 1)
			truckParts[i].enabled = true;
		else
			truckParts[i].enabled = false;
		}
		
	for (var j = 0; j < carParts.Length; j++)
		{
		if (whichVehicle == 0)
			carParts[j].enabled = true;
		else
			carParts[j].enabled = false;
		}
	
	
		//re-position the wheels
		//car 
		if (whichVehicle == 0)
			{
			// Needs at least four wheels. Only the local z of wheels 2 and 3 changes, to -1.174
			// for the car; x and y are kept.
			Vector3 wheel2Pos = wheels[2].transform.localPosition;
			wheel2Pos.z = -1.174f;
			wheels[2].transform.localPosition = wheel2Pos;
			Vector3 wheel3Pos = wheels[3].transform.localPosition;
			wheel3Pos.z = -1.174f;
			wheels[3].transform.localPosition = wheel3Pos;
			}
		//suv or truck
		else
			{
			Vector3 wheel2Pos = wheels[2].transform.localPosition;
			wheel2Pos.z = -1.03f;
			wheels[2].transform.localPosition = wheel2Pos;
			Vector3 wheel3Pos = wheels[3].transform.localPosition;
			wheel3Pos.z = -1.03f;
			wheels[3].transform.localPosition = wheel3Pos;
			}

}
		
	
	
	public void Start () {
	
	StartCoroutine(StartToRace());

	}
	
	IEnumerator StartToRace () {
		
	//set a wait time -  increase or decrease to vary the cars
	yield return new WaitForSeconds(raceWaitTime);
	WaitToRace();
	}
	
	public void Update () {
		//ecarleave
	if (tut != 1)
	{
	// Each status sets eCarI, but eCarAnim only acts on the car whose eCarInt matches it.
	if (GameplayController.fwStatus == 7)
		{
		eCarI = 1;
		eCarAnim();
		}
	
	//ecar4
	if (GameplayController.fwStatus == 9)
		{
		eCarI = 2;
		eCarAnim();
		}
		
	//ecar5 - destroy prev ones here
	if (GameplayController.fwStatus == 10)
		{
		eCarI = 3;
		eCarAnim();
		// At status 10 the car with eCarInt 1 is destroyed. Cars 2 and 3 are destroyed at status
		// 12.
		if (eCarInt == 1)
			Destroy(gameObject);
		}
	
	//destroy other prev ones
	if (GameplayController.fwStatus == 12)
		{
		if (eCarInt == 2)	
			Destroy(gameObject);
		if (eCarInt == 3)	
			Destroy(gameObject);
		}
		}
	}
	
	public void WaitToRace()
	{
	if (GameplayController.fwStatus == 0)
		{
			//play raceby animation and reset
		racedBy = false;
		StartCoroutine(eCarRace());
		}
	}
	
	
	IEnumerator eCarRace() {
		//play race by
	animation.Play("RaceBy");

	
		//play till over
	while (racedBy == false)
		{
		//how long it took for the race to be over
		if (raceTime < animation["RaceBy"].length)
			{
			// raceTime adds up frame time until it reaches the RaceBy clip length. After that the
			// clip is stopped and rewound, and raceTime returns to 0 for the next lap.
			raceTime += Time.deltaTime;
			yield return new WaitForSeconds(Time.deltaTime);
			}
		//once it's over....
		else
			{
			animation.Stop();
			animation.Rewind("RaceBy");
			
			racedBy = true;
			raceTime = 0;
			}
		}
		
	// Restarting StartToRace makes a loop: wait raceWaitTime, then race again only if fwStatus is
	// still 0. Any other status ends the chain.
	StartCoroutine(StartToRace());
	}
	
	public void eCarAnim () {
		if (eCarI == eCarInt)
			{
			//play animation
			animation.Play("DriveBy");
			
			//roll wheels
			wheels[0].transform.Rotate(Vector3.right * Time.deltaTime * -1100);
			// Each wheel turns -1100 degrees per second about its local x axis.
			wheels[1].transform.Rotate(Vector3.right * Time.deltaTime * -1100);
			wheels[2].transform.Rotate(Vector3.right * Time.deltaTime * -1100);
			wheels[3].transform.Rotate(Vector3.right * Time.deltaTime * -1100);	
			
			//reset
			eCarI = 0;
			}
	}
}
