/*
 * Shows the results window after a pit stop. On start it reads race progress from PlayerPrefs,
 * stores this pit's time from PitTimer, totals the round times, picks a rating message and merges
 * the result into a standings table whose keys are prefixed by modeString, so single, three-pit
 * and five-pit tables stay apart. SetScreen builds every layout rect from the screen size and then
 * starts a coroutine that slides the window up from below the screen. OnGUI draws the window each
 * frame through DoModalWindow, which shows a tutorial message, a per-round summary with Continue,
 * or the 25-row standings with name entry. Update eases scrollPos for touch-drag scrolling of the
 * list.
 */
using System;

[Serializable]
public class ModalWindowControl : UnityEngine.MonoBehaviour{

	public UnityEngine.GUISkin skin;
	public UnityEngine.GUITexture modal_bg;
	public UnityEngine.Texture popupTexture;
	public UnityEngine.Texture standingsTexture;
	public UnityEngine.Texture enterNameTexture;
	public UnityEngine.Texture playAgainTexture;
	public UnityEngine.Texture mainMenuTexture;
	public UnityEngine.Texture continueTexture;
	public UnityEngine.Texture fbTexture;
	public UnityEngine.Texture twitterTexture;
	public UnityEngine.Texture checkTexture;
	public UnityEngine.Texture gcTexture;
	/// <summary>
	/// Number of the pit just finished, counted from 1: the stored "pitCount" counts the pits
	/// completed before this one.
	/// </summary>
	public int pitCount;
	public int pitTotal;
	public string lastNameString;
	public string currentNameString;
	public float currentPitTime;
	public string currentPitTime_S;
	/// <summary>
	/// 1 shows the standings; any other value shows the per-round summary.
	/// </summary>
	public int windowIndex;
	private bool nameEntered;
	private bool viewFinal;
	private bool isLocal;
	/// <summary>
	/// Rows of the standings table, indexed by rank. DoModalWindow reads 25 entries, so this array
	/// and timeString need at least 25.
	/// </summary>
	public string[] nameString;
	public string[] timeString;
	/// <summary>
	/// Indexed up to pitTotal - 1, so this array and roundTimes need room for the longest race (5).
	/// </summary>
	public string[] roundTimes_S;
	public float[] roundTimes;
	public float timesTotal;
	public float roundAverage;
	public string timesTotal_S;
	public string lbString;
	public PitTimer PitTimer;
	public Tutorial Tutorial;
	private string modeString;
	private bool endOfRace;
	private string shareString;
	private string linkString;
	public UnityEngine.GameObject pitShotOBJ;
	public bool hasNetwork;
	private int bWidth;
	private int bHeight;
	private UnityEngine.Rect standingsButtonRect;
	private UnityEngine.Rect outerWinRect;
	private UnityEngine.Rect innerWinRect;
	private UnityEngine.Rect modalWinRect;
	private UnityEngine.Rect enterNameRect;
	private UnityEngine.Rect playAgainRect;
	private UnityEngine.Rect mainMenuRect;
	private UnityEngine.Rect textRect;
	private UnityEngine.Rect roundTimeRect;
	private UnityEngine.Rect indexRect;
	private UnityEngine.Rect fbRect;
	private UnityEngine.Rect tweetRect;
	/// <summary>
	/// SetScreen fills both arrays up to timeRect.Length, so nameRect must be at least as long.
	/// DoModalWindow reads up to index 24.
	/// </summary>
	public UnityEngine.Rect[] timeRect;
	public UnityEngine.Rect[] nameRect;
	private UnityEngine.Rect scrollRect;
	private int yTarget;
	private UnityEngine.Rect tutorialTextRect;
	private UnityEngine.Rect tutorialMainRect;
	private UnityEngine.Rect tutorialPlayRect;
	private UnityEngine.Rect lbRect;
	/// <summary>
	/// Holds two entries, one per share button.
	/// </summary>
	public UnityEngine.Rect[] checkRect;
	private UnityEngine.Rect gcRect;
	private float nameRectX;
	private UnityEngine.Rect postStatusRect;
	public UnityEngine.GUIContent timeContent;
	private bool slid;
	private float slideF;
	public int modalWindowID;
	private UnityEngine.Vector2 scrollPos;
	private UnityEngine.TouchScreenKeyboard keyboard;
	private bool keyboardUP;
	private bool showTutorial;
	private bool loading;
	public UnityEngine.GameObject loadScreenPFB;
	private bool canPost;
	private bool canTweet;
	public string tweetString;
	public UnityEngine.GameObject pSobj;
	public PitShotControl PitShotControl;
	private bool showPostCompleted;
	private bool showPostFailed;
	private bool showTweetCompleted;
	private bool showTweetFailed;
	public TimeText TimeText;
	public string ratingText;
	/// <summary>
	/// oldRecords.Length sets the board size. newRecords, newNames, nameString and timeString must
	/// be at least this long.
	/// </summary>
	public float[] oldRecords;
	public float[] newRecords;
	public string[] newNames;
	private int timesCount;
	public float mytime;
	public string mytime_S;
	public bool lower;
	/// <summary>
	/// Row of the player's new entry in the standings. 100 means the time did not place.
	/// </summary>
	public int myRank;
	private bool gcAvailable;
	private bool pAuth;
	/// <summary>
	/// Loop counter used only by StatsScrolling. The other loops declare their own local i.
	/// </summary>
	private int i;
	private UnityEngine.Touch touch;
	private int count;
	private bool selected;
	private bool dragging;
	private bool switched;
	private float scrollStart;
	private float scrollTarget;
	private float touchDelta;
	private float touchStart;

