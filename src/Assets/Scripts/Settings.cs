/*
 * Unity component whose Start calls getDevice, an overridable hook that does nothing here.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Settings : MonoBehaviour{
	
	// Use this for initialization
	void Start(){
		
		getDevice();
		
	}
	
	public virtual void getDevice(){
		
	}
	
	public virtual void Main()
	{
	}
}
