/*
 * Keeps downloaded design packs on disk. Each of the 20 PlayerPrefs slots DLC_0 to DLC_19 may hold
 * a bundle name. DownloadPacks fetches the .unity3d file for each named bundle that is not on disk
 * yet, and saves it only if it loads as an asset bundle. The helpers count the filled slots, find
 * the first free loadSheet slot and test whether a bundle name is owned.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

[System.Serializable]
public class IAPdownload : MonoBehaviour {

	public bool packsCounted;
	public int packCount;
	
	public virtual void  Start (){
		string docPath;
			// In the editor the folder is dataPath. Elsewhere it is Documents/PCT_DesignPacks
			// under the personal folder, and CreateDirectory also creates any missing parent
			// folders.
			docPath = Application.dataPath;
		if (Application.isEditor == false)
			docPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents/PCT_DesignPacks");

		if(!Directory.Exists(docPath))
			Directory.CreateDirectory(docPath);
		
		StartCoroutine(DownloadPacks());
		
	}
	
	/// <summary>
	/// Clears the count before recounting. Calling CheckDownloadedPacks alone adds onto the old
	/// count.
	/// </summary>
	public virtual void  GetNewPackCount (){
		packCount = 0;
		packsCounted = false;
		CheckDownloadedPacks();
	}

	public virtual void  CheckDownloadedPacks (){
		// first figure out how many packs we have.
		for (var p =0; p<20; p++)
		{
			// Counts the slots that have a key, so filled slots need not be contiguous.
			if (PlayerPrefs.HasKey("DLC_" + p))
				packCount = packCount + 1;
		}
		packsCounted = true;
		// Starts a second download pass. Files saved by an earlier pass are skipped because they
		// already exist.
		StartCoroutine(DownloadPacks());
	}
	
	public virtual IEnumerator  DownloadPacks (){
		for (var p =0; p < 20; p++)
		{
			if (PlayerPrefs.HasKey("DLC_" + p))
			{
				string docPath;
				string bundleName;
	        	bundleName = PlayerPrefs.GetString("DLC_" + p);
            	docPath = Application.dataPath;
				if (Application.isEditor == false)
					docPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents/PCT_DesignPacks/" + bundleName + ".unity3d");
				else	
					docPath = "/Users/developer/PitCrew_AssetBundles/" + bundleName + ".unity3d";
				
				    // A pack counts as present by the file's existence alone, so a file already on
				    // disk is never fetched again.
				    if(!File.Exists(docPath))
				    {    
				    	// this is the place where to download assetBundles, just upload all your .unity3d file to this folder.
				    	var myURL = "http://downloads.example/PCT_DesignPacks/" + bundleName + ".unity3d"; 
						WWW www = new WWW(myURL);

				    	// Downloads run one at a time, in slot order.
				    	yield return www; // Wait for download to finish
				    	
				    	// On error nothing is written, so the pack is tried again on the next
				    	// pass.
				    	if (www.error != null) {
		         			print ("!!!!!!!!!!!!!!Server:  " + www.error);
	         			}
	         
					    else {
					        AssetBundle myBundle = null;
					        myBundle = www.assetBundle;
				            if (myBundle != null) // if it is a real asset bundle.
			            	{
				                // get the bytes of the file, and store it.
				                byte[] assetByte = www.bytes;
				                // Yielding the array only waits one frame before the write.
				                yield return assetByte;
				                File.WriteAllBytes(docPath, assetByte);				                
				                // Unload(true) frees the bundle and any objects loaded from it
				                // once the bytes are saved.
				                myBundle.Unload(true);
						    }  
					        
					    }
				}
			}
		}
	}

	/// <summary>
	/// Returns the first index from 0 to 19 with no loadSheet key. When all 20 keys exist it also
	/// returns 0, the same as when slot 0 is free.
	/// </summary>
	public virtual int CheckLoadSheets (){
		int x;
		for (x = 0; x < 20; x++)
		{
			if (!(PlayerPrefs.HasKey("loadSheet_" + x)))
				return x;
		}
		return 0;
	}
	
	/// <summary>
	/// Needs an exact, case-sensitive match of the name in one of the 20 slots.
	/// </summary>
	public virtual bool CheckHasDLC (string bundleName){
		int x;
		for (x = 0; x < 20; x++)
		{
			if (PlayerPrefs.GetString("DLC_" + x) == bundleName)
				return true;
		}
		return false;
	}
	
	public virtual void  Main (){}
}
