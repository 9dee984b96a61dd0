/*
 * On start, picks a car index, builds a PNG file path from it, loads that file and makes it the
 * car material's texture, falling back to fallbackTexture if loading reports an error.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

[System.Serializable]
public class TeamSetup : MonoBehaviour{
	
	public int randomPref;
	
	public int userPref;
	
	public Texture fallbackTexture;
	
	public Material carMaterial;
	
	public string docPath;
	
	// Use this for initialization
	IEnumerator Start(){
		
		// Integer Random.Range excludes its maximum, so shuffle yields 0, 1 or 2.
		if (PlayerPrefs.GetInt("shuffle") == 1)
			userPref = UnityEngine.Random.Range(0, 3);
		else
			userPref = PlayerPrefs.GetInt("userPref");
		
		docPath = Application.dataPath;
		
		if (!Application.isEditor)
			docPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Documents/elbetia_Car_" + userPref + ".png");         
		else 
			docPath = docPath + "/ELBETIA_Cars/Car_ELBETIA_" + userPref + ".png";
		

		WWW imageToLoadPath = new WWW("file://" + docPath);
		// Yielding suspends the coroutine until the file read finishes, so error and texture are
		// ready below.
		yield return imageToLoadPath;
		
		if (imageToLoadPath.error != null)
		{
			carMaterial.mainTexture = fallbackTexture;
		}
		else
		{
			carMaterial.mainTexture = imageToLoadPath.texture;   
		}
		
	}
	
	public virtual void Main()
	{
	}
}
