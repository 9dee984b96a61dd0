/*
 * Holds a car's body colour on baseMaterial. The colour starts grey and, while gettingColor is
 * set, follows ColorPicker.newColor each frame until the picker closes. RGB is loaded from and
 * saved to PlayerPrefs per car index, and StoreColor with RevertColor keeps a copy for undo.
 */
using UnityEngine;

[System.Serializable]
public class PScarControl : MonoBehaviour {
	public bool gettingColor;
	
	public Color baseColor;
	public Color storedBase;
	public Material baseMaterial;
	
	public ColorPicker ColorPicker;
	
	public void Start () {
		InitializeColor();
	}
	
	public void InitializeColor () {
		baseColor = Color.gray;
		baseMaterial.color = baseColor;
	}
	
	public void StoreColor () {
		storedBase = baseColor;
	}
	
	public void RevertColor () {
		// Only the field changes; baseMaterial keeps its colour until Update or LoadColor writes
		// it.
		baseColor = storedBase;
	}
	
	public void Update () {
		if(gettingColor){
			baseColor = ColorPicker.newColor;
			baseMaterial.color = baseColor;
			if(!ColorPicker.pickerActive)
				gettingColor = false;
		}
	}
	
	public void LoadColor(int carIndex){
		// Missing keys read as 0. Alpha is not stored, so baseColor keeps its current alpha.
		baseColor.r = PlayerPrefs.GetFloat("userCar_" + carIndex + ".color.r");
		baseColor.g = PlayerPrefs.GetFloat("userCar_" + carIndex + ".color.g");
		baseColor.b = PlayerPrefs.GetFloat("userCar_" + carIndex + ".color.b");
		baseMaterial.color = baseColor;
	}
	
	public void SaveColor (int carIndex) {
		PlayerPrefs.SetFloat("userCar_" + carIndex + ".color.r", baseColor.r);
		PlayerPrefs.SetFloat("userCar_" + carIndex + ".color.g", baseColor.g);
		PlayerPrefs.SetFloat("userCar_" + carIndex + ".color.b", baseColor.b);
	}
}
