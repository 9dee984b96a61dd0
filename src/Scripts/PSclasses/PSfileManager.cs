using System;
using System.IO;
using UnityEngine;
using System.Collections;

[Serializable]
public class PSfileManager : MonoBehaviour
{
	public bool thumbsLoaded = false;
	public bool carLoaded = false;
	public int carIndex = 0;
	public int carVolume = 0;
	public int carCount = 0;
	
	public Texture defaultThumb;
	public Texture defaultTexture;
	public Texture[] myThumb;
	public Texture myTexture;
	public Material carThumbMaterial;
	public Material carBodyBase;
	public Material carBodyMaterial;
	
	public GameObject baseLayer;
	public GameObject crewLayer;
	public GameObject myCar;
	public GameObject trunkFin;
	public GameObject[] myWheel;
	public bool[] isWIP;
	
	public Camera cam;
	public RenderTexture rTexture;
	public Texture2D textureToPNG;
	public Texture2D buttonTexture;
	public Material sponsoredCarMaterial;
	
	public PScontrol   PScontrol;
	public PSmenus     PSmenus;
	public PScarControl  PScarControl;
	public PScarName     PScarName;
	public HardwarePicker HardwarePicker;
	public NumberPicker   NumberPicker;
	public DetailsMenu DetailsMenu;
	
	#region Awake
	public virtual void Awake ()
	{
		// Only the presence of this key matters; its stored value is never read.
		if(PlayerPrefs.HasKey("pitcrewtitans.paintshop.10CarGarage")){
			carVolume = 10;
		}
		else {
			carVolume = 2;
		}

		carBodyBase.color = Color.gray;
		
		// Thumbs load over several frames, so anything that depends on them should wait for
		// thumbsLoaded.
		StartCoroutine(LoadThumbs()); // see what you've got for cars to work with
	} // end Awake

	#endregion
	
	#region LoadThumbs
	public IEnumerator LoadThumbs()
	{	
		int carTally = 0;
		// myThumb and isWIP must each hold at least carVolume entries (10 when the garage key
		// exists).
		for (int i=0; i < carVolume; i++)
		{
			string thumbPath = null;
			thumbPath = Application.dataPath; 
			// These paths must match the ones SaveTexture and DeleteCar build, or saved cars are
			// not found.
			if(Application.isEditor) thumbPath = thumbPath + "/CustomCars/userCar_Complete_" + i + ".png";
			else thumbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"Documents/userCar_Complete_"+i+".png"); 
			WWW imageToLoadPath = new WWW("file://"+thumbPath);
			yield return imageToLoadPath;			
		    Texture2D tex = new Texture2D(512,512,TextureFormat.PVRTC_RGB4, false);
			// A missing or unreadable file leaves the slot showing the default thumb and marked as
			// not saved.
			if(imageToLoadPath.error != null) {
				myThumb[i] = defaultThumb;
				isWIP[i] = false;
			} else {
				isWIP[i] = true;				
				// LoadImageIntoTexture replaces the placeholder size and format with those of the
				// PNG.
				imageToLoadPath.LoadImageIntoTexture(tex);
				myThumb[i] = tex;
				imageToLoadPath.Dispose();
				imageToLoadPath = null;
				// Maps a dense order onto slot indexes. If only slots 0 and 3 have files,
				// customCarID_0 = 0, customCarID_1 = 3, and carCount is stored as 2.
				PlayerPrefs.SetInt("customCarID_"+carTally,i);
				carTally++;
			}	
			// Holds the last slot index scanned, not a count of saved cars, so ShowCar cycles
			// through 0..carCount inclusive. With carVolume 10 it ends at 9.
			carCount = i;
		}
		PlayerPrefs.SetInt("carCount", carTally);
		
		//Assign Default Images
		myCar.renderer.material       = carThumbMaterial;
		trunkFin.renderer.material    = carThumbMaterial;
		