	public virtual void Start(){
		canPost = true;
		canTweet = true;
		UnityEngine.TouchScreenKeyboard.hideInput = false;
		// The tutorial preference is cleared each time this window opens.
		UnityEngine.PlayerPrefs.SetInt("Tutorial",0);
		hasNetwork = CheckNetwork();
		// Example: a stored pitCount of 2 in a three-pit race gives 3, which is the final pit.
		pitCount = (UnityEngine.PlayerPrefs.GetInt("pitCount") + 1);
		pitTotal = UnityEngine.PlayerPrefs.GetInt("pitTotal");
		lastNameString = UnityEngine.PlayerPrefs.GetString("lastNameString");
		currentNameString = lastNameString;
		currentPitTime = PitTimer.currentTime;
		currentPitTime_S = PitTimer.s_timetext;
		// Only the values 1, 3 and 5 set a label and key prefix. A single pit skips the round
		// summary and goes straight to the standings.
		if ((pitTotal == 1)) {
			lbString = "Single Pit";
			modeString = string.Empty;
			viewFinal = true;
			ChangeWindowIndex();
		} else if ((pitTotal == 3)) {
			lbString = "3 Pit Race";
			modeString = "threePit_";
		} else if ((pitTotal == 5)) {
			lbString = "5 Pit Race";
			modeString = "fivePit_";
		}
		// The slot equal to the stored zero-based count gets this pit's time and is saved. Other
		// slots are reloaded, and a key that is not present reads as 0, so it adds nothing.
		// Example: in a three-pit race with stored count 1, slot 0 is loaded, slot 1 is the
		// current time and slot 2 adds 0.
		for (int i = 0; (i < pitTotal); i ++) {
			if ((UnityEngine.PlayerPrefs.GetInt("pitCount") == i)) {
				roundTimes_S[i] = currentPitTime_S;
				UnityEngine.PlayerPrefs.SetString((("roundTimes_S" + i)),currentPitTime_S);
				roundTimes[i] = currentPitTime;
				UnityEngine.PlayerPrefs.SetFloat((("roundTimes" + i)),currentPitTime);
			} else {
				roundTimes_S[i] = UnityEngine.PlayerPrefs.GetString((("roundTimes_S" + i)));
				roundTimes[i] = UnityEngine.PlayerPrefs.GetFloat((("roundTimes" + i)));
			}
			timesTotal = (timesTotal + roundTimes[i]);
		}
		timesTotal_S = outReadableTime(timesTotal);
		isLocal = true;
		if ((Tutorial.tutON == 0)) {
			GetText(false);
			showTutorial = false;
		} else {
			GetText(true);
			showTutorial = true;
		}
		// SetScreen must run before getOldRecords. SetScreen creates innerWinRect and bHeight, and
		// getOldRecords then resizes innerWinRect to the number of filled rows.
		SetScreen();
		// A single pit is ranked on its own time. A multi-pit race is ranked only after its last
		// pit, using the total.
		if ((modeString == string.Empty)) getOldRecords(currentPitTime,currentPitTime_S); else if ((pitCount >= pitTotal)) {
			endOfRace = true;
			getOldRecords(timesTotal,timesTotal_S);
		}
	}

