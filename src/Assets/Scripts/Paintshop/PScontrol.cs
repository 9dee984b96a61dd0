/*
 * Forwards paint-shop menu actions to the file manager and pickers, which save under the file
 * manager's current car index.
 */
using UnityEngine;

[System.Serializable]
public class PScontrol : MonoBehaviour {
	public int menuIndex;
	public PSfileManager PSfileManager;
	public NumberPicker NumberPicker;
	public PScarName PScarName;
	public PScarControl PScarControl;
	public HardwarePicker HardwarePicker;
	
	public virtual void Awake () {
	
	}
	
	public virtual void DoCompleteSave () {
		// Started on the file manager, so the save runs across frames after this returns.
		PSfileManager.StartCoroutine(PSfileManager.SaveCompleteCar());
	}
	
	public virtual void DiscardChanges () {
		PSfileManager.DiscardChanges();
	}
	
	public virtual void PrepareWIPsave () {
		NumberPicker.SaveNumber(PSfileManager.carIndex);
		PScarControl.SaveColor(PSfileManager.carIndex);
		HardwarePicker.SaveHardware(PSfileManager.carIndex);
	}
}
