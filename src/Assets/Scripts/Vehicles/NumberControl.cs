/*
 * Draws one car's racing number on two digit quads from the state held in NumberPicker. Update
 * redraws whenever the picker's number, style or colour differs from the cached copy. It also
 * shows or hides the digits when DetailPicker.pickingDetail changes. CalcNumbers splits the number
 * into two digit cells and picks each cell on the texture sheet by UV offset.
 */
using UnityEngine;

[System.Serializable]
public class NumberControl : MonoBehaviour {
	public Color numColor;
	public float numFloat;
	public int[] numInt;
	public float sIndex;
	public bool singleDig;
	public float singlePos;
	public bool detailPicking;
	
	public GameObject[] myDigits;
	public float[] int0Pos;
	public float[] int1Pos;
	
	public NumberPicker NumberPicker;
	public EditMenu EditMenu;
	public DetailPicker DetailPicker;
	
	public void Start () {
		numColor.a = 1;
		detailPicking = DetailPicker.pickingDetail;
	}
	
	public void Update () {
		// numFloat, sIndex and numColor cache the last drawn values, so the redraw runs only on a
		// change.
		if(numFloat != NumberPicker.myNumber || sIndex != NumberPicker.styleIndex || numColor != NumberPicker.numColor)
			CalcNumbers();
		
		// A cached true means picking has just ended, so the digits are shown; otherwise they are
		// hidden. Show and Hide both resync the cache.
		if(detailPicking != DetailPicker.pickingDetail){
			if(detailPicking)
				ShowNumbers();
			else
				HideNumbers();
		}
	}
	
	public void CalcNumbers () {
		numFloat = NumberPicker.myNumber;
		
		// Numbers 0–9 use only the second quad, which is moved to singlePos.
		if(numFloat == 0){
			numInt[0] = 0;
			numInt[1] = 0;
			singleDig = true;
		}
		else if(numFloat < 10){
			numInt[0] = 0;
			numInt[1] = NumberPicker.myNumber;
			singleDig = true;
		}
		else if(numFloat < 100){
			// For example, 47 gives a first digit of 4 and a second digit of 7.
			numInt[0] = Mathf.FloorToInt(numFloat/10);
			numInt[1] = (int)(numFloat - numInt[0] * 10);
			singleDig = false;
		}
		else{
			// Numbers 100–109 put 0 in the first cell and the last digit in the second, so 105
			// gives 0 and 5.
			numInt[0] = 0;
			numInt[1] = (int)(numFloat - 100);
			singleDig = false;
		}

		sIndex = NumberPicker.styleIndex;
		numColor = NumberPicker.numColor;
		
		if(singleDig){
			myDigits[0].renderer.enabled = false;
			Vector3 singlePosition = myDigits[1].transform.localPosition;
			singlePosition.x = singlePos;
			myDigits[1].transform.localPosition = singlePosition;
		}
		else{
			myDigits[0].renderer.enabled = true;
			Vector3 firstPosition = myDigits[0].transform.localPosition;
			firstPosition.x = -1.1f;
			myDigits[0].transform.localPosition = firstPosition;
			Vector3 secondPosition = myDigits[1].transform.localPosition;
			secondPosition.x = 0.3f;
			myDigits[1].transform.localPosition = secondPosition;
		}
		
		myDigits[0].renderer.material.mainTexture = NumberPicker.mySheet;
		myDigits[0].renderer.material.color = NumberPicker.numColor;
		// Each digit cell is a tenth of the sheet's width. Each style step moves the offset
		// vertically by 0.875.
		myDigits[0].renderer.material.mainTextureOffset = new Vector2(numInt[0] * 0.1f, sIndex * 0.875f);

		myDigits[1].renderer.material.mainTexture = NumberPicker.mySheet;
		myDigits[1].renderer.material.color = NumberPicker.numColor;
		myDigits[1].renderer.material.mainTextureOffset = new Vector2(numInt[1] * 0.1f, sIndex * 0.875f);
	}
	
	public void HideNumbers(){
		myDigits[0].renderer.enabled = false;
		myDigits[1].renderer.enabled = false;
		detailPicking = DetailPicker.pickingDetail;
	}
	
	public void ShowNumbers(){
		myDigits[0].renderer.enabled = true;
		myDigits[1].renderer.enabled = true;
		CalcNumbers();
		detailPicking = DetailPicker.pickingDetail;
	}

}