	public virtual bool CheckNetwork(){
		// Any reachability other than NotReachable, carrier or local network, counts as having a
		// network.
		return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
	}

	public virtual void SetScreen(){
		// The layout unit is one eighth of the screen on each axis. Most rects scale with bHeight,
		// so the window keeps its shape on any aspect ratio.
		bWidth = (UnityEngine.Screen.width / 8);
		bHeight = (UnityEngine.Screen.height / 8);
		// Sample time text, measured below so that names start just after the widest time column.
		timeContent.text = "0:00:000";
		int i;
		UnityEngine.Rect r;
		// pixelInset is a struct property, so each field is copied out, changed and written back.
		// The result is full screen height, a 16:9 width, centred. Example: at 1024x768 the width
		// is 1365.3 and x is 512 - 682.7 = -170.7.
		r = modal_bg.pixelInset;
		r.y = 0;
		modal_bg.pixelInset = r;
		r = modal_bg.pixelInset;
		r.height = UnityEngine.Screen.height;
		modal_bg.pixelInset = r;
		r = modal_bg.pixelInset;
		r.width = (UnityEngine.Screen.height * 1.7778f);
		modal_bg.pixelInset = r;
		r = modal_bg.pixelInset;
		r.x = (((UnityEngine.Screen.width / 2)) - (modal_bg.pixelInset.width / 2));
		modal_bg.pixelInset = r;
		nameRectX = (skin.customStyles[7].CalcSize(timeContent).x + (bWidth / 2));
		// The window is 7.6 bHeight tall and 1.294 times as wide, centred horizontally. Example:
		// at height 768, bHeight is 96, so the window is 729.6 by 944.1.
		modalWinRect = new UnityEngine.Rect(((((UnityEngine.Screen.width / 2)) - ((bHeight * 3.8F * 1.294F)))), (bHeight * 0.4F), (bHeight * 7.6F * 1.294F), (bHeight * 7.6F));
		tutorialTextRect = new UnityEngine.Rect((bHeight / 2), 0, (bHeight * 8.8344F), (bHeight * 5));
		// yTarget keeps the resting position, and y moves below the screen so the slide starts out
		// of view.
		yTarget = ((int)(modalWinRect.y));
		modalWinRect.y = (UnityEngine.Screen.height + (bHeight * 7.6f));
		outerWinRect = new UnityEngine.Rect((bHeight * 0.125f), (bHeight * 1.5f), (bWidth * 3), (bHeight * 4));
		innerWinRect = new UnityEngine.Rect(0, 0, (bWidth * 3), (bHeight * 12.5f));
		// This is in screen coordinates, because StatsScrolling tests raw touch positions against
		// it rather than window-local ones.
		scrollRect = new UnityEngine.Rect((modalWinRect.x + outerWinRect.x), (bHeight * 3.1f), (bWidth * 3), (bHeight * 4));
		standingsButtonRect = new UnityEngine.Rect((bHeight * 0.375f), (bHeight / 4), (bHeight * 3), (bHeight * 0.75f));
		lbRect = new UnityEngine.Rect((bHeight * 0.5f), bHeight, (bHeight * 3), bHeight);
		for (i = 0; (i < timeRect.Length); i ++) {
			timeRect[i] = new UnityEngine.Rect((bWidth * 0.625f), ((bHeight / 2) * i), 0, (bHeight / 2));
			nameRect[i] = new UnityEngine.Rect(((bWidth * 0.625f) + nameRectX), ((bHeight / 2) * i), (bWidth * 3), (bHeight / 2));
		}
		indexRect = new UnityEngine.Rect((bHeight / 4),0,(bWidth / 4),(bHeight/2));
		enterNameRect = new UnityEngine.Rect((bWidth * 0.5f), (bHeight * 6), (bHeight * 3.459f), (bHeight * 0.75f));
		playAgainRect = new UnityEngine.Rect((bHeight * 5.125f), (bHeight * 4.75f), (bHeight * 3.459f), (bHeight * 0.75f));
		mainMenuRect = new UnityEngine.Rect((bHeight * 5.125f), (bHeight * 5.75f), (bHeight * 3.459f), (bHeight * 0.75f));
		tutorialPlayRect = new UnityEngine.Rect((bHeight * 3.1672f), (bHeight * 4.75f), (bHeight * 3.459f), (bHeight * 0.75f));
		tutorialMainRect = new UnityEngine.Rect((bHeight * 3.1672f), (bHeight * 5.75f), (bHeight * 3.459f), (bHeight * 0.75f));
		roundTimeRect = new UnityEngine.Rect((bHeight * 5.125f), bHeight, (bHeight * 3.459f), bHeight);
		gcRect = new UnityEngine.Rect(((standingsButtonRect.x + standingsButtonRect.width) + (bHeight * 0.125f)), standingsButtonRect.y, (bHeight * 0.75f), (bHeight * 0.75f));
		// Measured from the window's right edge, since these rects are relative to the window.
		fbRect = new UnityEngine.Rect((modalWinRect.width - (bHeight * 1.125f)), (bHeight * 1.125f), (bHeight * 0.75f), (bHeight * 0.75f));
		checkRect[0] = new UnityEngine.Rect((fbRect.x + (fbRect.width * 0.75f)), (fbRect.y + (fbRect.height * 0.25f)), (bHeight * 0.375f), (bHeight * 0.375f));
		tweetRect = new UnityEngine.Rect((modalWinRect.width - (bHeight * 1.125f)), (bHeight * 2.125f), (bHeight * 0.75f), (bHeight * 0.75f));
		checkRect[1] = new UnityEngine.Rect((tweetRect.x + (tweetRect.width * 0.75f)), (tweetRect.y + (tweetRect.height * 0.25f)), (bHeight * 0.375f), (bHeight * 0.375f));
		textRect = new UnityEngine.Rect((bHeight * 5.125f), (bHeight * 2.75f), (bHeight * 3.459f), bHeight);
		postStatusRect = new UnityEngine.Rect(0, 0, modalWinRect.width, modalWinRect.height);
		// The cast needs popupTexture to be a Texture2D asset.
		skin.window.normal.background = ((UnityEngine.Texture2D)(popupTexture));
		modal_bg.enabled = true;
		// Started last so that the slide uses the finished yTarget.
		StartCoroutine( SlideModalWindow());
	}