		//load up the first thumb
		ShowCar(carIndex);
		thumbsLoaded = true;
		this.PSmenus.CheckPosts(); //hide the posting button, if none are valid
	} // end LoadThumbs
	#endregion
	
	#region LoadCar
	public virtual void LoadCar(int carToLoad)
	{
		//if carToLoad is not currently unlocked, it is a new car. Set up initial values
		if(!PlayerPrefs.HasKey("userCar_"+carToLoad+"_isWIP")) //if it's not a work in progress
		{
			this.PScarControl.InitializeColor();
			this.PScarName.InitializeName();
			this.HardwarePicker.InitializeHardware();
			this.NumberPicker.InitializeNumber();
			
		} else {	
			//otherwise, it's a saved car
			//load up the saved data
			this.PScarControl.LoadColor(carIndex);
			this.PScarName.LoadName(carIndex); //loads hardware name, numbers, and shading details
			this.HardwarePicker.LoadHardware(carIndex);
			this.NumberPicker.LoadNumber(carIndex);
			this.DetailsMenu.LoadLayers(carIndex);
		}	
		
		//enable the base material.
		myCar.renderer.material       = carBodyMaterial;
		trunkFin.renderer.material    = carBodyMaterial;

		ShowWheels (carBodyMaterial);
		carLoaded = true;
		
		//kill the UI textures loaded from your wip. no reason to keep them in memory when they'll load from disk anyway
		for(int t = 0; t < myThumb.Length; t++)
		{
			// The thumbs are destroyed here, so LoadThumbs must rebuild them before ShowCar reads
			// the array again.
			if(myThumb[t] != null) GameObject.Destroy(myThumb[t]);
		}
	} // end LoadCar
	#endregion
	
	#region ShowCar
	public virtual void ShowCar(int nextCar)
	{
		//if carIndex is out of range of base texture array, but there are other textures, loop to the end of the textures.
		if(nextCar < 0)
		{
			nextCar = carCount;
		}
		else if(nextCar > carCount){
			nextCar = 0;
		}
		carIndex = nextCar;
		carThumbMaterial.mainTexture = myThumb[carIndex];
		if(isWIP[nextCar])ShowWheels(carThumbMaterial);
		else ShowWheels(carBodyMaterial);
	}
	#endregion
	
	#region Save
	public virtual IEnumerator SaveCompleteCar()
	{
		//check that the car is in front of the camera, otherwise this breaks
		yield return SaveTexture("userCar_Complete_");
		
		//set split colors
		PScarControl.SaveColor(this.carIndex);
		PScarName.SaveName(this.carIndex);
		HardwarePicker.SaveHardware(this.carIndex);
		NumberPicker.SaveNumber(this.carIndex);
		DetailsMenu.StartCoroutine(DetailsMenu.SaveLayers(this.carIndex));
		
		// LoadCar checks this key to choose between loading saved data and starting from defaults.
		PlayerPrefs.SetInt("userCar_"+this.carIndex+"_isWIP",1);
		// Clearing these marks the newly saved version as not yet posted or tweeted.
		PlayerPrefs.DeleteKey("didPost_"+ carIndex);
		PlayerPrefs.DeleteKey("didTweet_"+carIndex);
	}
	
	public virtual IEnumerator SaveCompleteCrew(){
		// The crew planes stay visible only while the capture is taken.
		this.PScarName.ToggleCrewPlanes(true);
		yield return SaveTexture("userCrew_Complete_");
		this.PScarName.ToggleCrewPlanes(false);
		this.PScontrol.menuIndex = 0;
		thumbsLoaded = false;
		StartCoroutine(LoadThumbs());
	}
	
	public virtual void DiscardChanges()
	{
		//clear your car without saving it
		this.PScarControl.InitializeColor();
		this.PScarName.InitializeName();
		this.HardwarePicker.InitializeHardware();
		this.NumberPicker.InitializeNumber();
		this.DetailsMenu.DiscardLayers();
		this.PScontrol.menuIndex = 0;
		thumbsLoaded = false;
		StartCoroutine(LoadThumbs());
	}
	
	public virtual int SaveTexture(string fileName)
	{
		// first render the camera
		cam.Render();
		//then read the pixels from the render texture
		RenderTexture.active = rTexture;
		textureToPNG = new Texture2D(512,512,TextureFormat.RGB24,false);
		buttonTexture = new Texture2D(96,64,TextureFormat.RGB24,false);
		//the 2d point of reference is the lower left of the rect, then extends upwards
		textureToPNG.ReadPixels(new Rect(0,0,512,512),0,0); // capture the render texture
		// The rect is measured from the lower left, so this takes a 96x64 patch starting at
		// 196,183.
		buttonTexture.ReadPixels(new Rect(196,183,96,64),0,0); //capture the render texture
		RenderTexture.active = null;
		//apply the captured pixels
		textureToPNG.Apply(); // done on the current pixels in the Texture2D
		buttonTexture.Apply();
		//encode it and save to the disk
		byte[] bytes = textureToPNG.EncodeToPNG();
		Destroy(textureToPNG);
		byte[] buttonBytes = buttonTexture.EncodeToPNG();
		Destroy(buttonTexture);
		string buttonfilename = null;
		string filename = null;
		filename = Application.dataPath;
		if(Application.isEditor)
        {
            buttonfilename = Application.dataPath + "/CustomCars/buttonTexture_"+carIndex+".png";
            filename = Application.dataPath + "/CustomCars/"+fileName+carIndex+".png";
        }
		else
		{
			buttonfilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"Documents/buttonTexture_"+carIndex+".png");
			filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"Documents/"+fileName+carIndex+".png");
		}
		//program will have to write out these texture files, even if the save was cancelled / texture was deleted
		File.WriteAllBytes(filename,bytes);
		// Only car saves write a button image. Crew saves set a per-slot flag instead.
		if(fileName == "userCar_Complete_") File.WriteAllBytes(buttonfilename, buttonBytes); 
		else PlayerPrefs.SetInt("UpdatedCrewTexture_"+this.carIndex,1);
		// Leaves rTexture as the active render target on return.
		RenderTexture.active = rTexture;	
		return 1;
	} // end SaveTexture	
	#endregion
	
	#region DeleteCar
	public virtual void DeleteCar(int carToDelete)
	{
		//delete the texture files. missing files are ignored.
		string filename = null;
		string crewfilename = null;
		filename = Application.dataPath;
		crewfilename = Application.dataPath;
		if(Application.isEditor){
			filename = filename + "/CustomCars/userCar_Complete_"+carToDelete+".png" ;
			crewfilename = crewfilename + "/CustomCars/userCrew_Complete_" + carToDelete + ".png";
		} else {
			filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Documents/userCar_Complete_"+carToDelete+".png");
			crewfilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Documents/userCrew_Complete_"+carToDelete+".png");
		}
		File.Delete(filename);
		File.Delete(crewfilename);
		PlayerPrefs.DeleteKey("userCar_"+carToDelete+"_isWIP");
		this.DetailsMenu.DeleteSavedLayers(carToDelete);
		isWIP[carToDelete] = false;
		thumbsLoaded = false;
		StartCoroutine(LoadThumbs());
	}
	#endregion
	
	#region ShowWheels
	public virtual void ShowWheels (Material wheelMaterial){
		//loop through and set all four wheels to the template or custom stage they have
		for(int i=0; i < myWheel.Length; i++){
			myWheel[i].renderer.material = wheelMaterial;
		}

	} // end Switch Wheel Material
	#endregion
	
	#region SubmitMyCar
	public virtual void SubmitMyCar()
	{
		string filename = null;
		if(Application.isEditor) filename = filename + "/CustomCars/userCar_Complete_"+carIndex+".png";
		else filename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),"Documents/userCar_Complete_" + carIndex + ".png");
	} //end SubmitMyCar
	#endregion	
} // end class
