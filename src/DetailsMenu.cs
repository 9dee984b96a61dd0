using UnityEngine;
using System;
using System.Collections;
[Serializable]
public class DetailPicker : MonoBehaviour {
	public GUISkin skin;
	public int bWidth;
	public int bHeight;
	public bool pickingDetail;
	public float colorFlash;
	public bool flashUP;
	/// <summary>
	/// Selected sheet in StickerSheet; its button is drawn with customStyles[0], all other sheets
	/// with customStyles[1].
	/// </summary>
	public int sheetIndex;
	/// <summary>
	/// Number of usable sheets, set by GetSheetCount; OnGUI and ShowPicker read only this many
	/// entries.
	/// </summary>
	public int sheetCount;
	/// <summary>
	/// Sticker within the current sheet, kept in 0..15 by ChangeSticker.
	/// </summary>
	public int stickerIndex;
	public Mesh[] stickerMesh;
	public Mesh patMesh;
	public Texture activeTexture;
	public string activeName;
	public Rect innerWinRect;
	public Rect outerWinRect;
	public Rect sheetRect;
	public Rect[] arrowRect;
	public Rect applyRect;
	public Rect cancelRect;
	public Rect nameRect;
	public Vector2 scrollPos;
	public StickerSheet[] StickerSheet;
	public DetailControl DetailControl;
	public DetailsMenu DetailsMenu;
	public PScamControl PScamControl;
	SoundControl SoundControl;
	/// <summary>
	/// Layout uses an 8 by 8 grid of the screen, with integer cells. At 1024x768, bWidth is 128 and
	/// bHeight is 96, so outerWinRect starts at x 32 (128/4 in integer math) and y 36. arrowRect
	/// must already hold at least two entries because it is indexed here, not allocated.
	/// </summary>
	public void Start() {
		this.SoundControl = ((SoundControl)(GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl")));
		bWidth = Screen.width / 8;
		bHeight = Screen.height / 8;
		outerWinRect = new Rect((bWidth / 4), (bHeight * 0.375f), (bWidth * 2), (Screen.height - (bHeight * 3.75f)));
		innerWinRect = new Rect(0, 0, (bWidth * 2), (Screen.height - (bHeight * 3)));
		sheetRect = new Rect(0, 0, (bWidth * 1.5f), (bHeight * 1.125f));
		cancelRect = new Rect((bWidth / 4), (Screen.height - (bHeight * 3)), (bWidth * 1.5f), (bHeight * 1.125f));
		applyRect = new Rect((bWidth / 4), (Screen.height - (bHeight * 1.5f)), (bWidth * 1.5f), (bHeight * 1.125f));
		arrowRect[0] = new Rect((bWidth * 3), (bHeight * 2.25f), bWidth, (bHeight * 1.5f));
		arrowRect[1] = new Rect((bWidth * 6), (bHeight * 2.25f), bWidth, (bHeight * 1.5f));
		nameRect = new Rect((bWidth * 4), 0, (bWidth * 2), (bHeight * 1.125f));
	}
	/// <summary>
	/// sheetCount becomes the index of the first null slot among the first 20. If none of them is
	/// null, sheetCount keeps its previous value. Call this before ShowPicker, which sizes the
	/// scroll area from sheetCount.
	/// </summary>
	public void GetSheetCount() {
		for (int index = 0; index < 20; index += 1) {
			if (StickerSheet[index] == null) {
				sheetCount = index;
				break;
			}
		}
	}
	public void OnGUI() {
		if (pickingDetail) {
			GUI.skin = skin;
			scrollPos = GUI.BeginScrollView(outerWinRect, scrollPos, innerWinRect);
			// Each sheet gets a row of bHeight*1.125 in the scroll view, so row 3 sits at y 324
			// when bHeight is 96.
			for (int sheet = 0; sheet < sheetCount; sheet += 1) {
				sheetRect.y = ((bHeight * 1.125f) * sheet);
				GUIStyle buttonStyle;
				if (sheet == sheetIndex) {
					buttonStyle = skin.customStyles[0];
				}
				else {
					buttonStyle = skin.customStyles[1];
				}
				if (GUI.Button(sheetRect, StickerSheet[sheet].sheetName, buttonStyle)) {
					this.SoundControl.PlaySound(0);
					sheetIndex = sheet;
					// Switching sheets keeps the same sticker number and refreshes the preview on
					// the new sheet.
					ChangeSticker(stickerIndex);
				}
			}
			GUI.EndScrollView();
			GUI.Label(nameRect, activeName);
			if (GUI.Button(arrowRect[0], string.Empty, skin.customStyles[13])) {
				this.SoundControl.PlaySound(1);
				ChangeSticker((stickerIndex - 1));
			}
			if (GUI.Button(arrowRect[1], string.Empty, skin.customStyles[12])) {
				this.SoundControl.PlaySound(0);
				ChangeSticker((stickerIndex + 1));
			}
			if (GUI.Button(applyRect, "ADD", skin.customStyles[1])) {
				this.SoundControl.PlaySound(2);
				this.DetailControl.SetGraphic(sheetIndex, stickerIndex);
				HidePicker(true);
			}
			// Cancel removes the layer that is being picked for, so the list does not keep an
			// empty graphic layer.
			if (GUI.Button(cancelRect, "CANCEL", skin.customStyles[1])) {
				this.SoundControl.PlaySound(1);
				this.DetailsMenu.DeleteLayer(this.DetailsMenu.layerIndex);
				HidePicker(false);
			}
		}
	}
	/// <summary>
	/// Out-of-range input wraps to the opposite end: any value below 0 becomes 15 and any value
	/// above 15 becomes 0. This is how the arrow buttons cycle. Pattern sheets take a texture per
	/// sticker, other sheets share one texture, and the mesh is updated on
	/// DetailsMenu.LayerControl, the layer most recently created or assigned there.
	/// </summary>
	public void ChangeSticker(int newSticker) {
		if (newSticker < 0) {
			newSticker = 15;
		}
		else if (newSticker > 15) {
			newSticker = 0;
		}
		stickerIndex = newSticker;
		if (StickerSheet[sheetIndex].isPattern) {
			activeTexture = StickerSheet[sheetIndex].patternTexture[stickerIndex];
		}
		else {
			activeTexture = StickerSheet[sheetIndex].stickerTexture;
		}
		activeName = StickerSheet[sheetIndex].stickerName[stickerIndex];
		this.DetailsMenu.LayerControl.SetMesh(sheetIndex, stickerIndex, false);
	}
	/// <summary>
	/// Inner height is one row per sheet, for example 6 sheets at bHeight 96 give 648, so the
	/// scroll range matches the buttons drawn.
	/// </summary>
	public void ShowPicker() {
		innerWinRect.height = ((bHeight * 1.125f) * sheetCount);
		pickingDetail = true;
		ChangeSticker(stickerIndex);
	}
	/// <summary>
	/// Unlocks the camera in every case. true opens the detail controls (menuIndex 1) for the
	/// current layer, and false returns DetailsMenu to its layer list (menuIndex 0).
	/// </summary>
	public void HidePicker(bool showControls) {
		pickingDetail = false;
		this.PScamControl.locked = false;
		if (showControls) {
			this.DetailsMenu.menuIndex = 1;
			this.DetailControl.ShowControl(this.DetailsMenu.myLayer[this.DetailsMenu.layerIndex]);
		}
		else {
			this.DetailsMenu.menuIndex = 0;
		}
	}
	public void Main() {
	}
}
[Serializable]
public class DetailsMenu : MonoBehaviour {
	public GUISkin skin;
	public int bWidth;
	public int bHeight;
	/// <summary>
	/// 0 shows the layer list, 1 hands the screen to the detail controls, 2 opens the copy window
	/// and 3 opens the delete window; GUI.Window uses the value as its window ID.
	/// </summary>
	public int menuIndex;
	public int layerIndex;
	public int layerCount;
	/// <summary>
	/// Layer cap: 40 when the advanced paint room preference key exists, otherwise 10.
	/// </summary>
	public int layerMax;
	public bool layerOptionsShown;
	/// <summary>
	/// Layers in draw order. Slots below layerCount are filled, and the first null slot marks the
	/// end.
	/// </summary>
	public GameObject[] myLayer;
	public GameObject layerPFB;
	public GameObject textLayerPFB;
	public Rect winRect;
	public Rect applyRect;
	public Rect newRect;
	public Rect innerWinRect;
	public Rect outerWinRect;
	public Rect layerRect;
	/// <summary>
	/// Five option buttons beside the selected row: the two optString actions, delete, up and down;
	/// needs five preallocated entries.
	/// </summary>
	public Rect[] layerOptionsRect;
	public Rect yesRect;
	public Rect noRect;
	public Rect copyRect;
	public Rect mirrorRect;
	public Rect cancelRect;
	public Rect rateRect;
	public string winString;
	public string[] optString;
	public Vector2 scrollPos;
	public EditMenu EditMenu;
	public LayerControl LayerControl;
	public DetailControl DetailControl;
	public PScamControl PScamControl;
	public PSmenus PSmenus;
	SoundControl SoundControl;
	public PSfileManager PSfileManager;
	public void Start() {
		this.SoundControl = ((SoundControl)(GameObject.FindWithTag("soundCTRL").GetComponent("SoundControl")));
		if (PlayerPrefs.HasKey("pitcrewtitans.paintshop.AdvancedPaintRoom")) {
			layerMax = 40;
		}
		else {
			layerMax = 10;
		}
		bWidth = Screen.width / 8;
		bHeight = Screen.height / 8;
		winRect = new Rect((bWidth * 1.75f), (bHeight * 1.5f), (bWidth * 4.5f), (Screen.height - (bHeight * 2.25f)));
		outerWinRect = new Rect((bWidth / 4), (bHeight * 0.375f), (bWidth * 2), (Screen.height - (bHeight * 2.25f)));
		innerWinRect = new Rect(0, 0, bWidth, (bHeight * 1.125f));
		newRect = new Rect(0, 0, (bWidth * 1.5f), (bHeight * 1.125f));
		applyRect = new Rect((bWidth / 4), (Screen.height - (bHeight * 1.5f)), (bWidth * 1.5f), (bHeight * 1.125f));
		layerRect = new Rect(0, 0, (bWidth * 1.5f), (bHeight * 1.125f));
		layerOptionsRect[0] = new Rect((bWidth * 2.25f), 0, (bWidth * 0.75f), (bHeight * 1.125f));
		layerOptionsRect[1] = new Rect((bWidth * 3), 0, (bWidth * 0.75f), (bHeight * 1.125f));
		layerOptionsRect[2] = new Rect((bWidth * 3.75f), 0, (bWidth * 0.75f), (bHeight * 1.125f));
		layerOptionsRect[3] = new Rect((bWidth * 4.5f), 0, (bWidth * 0.75f), (bHeight * 1.125f));
		layerOptionsRect[4] = new Rect((bWidth * 5.25f), 0, (bWidth * 0.75f), (bHeight * 1.125f));
		rateRect = new Rect((bWidth * 6.375f), (bHeight * 0.1875f), (bWidth * 1.5f), (bHeight * 1.125f));
		noRect = new Rect(bWidth, (bHeight * 0.375f), bWidth, (bHeight * 1.125f));
		yesRect = new Rect((bWidth * 2.5f), (bHeight * 0.375f), bWidth, (bHeight * 1.125f));
		copyRect = new Rect(bWidth, (bHeight * 0.375f), bWidth, (bHeight * 1.125f));
		mirrorRect = new Rect((bWidth * 2.5f), (bHeight * 0.375f), bWidth, (bHeight * 1.125f));
		cancelRect = new Rect((bWidth * 1.75f), (bHeight * 1.875f), bWidth, (bHeight * 1.125f));
		this.GetLayers();
	}
	/// <summary>
	/// The loop bound shrinks as it runs. At the first null slot i, layerCount becomes i, and the
	/// next test i+1 &lt; i ends the loop, so layerCount is the first null index. It stays 40 only
	/// if all 40 slots are filled. Selection and the options strip are reset as well.
	/// </summary>
	public void GetLayers() {
		layerOptionsShown = false;
		layerIndex = 0;
		layerCount = 40;
		for (int index = 0; index < layerCount; index += 1) {
			if (myLayer[index] == null) {
				layerCount = index;
			}
		}
		this.GetScrollHeight();
	}
	/// <summary>
	/// Adds two extra rows for ADD GRAPHIC and ADD TEXT while below the cap, and one row for the AT
	/// MAX label otherwise. For example, 3 layers at bHeight 96 give 5 rows of 108, or 540.
	/// </summary>
	public void GetScrollHeight() {
		if (layerCount < layerMax) {
			innerWinRect.height = ((bHeight * 1.125f) * (layerCount + 2));
		}
		else {
			innerWinRect.height = ((bHeight * 1.125f) * (layerCount + 1));
		}
	}
	public void OnGUI() {
		int optHeight;
		if (this.EditMenu.editMode == 2) {
			GUI.skin = skin;
			// Window IDs 2 and 3 come straight from menuIndex and are split up in DoMyWindow.
			if (menuIndex > 1) {
				winRect = GUI.Window(menuIndex, winRect, this.DoMyWindow, winString);
			}
			if (menuIndex == 0) {
				if (GUI.Button(applyRect, "BACK", skin.customStyles[1])) {
					this.SoundControl.PlaySound(1);
					menuIndex = 0;
					this.EditMenu.editMode = 0;
				}
				if ((this.PSmenus.canRate && GUI.Button(rateRect, this.PSmenus.rateString, skin.customStyles[1]))) {
					this.SoundControl.PlaySound(0);
					this.PSmenus.DoAppRating();
				}
				scrollPos = GUI.BeginScrollView(outerWinRect, scrollPos, innerWinRect);
				for (int index = 0; index < layerCount; index += 1) {
					if (myLayer[index] != null) {
						layerRect.y = ((bHeight * 1.125f) * index);
						// Button text is the 1-based layer number above the GameObject name.
						if (GUI.Button(layerRect, ((index + 1) + ("\n" + myLayer[index].name)), skin.customStyles[1])) {
							this.SoundControl.PlaySound(0);
							// A second click on the selected row toggles its options; clicking
							// another row selects it and always shows them.
							if (layerIndex == index) {
								layerOptionsShown = (!layerOptionsShown);
							}
							else {
								layerIndex = index;
								layerOptionsShown = true;
							}
							SelectLayer(index);
						}
					}
				}
				// The add buttons sit directly under the last layer row, which matches the extra
				// rows counted in GetScrollHeight.
				newRect.y = ((bHeight * 1.125f) * layerCount);
				if (layerCount < layerMax) {
					if (GUI.Button(newRect, "ADD GRAPHIC", skin.customStyles[14])) {
						this.SoundControl.PlaySound(0);
						AddLayer(false, 0, layerIndex, layerCount);
					}
					newRect.y = ((bHeight * 1.125f) * (layerCount + 1));
					if (GUI.Button(newRect, "ADD TEXT", skin.customStyles[14])) {
						this.SoundControl.PlaySound(0);
						AddTextLayer(false, 0, layerIndex, layerCount);
					}
				}
				else {
					GUI.Label(newRect, "AT MAX", skin.customStyles[3]);
				}
				GUI.EndScrollView();
				if (layerOptionsShown) {
					// Screen y of the selected row is the scroll view's top offset plus its row
					// position, minus the scroll. With bHeight 96, layerIndex 2 and no scroll,
					// that is 36 + 216 = 252. The strip is drawn only while that lands between 0
					// and 6*bHeight.
					optHeight = (int)(((bHeight * 0.375f) + ((bHeight * 1.125f) * layerIndex)) - scrollPos.y);
					if (optHeight > 0 && optHeight < (bHeight * 6)) {
						for (int optIndex = 0; optIndex < 2; optIndex += 1) {
							layerOptionsRect[optIndex].y = optHeight;
							if (GUI.Button(layerOptionsRect[optIndex], optString[optIndex], skin.customStyles[1])) {
								this.SoundControl.PlaySound(0);
								DoLayerOption(optIndex, layerIndex);
							}
						}
						layerOptionsRect[2].y = optHeight;
						layerOptionsRect[3].y = optHeight;
						layerOptionsRect[4].y = optHeight;
						if (GUI.Button(layerOptionsRect[2], string.Empty, skin.customStyles[9])) {
							this.SoundControl.PlaySound(0);
							DoLayerOption(2, layerIndex);
						}
						// Moving up needs a layer above, so the top layer (index 0) gets no up
						// button.
						if ((layerIndex > 0 && GUI.Button(layerOptionsRect[3], string.Empty, skin.customStyles[10]))) {
							this.SoundControl.PlaySound(0);
							DoLayerOption(3, layerIndex);
						}
						// Moving down is passed as moving the next layer (layerIndex+1). For index
						// 0 the empty up slot [3] holds the down button, so no gap is left.
						if (layerIndex < (layerCount - 1)) {
							if (layerIndex != 0) {
								if (GUI.Button(layerOptionsRect[4], string.Empty, skin.customStyles[11])) {
									this.SoundControl.PlaySound(1);
									DoLayerOption(4, (layerIndex + 1));
								}
							}
							else {
								if (GUI.Button(layerOptionsRect[3], string.Empty, skin.customStyles[11])) {
									this.SoundControl.PlaySound(1);
									DoLayerOption(4, (layerIndex + 1));
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Window 2 offers copy and mirror only below the cap; at the cap it explains the limit, worded
	/// by which cap applies. Window 3 confirms deletion of the selected layer. Each path that
	/// closes a window clears winString and sets menuIndex to 0.
	/// </summary>
	public void DoMyWindow(int windowID) {
		if (windowID == 2) {
			if (layerCount < layerMax) {
				winString = "Copy Options";
				if (GUI.Button(copyRect, "Copy", skin.customStyles[1])) {
					this.SoundControl.PlaySound(2);
					winString = string.Empty;
					menuIndex = 0;
					// Copies keep the source layer's type by picking the text or graphic creation
					// path.
					if (IsTextLayer(layerIndex)) {
						AddTextLayer(true, 0, layerIndex, layerCount);
					}
					else {
						AddLayer(true, 0, layerIndex, layerCount);
					}
				}
				if (GUI.Button(mirrorRect, "Mirror", skin.customStyles[1])) {
					this.SoundControl.PlaySound(2);
					winString = string.Empty;
					menuIndex = 0;
					if (IsTextLayer(layerIndex)) {
						AddTextLayer(true, 1, layerIndex, layerCount);
					}
					else {
						AddLayer(true, 1, layerIndex, layerCount);
					}
				}
			}
			else {
				winString = "Layer Max Reached!";
				if (layerMax == 10) {
					GUI.Label(new Rect(0, 0, winRect.width, (bHeight * 1.875f)), "Without a painting room, you can only add 10 layers to your car.\nEither purchase a painting room from the ProShop, or revise your paint scheme.", skin.customStyles[3]);
				}
				else {
					GUI.Label(new Rect(0, 0, winRect.width, (bHeight * 1.875f)), "Sorry.  You can only add 40 layers to your car.\nYou may need to consider revising your paint scheme.", skin.customStyles[3]);
				}
			}
			if (GUI.Button(cancelRect, "Cancel", skin.customStyles[1])) {
				this.SoundControl.PlaySound(1);
				winString = string.Empty;
				menuIndex = 0;
			}
		}
		if (windowID == 3) {
			winString = ("Delete " + myLayer[layerIndex].name + "?");
			if (GUI.Button(noRect, "NO", skin.customStyles[1])) {
				this.SoundControl.PlaySound(1);
				winString = string.Empty;
				menuIndex = 0;
			}
			if (GUI.Button(yesRect, "YES", skin.customStyles[1])) {
				this.SoundControl.PlaySound(0);
				winString = string.Empty;
				menuIndex = 0;
				DeleteLayer(layerIndex);
			}
		}
	}
	public bool IsTextLayer(int lIndex) {
		LayerControl layerCTRL;
		layerCTRL = ((LayerControl)(myLayer[lIndex].GetComponent("LayerControl")));
		return layerCTRL.isText;
	}
	/// <summary>
	/// Appends a text layer in slot oldLayerCount and links it back to this menu. SetID gets true
	/// for a new layer and false for a copy. The scroll moves to the new row. A new layer opens the
	/// detail controls at once; a copy takes its settings from copiedLayersIndex.
	/// </summary>
	public void AddTextLayer(bool isCopy, int doMirror, int copiedLayersIndex, int oldLayerCount) {
		layerCount = (oldLayerCount + 1);
		myLayer[oldLayerCount] = ((GameObject)UnityEngine.Object.Instantiate(textLayerPFB, Vector3.zero, Quaternion.identity));
		this.LayerControl = ((LayerControl)(myLayer[oldLayerCount].GetComponent("LayerControl")));
		this.LayerControl.DetailsMenu = ((DetailsMenu)(GetComponent("DetailsMenu")));
		if (!isCopy) {
			this.LayerControl.SetID(oldLayerCount, true);
		}
		else {
			this.LayerControl.SetID(oldLayerCount, false);
		}
		this.GetScrollHeight();
		scrollPos.y = ((bHeight * 1.125f) * oldLayerCount);
		if (!isCopy) {
			menuIndex = 1;
			this.DetailControl.LayerControl = this.LayerControl;
			this.DetailControl.ShowControl(myLayer[oldLayerCount]);
			layerIndex = oldLayerCount;
		}
		else {
			layerIndex = oldLayerCount;
			GetLayerProperties(copiedLayersIndex, doMirror);
		}
	}
	/// <summary>
	/// Same append as AddTextLayer, but SetID always gets true. A new graphic layer goes through
	/// DetailControl.NewDetail and starts PickingFlash on the layer instead of ShowControl.
	/// </summary>
	public void AddLayer(bool isCopy, int doMirror, int copiedLayersIndex, int oldLayerCount) {
		layerCount = (oldLayerCount + 1);
		myLayer[oldLayerCount] = ((GameObject)UnityEngine.Object.Instantiate(layerPFB, Vector3.zero, Quaternion.identity));
		this.LayerControl = ((LayerControl)(myLayer[oldLayerCount].GetComponent("LayerControl")));
		this.LayerControl.DetailsMenu = ((DetailsMenu)(GetComponent("DetailsMenu")));
		this.LayerControl.SetID(oldLayerCount, true);
		this.GetScrollHeight();
		scrollPos.y = ((bHeight * 1.125f) * oldLayerCount);
		if (!isCopy) {
			menuIndex = 1;
			this.DetailControl.LayerControl = this.LayerControl;
			this.DetailControl.NewDetail();
			this.LayerControl.StartCoroutine(this.LayerControl.PickingFlash());
			layerIndex = oldLayerCount;
		}
		else {
			layerIndex = oldLayerCount;
			GetLayerProperties(copiedLayersIndex, doMirror);
		}
	}
	/// <summary>
	/// Copies the source layer's settings onto the new layer, inverting flip when mirror is 1.
	/// patSize is copied only for patterns. CompleteSetup receives the same mirror flag.
	/// </summary>
	public void GetLayerProperties(int copyIndex, int mirror) {
		LayerControl copyLayer;
		copyLayer = ((LayerControl)(myLayer[copyIndex].GetComponent("LayerControl")));
		this.LayerControl.stickerID = copyLayer.stickerID;
		this.LayerControl.sheetID = copyLayer.sheetID;
		this.LayerControl.myText = copyLayer.myText;
		this.LayerControl.myPos = copyLayer.myPos;
		this.LayerControl.myRot = copyLayer.myRot;
		this.LayerControl.myColor = copyLayer.myColor;
		this.LayerControl.patDef = copyLayer.patDef;
		this.LayerControl.myName = copyLayer.myName;
		this.LayerControl.myScale = copyLayer.myScale;
		this.LayerControl.isPattern = copyLayer.isPattern;
		this.LayerControl.canColor = copyLayer.canColor;
		this.LayerControl.repeatY = copyLayer.repeatY;
		if (mirror == 0) {
			this.LayerControl.flip = copyLayer.flip;
		}
		else {
			this.LayerControl.flip = (!copyLayer.flip);
		}
		if (copyLayer.isPattern) {
			this.LayerControl.patSize = copyLayer.patSize;
		}
		this.LayerControl.CompleteSetup(mirror);
		// The loop runs layerCount-2-copyIndex times. Each MoveLayerUp lowers layerIndex by one,
		// so it ends at copyIndex+1. For example, a new layer at 4 copied from 1 takes two moves,
		// and layerIndex goes 4 to 3 to 2.
		for (int index = (copyIndex + 1); index < (layerCount - 1); index += 1) {
			MoveLayerUp(this.LayerControl.layerID, true);
		}
	}
	/// <summary>
	/// Every layer after the deleted one gets ChangePlace(true). This method itself clears only the
	/// last slot and shrinks the count, which is clamped at 0. The loop reads myLayer[layerCount],
	/// so the array must be longer than layerCount. The selection steps back one, never below 0.
	/// </summary>
	public void DeleteLayer(int layerToDelete) {
		LayerControl layerControl;
		UnityEngine.Object.Destroy(myLayer[layerToDelete]);
		for (int index = layerToDelete; index < layerCount; index += 1) {
			if (myLayer[(index + 1)] != null) {
				layerControl = ((LayerControl)(myLayer[(index + 1)].GetComponent("LayerControl")));
				layerControl.ChangePlace(true);
			}
		}
		layerCount = Mathf.Max((layerCount - 1), 0);
		myLayer[layerCount] = null;
		layerIndex = Mathf.Max((layerIndex - 1), 0);
		this.GetScrollHeight();
		layerOptionsShown = false;
	}
	public void SelectLayer(int selectedLayer) {
		LayerControl layerToSelect;
		float xScale;
		float yScale;
		float zoomIn;
		float newRot;
		layerToSelect = ((LayerControl)(myLayer[selectedLayer].GetComponent("LayerControl")));
		// Turns the layer position into offsets used only to aim the camera.
		xScale = (layerToSelect.myPos.x / 8.1f);
		yScale = ((layerToSelect.myPos.y - 2.37f) / 5.63f);
		zoomIn = 0;
		// Zoom follows the larger offset. SmoothStep clamps its input to 0..1, so an offset of 0.5
		// gives 45 and camTarget.x becomes 45.
		if (Mathf.Abs(xScale) > Mathf.Abs(yScale)) {
			zoomIn = Mathf.SmoothStep(0, 90, Mathf.Abs(xScale));
		}
		else {
			zoomIn = Mathf.SmoothStep(0, 90, Mathf.Abs(yScale));
		}
		this.PScamControl.camTarget.x = (90 - Mathf.Clamp(zoomIn, 0, 90));
		// The car is turned only for layers clearly off centre. Positive x gives 90 plus the eased
		// y offset, for example 135 at yScale 0.5. Negative x gives 270 minus it (225), and x
		// exactly 0 gives 0 or 180.
		if (((Mathf.Abs(xScale) > 0.35f) || (Mathf.Abs(yScale) > 0.3f))) {
			newRot = 0;
			if (xScale < 0) {
				newRot = ((-1 * Mathf.SmoothStep(0, 90, Mathf.Abs(yScale))) * Mathf.Sign(yScale) + 270);
			}
			else if (xScale == 0) {
				newRot = ((Mathf.Sign(yScale) * 90) + 90);
			}
			else {
				newRot = ((Mathf.SmoothStep(0, 90, Mathf.Abs(yScale)) * Mathf.Sign(yScale)) + 90);
			}
			// Keeps the target within 180 degrees of the current angle so the car turns the short
			// way. From 350 to 90 the gap is 260, so the target becomes 450.
			if ((this.PScamControl.carTarget.y - newRot) > 180) {
				newRot += 360;
			}
			else if ((this.PScamControl.carTarget.y - newRot) < -180) {
				newRot -= 360;
			}
			this.PScamControl.carTarget.y = newRot;
		}
		// Graphic layers flash their selection; text layers flash their text, with the flag set
		// while the layer is being edited.
		if (!layerToSelect.isText) {
			layerToSelect.StartCoroutine(layerToSelect.ShowLayerSelect(0.5f, false));
		}
		else if (!layerToSelect.editing) {
			layerToSelect.StartCoroutine(layerToSelect.FlashText(0.5f, false));
		}
		else {
			layerToSelect.StartCoroutine(layerToSelect.FlashText(0.5f, true));
		}
	}
	/// <summary>
	/// 0 opens the detail controls for the selected layer, 1 opens the copy window, 2 opens the
	/// delete confirmation, 3 moves a layer up and 4 moves one down. Other values do nothing.
	/// </summary>
	public void DoLayerOption(int optionToDo, int lIndex) {
		if (optionToDo == 0) {
			menuIndex = 1;
			this.DetailControl.ShowControl(myLayer[layerIndex]);
		}
		else if (optionToDo == 1) {
			menuIndex = 2;
		}
		else if (optionToDo == 2) {
			menuIndex = 3;
		}
		else if (optionToDo == 3) {
			MoveLayerUp(lIndex, true);
		}
		else if (optionToDo == 4) {
			MoveLayerUp(lIndex, false);
		}
	}
	/// <summary>
	/// Swaps the layer with the one at layerToMove-1, so layerToMove must be at least 1. For a move
	/// down the caller passes the layer below the selection. layerIndex and the scroll shift by one
	/// row in the same direction so the highlight stays on the moved layer.
	/// </summary>
	public void MoveLayerUp(int layerToMove, bool moveUP) {
		LayerControl thisLayer;
		LayerControl layerBelow;
		if (moveUP) {
			layerIndex--;
			scrollPos.y = (scrollPos.y - (bHeight * 1.125f));
		}
		else {
			layerIndex++;
			scrollPos.y = (scrollPos.y + (bHeight * 1.125f));
		}
		thisLayer = ((LayerControl)(myLayer[layerToMove].GetComponent("LayerControl")));
		layerBelow = ((LayerControl)(myLayer[(layerToMove - 1)].GetComponent("LayerControl")));
		thisLayer.ChangePlace(true);
		layerBelow.ChangePlace(false);
	}
	/// <summary>
	/// Stores the count and each layer under the car index, then empties the slots without
	/// destroying the objects. saveFlag is 1 once the last layer is saved, and 0 for an empty list.
	/// After yielding it the whole save continues on PSfileManager, and GetLayers then finds slot 0
	/// empty and resets the count to 0.
	/// </summary>
	public IEnumerator SaveLayers(int carIndex) {
		PlayerPrefs.SetInt(("userCar_" + carIndex + ".layerCount"), this.layerCount);
		int saveFlag;
		saveFlag = 0;
		for (int index = 0; index < layerCount; index += 1) {
			LayerControl saveScript;
			saveScript = ((LayerControl)(myLayer[index].GetComponent("LayerControl")));
			saveScript.SaveLayerForWIP(carIndex, index);
			myLayer[index] = null;
			if (index == (layerCount - 1)) {
				saveFlag = 1;
			}
		}
		yield return saveFlag;
		this.PSfileManager.StartCoroutine(this.PSfileManager.SaveCompleteCrew());
		this.GetLayers();
	}
	/// <summary>
	/// Destroys every layer object and clears its slot; GetLayers then resets the count, selection
	/// and scroll height.
	/// </summary>
	public void DiscardLayers() {
		for (int index = 0; index < layerCount; index += 1) {
			UnityEngine.Object.Destroy(myLayer[index]);
			myLayer[index] = null;
		}
		this.GetLayers();
	}
	/// <summary>
	/// A missing count reads as 0, so nothing is loaded. An empty saved text picks the graphic
	/// prefab and any other text picks the text prefab. Selection and scroll height are left
	/// unchanged here.
	/// </summary>
	public void LoadLayers(int carIndex) {
		layerCount = PlayerPrefs.GetInt(("userCar_" + carIndex + ".layerCount"));
		for (int index = 0; index < layerCount; index += 1) {
			if ((PlayerPrefs.GetString(("userCar_" + carIndex + ".layerID_" + index + ".myText")) == string.Empty)) {
				myLayer[index] = ((GameObject)UnityEngine.Object.Instantiate(layerPFB, Vector3.zero, Quaternion.identity));
			}
			else {
				myLayer[index] = ((GameObject)UnityEngine.Object.Instantiate(textLayerPFB, Vector3.zero, Quaternion.identity));
			}
			LayerControl layerCTRL;
			layerCTRL = ((LayerControl)(myLayer[index].GetComponent("LayerControl")));
			layerCTRL.DetailsMenu = ((DetailsMenu)(GetComponent("DetailsMenu")));
			layerCTRL.LoadLayerForWIP(carIndex, index);
		}
	}
	/// <summary>
	/// Only the count is reset. Per-layer keys stay stored, but LoadLayers reads entries only up to
	/// the count.
	/// </summary>
	public void DeleteSavedLayers(int carIndex) {
		PlayerPrefs.SetInt(("userCar_" + carIndex + ".layerCount"), 0);
	}
	public void Main() {
	}
}