	/// <summary>
	/// Each step adds 16 x deltaTime to slideF and lerps y toward yTarget by that fraction. At 60
	/// fps slideF grows about 0.267 per step (0.267, 0.533, 0.8, 1.067), so the window settles on
	/// the fourth step.
	/// </summary>
	public virtual System.Collections.IEnumerator SlideModalWindow(){
		while (!(slid)) {
			if ((slideF >= 1)) {
				slideF = 1;
				slid = true;
				modalWinRect.y = ((float)(yTarget));
			} else {
				slideF = (slideF + (UnityEngine.Time.deltaTime * 16));
			}
			modalWinRect.y = UnityEngine.Mathf.Lerp(modalWinRect.y, ((float)(yTarget)), slideF);
			yield return new UnityEngine.WaitForSeconds((UnityEngine.Time.deltaTime / 8));
			yield return null;
		}
	}

	public virtual void OnGUI(){
		UnityEngine.GUI.skin = skin;
		if (!(loading)) {
			// Drawing stops once a scene load begins. GUI.Window returns the rect it drew, which
			// is stored back.
			modalWinRect = UnityEngine.GUI.Window(modalWindowID, modalWinRect, DoModalWindow, string.Empty);
		}
	}

	public virtual void ChangeWindowIndex(){
		windowIndex = 1;
	}

	public virtual void DoModalWindow(int windowID){
		// The window id passed here is modalWindowID, so content is drawn only when that field is
		// 0.
		if ((windowID == 0)) {
			if (showTutorial) {
				UnityEngine.GUI.Label(tutorialTextRect, ratingText, skin.customStyles[9]);
				// Style 5 is shared by all buttons. Its background is swapped before each button,
				// so each one shows its own texture in the same pass.
				skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(playAgainTexture));
				if (UnityEngine.GUI.Button(tutorialPlayRect, string.Empty, skin.customStyles[5])) {
					loading = true;
					UnityEngine.Object.Instantiate(loadScreenPFB, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
					UnityEngine.Application.LoadLevel("Level_Arcade");
				}
				skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(mainMenuTexture));
				if (UnityEngine.GUI.Button(tutorialMainRect, string.Empty, skin.customStyles[5])) {
					loading = true;
					UnityEngine.Object.Instantiate(loadScreenPFB, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
					UnityEngine.Application.LoadLevel("MainMenu");
				}
				// Refreshed after drawing, so a change to Tutorial.htext appears on the next GUI
				// pass.
				ratingText = Tutorial.htext;
			} else {
				UnityEngine.GUI.DrawTexture(standingsButtonRect, standingsTexture);
				UnityEngine.GUI.Label(lbRect, lbString, skin.customStyles[11]);
				if ((windowIndex == 1)) {
					scrollPos = UnityEngine.GUI.BeginScrollView(outerWinRect, scrollPos, innerWinRect, false, false);
					// The player's row is drawn red. A rank of 100 matches no row. The colours are
					// reset after the loop so that later labels using these styles stay white.
					for (int i = 0; (i < 25); i ++) {
						if ((i == myRank)) {
							skin.customStyles[7].normal.textColor = UnityEngine.Color.red;
							skin.customStyles[8].normal.textColor = UnityEngine.Color.red;
						} else {
							skin.customStyles[7].normal.textColor = UnityEngine.Color.white;
							skin.customStyles[8].normal.textColor = UnityEngine.Color.white;
						}
						indexRect.y = ((bHeight / 2) * i);
						UnityEngine.GUI.Label(indexRect, (((i + 1) + ":")), skin.customStyles[8]);
						UnityEngine.GUI.Label(nameRect[i], nameString[i], skin.customStyles[7]);
						UnityEngine.GUI.Label(timeRect[i], timeString[i], skin.customStyles[7]);
					}
					skin.customStyles[7].normal.textColor = UnityEngine.Color.white;
					skin.customStyles[8].normal.textColor = UnityEngine.Color.white;
					UnityEngine.GUI.EndScrollView();
					// Name entry appears only when the time placed and no name has been saved yet.
					// With no keyboard, the button opens one. While it is visible, the typed text
					// is mirrored into the row. It is saved when the player taps done, or when the
					// keyboard disappears after having been shown.
					if ((!(nameEntered) && (myRank != 100))) {
						if ((keyboard == null)) {
							keyboardUP = false;
							skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(enterNameTexture));
							if (UnityEngine.GUI.Button(enterNameRect, string.Empty, skin.customStyles[5])) {
								keyboard = UnityEngine.TouchScreenKeyboard.Open(currentNameString, UnityEngine.TouchScreenKeyboardType.ASCIICapable, false, false, false, false, lastNameString);
								keyboard.text = currentNameString;
							}
						} else if (UnityEngine.TouchScreenKeyboard.visible) {
							keyboardUP = true;
							currentNameString = keyboard.text;
							nameString[myRank] = currentNameString;
							if (keyboard.done) {
								keyboard = null;
								nameEntered = true;
								UnityEngine.PlayerPrefs.SetString("lastNameString",currentNameString);
								nameString[myRank] = currentNameString;
								UnityEngine.PlayerPrefs.SetString((((modeString + "nameString") + myRank)),currentNameString);
							}
						} else if (keyboardUP) {
							keyboard = null;
							nameEntered = true;
							UnityEngine.PlayerPrefs.SetString("lastNameString",currentNameString);
							nameString[myRank] = currentNameString;
							UnityEngine.PlayerPrefs.SetString((((modeString + "nameString") + myRank)),currentNameString);
						}
					}
					skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(playAgainTexture));
					if (UnityEngine.GUI.Button(playAgainRect, string.Empty, skin.customStyles[5])) {
						// Play again starts a new race by zeroing the pit count and deleting the
						// stored round times before loading the level.
						UnityEngine.PlayerPrefs.SetInt("pitCount", 0);
						ResetRoundTimes();
						loading = true;
						UnityEngine.Object.Instantiate(loadScreenPFB, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
						UnityEngine.Application.LoadLevel("Level_Arcade");
					}
					skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(mainMenuTexture));
					if (UnityEngine.GUI.Button(mainMenuRect, string.Empty, skin.customStyles[5])) {
						loading = true;
						UnityEngine.Object.Instantiate(loadScreenPFB, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
						UnityEngine.Application.LoadLevel("MainMenu");
					}
					// A single pit shows its own time. A race shows the summed total.
					if ((pitTotal == 1)) {
						UnityEngine.GUI.Label(roundTimeRect, currentPitTime_S, skin.customStyles[10]);
					} else {
						UnityEngine.GUI.Label(roundTimeRect, timesTotal_S, skin.customStyles[10]);
					}
					UnityEngine.GUI.Label(textRect, ratingText, skin.customStyles[9]);
				} else {
					scrollPos = UnityEngine.GUI.BeginScrollView(outerWinRect, scrollPos, innerWinRect, false, false);
					// Lists only the pits finished so far. The total goes in row 6 of timeRect,
					// below the five possible rounds.
					for (int i = 0; (i < pitCount); i ++) {
						indexRect.y = ((bHeight / 2) * i);
						UnityEngine.GUI.Label(indexRect, (((i + 1) + ":")), skin.customStyles[7]);
						UnityEngine.GUI.Label(timeRect[i], roundTimes_S[i], skin.customStyles[7]);
					}
					indexRect.y = (bHeight * 3);
					UnityEngine.GUI.Label(timeRect[6], (("Total: " + timesTotal_S)), skin.customStyles[7]);
					UnityEngine.GUI.EndScrollView();
					skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(continueTexture));
					if (UnityEngine.GUI.Button(playAgainRect, string.Empty, skin.customStyles[5])) {
						// In mid-race this pit's number is stored as the count of finished pits,
						// so the next Start fills the following slot. Example: after pit 1 of 3 it
						// stores 1, and the next run writes slot 1. At the end of the race the
						// button switches to the standings instead.
						if (!(endOfRace)) {
							loading = true;
							UnityEngine.PlayerPrefs.SetInt("pitCount", pitCount);
							UnityEngine.Object.Instantiate(loadScreenPFB, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
							UnityEngine.Application.LoadLevel("Level_Arcade");
						} else {
							ChangeWindowIndex();
						}
					}
					skin.customStyles[5].normal.background = ((UnityEngine.Texture2D)(mainMenuTexture));
					if (UnityEngine.GUI.Button(mainMenuRect, string.Empty, skin.customStyles[5])) {
						loading = true;
						UnityEngine.Object.Instantiate(loadScreenPFB, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
						UnityEngine.Application.LoadLevel("MainMenu");
					}
					UnityEngine.GUI.Label(roundTimeRect, timesTotal_S, skin.customStyles[10]);
					if ((pitCount < pitTotal)) {
						UnityEngine.GUI.Label(textRect, "Ready for the next pit?", skin.customStyles[9]);
					} else {
						UnityEngine.GUI.Label(textRect, "You finished the race!", skin.customStyles[9]);
					}
				}
			}
		}
	}

	public virtual void CheckTwitterLogged(){
	}

	public virtual void WaitForTwitterLogin(){
	}

	public virtual void CheckFBsession(){
	}

	public virtual void SpawnPostObject(bool isT){
	}

	public virtual void WaitForPost(){
	}

	public virtual void WaitForTweet(){
	}

	public virtual void WaitForFBLogin(){
	}

	public virtual void ResetRoundTimes(){
		// Five slots cover the longest race.
		for (int i = 0; (i < 5); i ++) {
			UnityEngine.PlayerPrefs.DeleteKey((("roundTimes_S" + i)));
			UnityEngine.PlayerPrefs.DeleteKey((("roundTimes" + i)));
		}
	}

	public virtual void GetText(bool isTutorial){
		int idx;
		// idx is 0 to 4, so each TimeText list needs at least five entries.
		idx = UnityEngine.Random.Range(0, 5);
		if (!(isTutorial)) {
			textRect = new UnityEngine.Rect((bWidth * 4), (bWidth / 2), (bWidth * 2.5F), (bWidth * 2));
			// Thresholds scale with pitTotal, so they compare the average time per pit. Example: a
			// three-pit total of 35 is not below 33 but is below 36, so the "twelve" messages are
			// used.
			if ((timesTotal < (10.5f * pitTotal))) {
				ratingText = TimeText.tenFive[idx];
			} else if ((timesTotal < (11 * pitTotal))) {
				ratingText = TimeText.eleven[idx];
			} else if ((timesTotal < (12 * pitTotal))) {
				ratingText = TimeText.twelve[idx];
			} else if ((timesTotal < (13 * pitTotal))) {
				ratingText = "Congratulations!\nYou are a true Pit Crew Titan!";
			} else if ((timesTotal < (14 * pitTotal))) {
				if ((pitTotal == 1)) {
					ratingText = "Great pit!";
				} else {
					ratingText = "Great pitting!";
				}
			} else if ((timesTotal < (16 * pitTotal))) {
				if ((pitTotal == 1)) {
					ratingText = "Good pit.  See if you can shave off another second or two.";
				} else {
					ratingText = "Good pits.  See if you can shave off another second or two.";
				}
			} else if ((timesTotal < (18 * pitTotal))) {
				ratingText = "Not bad.  The driver should be able to make up for the lost time.";
			} else if ((timesTotal < (22 * pitTotal))) {
				ratingText = "Not bad for a beginner.\n\nKeep practicing.";
			} else if ((timesTotal < (25 * pitTotal))) {
				if ((pitTotal == 1)) {
					ratingText = "A pit time like that probably won\'t cost you the race.\n\nIt won\'t win it for you either.";
				} else {
					ratingText = "Pit times like those probably won\'t cost you the race.\n\nThey won\'t win it for you either.";
				}
			} else if ((timesTotal < (30 * pitTotal))) {
				if ((pitTotal == 1)) {
					ratingText = "Did you fall asleep during that pit stop?";
				} else {
					ratingText = "Did you fall asleep during that pit race?";
				}
			} else if ((timesTotal < (45 * pitTotal))) {
				ratingText = "It might be time to consider a different line of work.  \n\nMaybe something not so fast-paced.";
			} else if ((timesTotal < (60 * pitTotal))) {
				ratingText = "Sorry, I must have dozed off.  \n\nAre you finished yet?";
			} else if ((timesTotal > (60 * pitTotal))) {
				ratingText = "Well you finished the pit stop... \n\nUnfortunately the race is over and everyone else already went home.";
			}
		} else {
			// Tutorial mode shows the tutorial's text instead of a rating.
			ratingText = Tutorial.htext;
		}
	}

	public virtual void getOldRecords(float checkTime, string checkTime_S){
		bool emptyBoard = false;
		timesCount = oldRecords.Length;
		// Loads the stored board for this mode. timesCount becomes the index of the first empty
		// slot (stored time 0), or the full length if no slot is empty.
		for (int i = 0; (i < oldRecords.Length); i ++) {
			oldRecords[i] = UnityEngine.PlayerPrefs.GetFloat((((modeString + "ftime") + i)));
			nameString[i] = UnityEngine.PlayerPrefs.GetString((((modeString + "nameString") + i)));
			if (!(emptyBoard)) {
				if ((oldRecords[i] == 0)) {
					timesCount = i;
					emptyBoard = true;
				}
			}
		}
		// Sizes the scroll content to the filled rows. Example: 3 stored times give 1.5 bHeight.
		innerWinRect.height = ((bHeight / 2) * timesCount);
		checkRecords(checkTime,checkTime_S);
	}

	public virtual void checkRecords(float checkTime, string checkTime_S){
		bool emptyBoard = false;
		mytime = checkTime;
		mytime_S = checkTime_S;
		// Inserts the time into a list sorted ascending. Rows are copied until the first slot that
		// is slower or empty, the new time goes there, and each later row takes the row above it,
		// so the last one drops off. Example: [30, 40, 0] with 35 gives [30, 35, 40] and myRank 1.
		for (int i = 0; (i < oldRecords.Length); i ++) {
			if (!(lower)) {
				if (((mytime < oldRecords[i]) || (oldRecords[i] == 0))) {
					lower = true;
					newRecords[i] = mytime;
					newNames[i] = currentNameString;
					myRank = i;
				} else {
					newRecords[i] = oldRecords[i];
					newNames[i] = nameString[i];
				}
			} else if ((i > 0)) {
				newRecords[i] = oldRecords[(i - 1)];
				newNames[i] = nameString[(i - 1)];
			} else {
				emptyBoard = true;
				newRecords[i] = oldRecords[0];
				newNames[i] = nameString[0];
			}
			if (!(emptyBoard)) {
				// Adds one row of height for the inserted entry.
				innerWinRect.height = ((bHeight / 2) * (timesCount + 1));
			}
		}
		if (!(lower)) {
			// Sentinel value meaning no place on the board. It hides name entry and the highlight.
			myRank = 100;
		}
		// Tutorial runs rank the time but never save it.
		if ((Tutorial.tutON == 0)) {
			setRecords();
		}
	}

	public virtual void setRecords(){
		for (int i = 0; (i < oldRecords.Length); i ++) {
			UnityEngine.PlayerPrefs.SetFloat((((modeString + "ftime") + i)),newRecords[i]);
			UnityEngine.PlayerPrefs.SetString((((modeString + "nameString") + i)),newNames[i]);
			// A stored 0 marks an empty slot and is shown as dashes.
			if ((newRecords[i] > 0)) {
				timeString[i] = outReadableTime(newRecords[i]);
			} else {
				timeString[i] = "-:--:--";
			}
			nameString[i] = newNames[i];
		}
	}

	public virtual void CheckGCsession(){
	}

	public virtual void CheckForGameCenter(float timeToSubmit){
	}

	public virtual void Reset(){
		// Only the drag ends. scrollTarget is kept, so the list keeps easing to its last target.
		dragging = false;
		touchDelta = 0;
	}

	public virtual void Update(){
		StatsScrolling();
	}

	public virtual void StatsScrolling(){
		count = UnityEngine.Input.touchCount;
		if ((((count == 0) && dragging))) {
			Reset();
		}
		i = 0;
		while ((i < count)) {
			touch = UnityEngine.Input.GetTouch(i);
			// A touch that begins inside scrollRect records the start point. Later stationary or
			// moving touches inside it set the drag distance. With several touches, the last one
			// processed wins.
			if (((touch.phase == UnityEngine.TouchPhase.Began) && scrollRect.Contains(touch.position))) {
				touchStart = touch.position.y;
				touchDelta = 0;
				scrollStart = scrollPos.y;
			}
			if (((((touch.phase == UnityEngine.TouchPhase.Stationary) || (touch.phase == UnityEngine.TouchPhase.Moved))
						&& scrollRect.Contains(touch.position)))) {
				touchDelta = (touch.position.y - touchStart);
				dragging = true;
			}
			i++;
		}
		if (dragging) {
			// The offset is 1.5 times the finger travel, clamped to the content height. Example:
			// starting at 0, a 100 px drag gives a target of 150. Touch y grows upward, so
			// dragging up scrolls further down the list.
			scrollTarget = UnityEngine.Mathf.Clamp((scrollStart + (touchDelta * 1.5f)), 0, innerWinRect.height);
		}
		// Eases toward the target by 8 x deltaTime each frame, giving smooth motion even after
		// release.
		scrollPos.y = UnityEngine.Mathf.Lerp(scrollPos.y, scrollTarget, (UnityEngine.Time.deltaTime * 8));
	}

	public virtual string outReadableTime(float fl_time_fp){
		float int_time;
		int_time = 0f;
		float min;
		min = 0f;
		float sec;
		sec = 0f;
		float ms;
		ms = 0f;
		string outSec = default(string);
		string outMs = default(string);
		// Under ten minutes the format is m:ss:mmm (milliseconds). From ten minutes on it is
		// m:ss:cc (hundredths). Example: 75.4321 gives 1, 15 and 432, so "1:15:432". 605.5 gives
		// "10:05:50".
		int_time = UnityEngine.Mathf.FloorToInt(fl_time_fp);
		min = UnityEngine.Mathf.FloorToInt((int_time / 60));
		sec = (int_time - (min * 60));
		if ((sec < 10)) {
			outSec = ("0" + sec);
		} else {
			outSec = (string.Empty + sec);
		}
		if ((min < 10)) {
			ms = ((fl_time_fp - int_time) * 1000);
			ms = UnityEngine.Mathf.FloorToInt(ms);
			if ((ms < 10)) {
				outMs = ("00" + ms);
			} else if ((ms < 100)) {
				outMs = ("0" + ms);
			} else if ((ms >= 1000)) {
				outMs = ("000");
			} else {
				outMs = (string.Empty + ms);
			}
		} else {
			ms = ((fl_time_fp - int_time) * 100);
			ms = UnityEngine.Mathf.FloorToInt(ms);
			if ((ms < 10)) {
				outMs = ("0" + ms);
			} else if ((ms >= 100)) {
				outMs = ("00");
			} else {
				outMs = (string.Empty + ms);
			}
		}
		return (((((( string.Empty + min) + ":")
					+ outSec) + ":")
					+ outMs));
	}
}
