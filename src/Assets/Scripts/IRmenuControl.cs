/*
 * Runs an OnGUI main menu where the player picks a car from a ring of built-in and user-made cars,
 * picks a pit count, toggles sound and vibration, clears saved times and loads the game level.
 * Start restores PlayerPrefs, flags custom cars and starts the LoadCars coroutine, which puts
 * loaded PNG textures after slots 0–5 and then calls SetCarIndexes. Menu changes go through
 * ChangeMenu, which slides two GUITexture panels with AnimateScreens. SetScreenTexture turns
 * drawing back on through menuCanDisplay once the shared animatingScreens flag clears. On the car
 * menu, swipes from CarScrolling and the arrow buttons start SwitchCar, which ends in
 * SetCarIndexes and SetCarTextures: these rebind four car materials and ask IRbrandInfo for brand
 * data.
 */
using System;
using System.IO;
using System.Collections;
using Boo.Lang.Runtime;
[System.Serializable]
public class IRmenuControl : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Coroutine that adds one car for each flagged custom file after slots 0–5, which it does not
	/// fill, so slot numbers and file numbers differ. For example, with isWIP[2] and isWIP[7] set
	/// and both car images present, file 2 lands in slot 6, file 7 in slot 7, and totalCarCount
	/// ends at 8.
	/// </summary>
	public virtual  IEnumerator LoadCars()
	{
		// Reset to 6 on every call, so running the coroutine again rewrites the custom slots
		// instead of adding after earlier ones.
		totalCarCount = 6;
		// Scans ten file numbers, so isWIP must hold at least ten entries.
		for(int i = 0; i < 10; i++ )
		{
			if (isWIP[i])
			{
				string carPath = null;
				string crewPath = null;
				carPath = UnityEngine.Application.dataPath;
				crewPath = UnityEngine.Application.dataPath;
				// Outside the editor the images are read from a Documents folder under the user's
				// personal folder; in the editor from a CustomCars folder under
				// Application.dataPath.
				if (!UnityEngine.Application.isEditor)
				{
					carPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Documents/userCar_Complete_", i), ".png") );
					crewPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Documents/userCrew_Complete_", i), ".png") );
				}
				else 
				{
					carPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(carPath, "/CustomCars/userCar_Complete_"), i), ".png");
					crewPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(crewPath, "/CustomCars/userCrew_Complete_"), i), ".png");
				}
				UnityEngine.WWW imageToLoadPath = new UnityEngine.WWW(RuntimeServices.op_Addition("file://", carPath));
				yield return imageToLoadPath;
				UnityEngine.WWW crewToLoadPath = new UnityEngine.WWW(RuntimeServices.op_Addition("file://", crewPath));
				yield return crewToLoadPath;
				// LoadImageIntoTexture replaces these textures' size and pixels with those of the
				// decoded image.
				UnityEngine.Texture2D tex = new UnityEngine.Texture2D(512, 512, UnityEngine.TextureFormat.RGB24, false);
				UnityEngine.Texture2D crewTex = new UnityEngine.Texture2D(512, 512, UnityEngine.TextureFormat.RGB24, false);
				if (imageToLoadPath.error == null)
				{
					// A custom crew image is used only when the UpdatedCrewTexture_ key for this
					// file exists and its file loaded. With the key absent the default crew
					// texture is used. With the key present but the file failing, the slot keeps
					// whatever texture it held before.
					if (UnityEngine.PlayerPrefs.HasKey(RuntimeServices.op_Addition("UpdatedCrewTexture_", i)))
					{
						if (crewToLoadPath.error == null)
						{
							crewToLoadPath.LoadImageIntoTexture(crewTex);
							this.irCrewTexture[this.totalCarCount] = crewTex;
						}
					}
					else 
					{
						this.irCrewTexture[this.totalCarCount] = this.defaultCrewTexture;
					}
					crewToLoadPath.Dispose();
					crewToLoadPath = null;
					// The new crew texture is destroyed unless it was just stored in the slot, so
					// an unused one is not kept in memory.
					if (this.irCrewTexture[this.totalCarCount] != crewTex)
						Destroy(crewTex);
					imageToLoadPath.LoadImageIntoTexture(tex);
					this.irCarTexture[this.totalCarCount] = tex;
					imageToLoadPath.Dispose();
					imageToLoadPath = null;
					this.teamName[this.totalCarCount] = FormatDriver(UnityEngine.PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", i), ".nameString")), i);
					this.carNumbers[this.totalCarCount] = FormatNumber(UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", i), ".myNumber")));
					this.teamBios[this.totalCarCount] = System.String.Empty;
					this.teamColor[this.totalCarCount].r = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", i), ".color.r"));
					this.teamColor[this.totalCarCount].g = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", i), ".color.g"));
					this.teamColor[this.totalCarCount].b = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", i), ".color.b"));
					// Only a successful car load advances the count, so the next loaded car takes
					// the next free slot.
					this.totalCarCount++;
				}
				else
				{
					// When the car image fails, both requests and both textures are released and
					// the slot stays free for the next file.
					crewToLoadPath.Dispose();
					imageToLoadPath.Dispose();
					Destroy(crewTex);
					Destroy(tex);
				}
			}
		}
		// Rebuilds the ring with the final totalCarCount. If no file is flagged, the coroutine
		// reaches this line without yielding, inside the StartCoroutine call itself.
		SetCarIndexes();
	}
	
	/// <summary>
	/// Builds the display name. An empty stored name or the literal "Driver" becomes "Custom " plus
	/// the file number, so 3 gives "Custom 3". Otherwise the first line break becomes a space, so
	/// "A\nB" becomes "A B"; later breaks stay as they are.
	/// </summary>
	public virtual  string FormatDriver( string dName, int dIndex )
	{
		int seperatorPos = 0;
		string nameFirst = null;
		string nameSecond = null;
		string result;
		if (dName == System.String.Empty || dName == "Driver")
		{
			result = RuntimeServices.op_Addition("Custom ", dIndex);
		}
		else 
		{
			if (dName.Contains("\n"))
			{
				seperatorPos = dName.IndexOf("\n");
				nameFirst = dName.Substring(0, seperatorPos);
				nameSecond = dName.Substring(seperatorPos + 1);
				dName = RuntimeServices.op_Addition(RuntimeServices.op_Addition(nameFirst, " "), nameSecond);
			}
			result = dName;
		}
		return result;
	}
	
	/// <summary>
	/// Turns a stored number into its label. Below 100 it is printed as is (7 → "7"). Exactly 100
	/// gives "00". Above 100, the value minus 100 gets a leading zero (107 → "07"), so stored
	/// values from 100 up yield labels that begin with a zero.
	/// </summary>
	public virtual  string FormatNumber( int cNumber )
	{
		return cNumber >= 100 ? cNumber <= 100 ? cNumber != 100 ? null : "00" : RuntimeServices.op_Addition("0", cNumber - 100) : RuntimeServices.op_Addition(System.String.Empty, cNumber);
	}
	
	/// <summary>
	/// Binds the four car materials to the ring built by SetCarIndexes. Materials 0–2 show the
	/// current car and the next two; material 3 shows the entry at totalCarCount − 1, which is the
	/// car before the current one. With 8 cars and carIndex 0, they show cars 0, 1, 2 and 7.
	/// </summary>
	public virtual  void SetCarTextures()
	{
		this.carsMaterials[0].mainTexture = this.irCarTexture[carIndexes[0]];
		this.carsMaterials[1].mainTexture = this.irCarTexture[carIndexes[1]];
		this.carsMaterials[2].mainTexture = this.irCarTexture[carIndexes[2]];
		this.carsMaterials[3].mainTexture = this.irCarTexture[carIndexes[totalCarCount - 1]];
		// The chosen car is saved each time the ring is rebuilt, so Start reopens the menu on it.
		UnityEngine.PlayerPrefs.SetInt("carIndex", this.carIndex);
		this.crewMaterial.mainTexture = this.irCrewTexture[carIndexes[0]];
		// Slots from 6 up hold loaded custom cars. They are marked editable, their bio content is
		// cleared, and the method returns before asking IRbrandInfo for anything.
		if (this.carIndex >= 6)
		{
			this.carIsEditable = true;
			this.teamBioContent.text = System.String.Empty;
			this.teamBioContent.image = null;
			return ;
		}
		this.carIsEditable = false;
		// Brand fields are cleared first so OnGUI hides the old brand panel until the two
		// coroutines on IRbrandInfo deliver data for this index. OnGUI draws that panel only while
		// brandTexture is set.
		this.IRbrandInfo.brandText = System.String.Empty;
		this.IRbrandInfo.brandLink = System.String.Empty;
		this.IRbrandInfo.brandTexture = null;
		this.IRbrandInfo.StartCoroutine_Auto(this.IRbrandInfo.GetBrandText(this.carIndex));
		this.IRbrandInfo.StartCoroutine_Auto(this.IRbrandInfo.GetBrandImage(this.carIndex));
	}
	
	public virtual  void CheckForGameCenter()
	{
	}
	
	public virtual  void WaitForGCauth()
	{
	}
	
	public virtual  void DoFacebookLogin()
	{
	}
	
	public virtual  void ShowLogin()
	{
	}
	
	/// <summary>
	/// Fetches the about-box logo and then its text, and opens the modal window only when both
	/// arrive. Any failure clears both fields, prints the error and leaves showIRinfo unchanged.
	/// Without network reachability it stops before making any request.
	/// </summary>
	public virtual  IEnumerator ShowIRinfo()
	{
		if (!CheckNetwork())
		{
			yield break;
		}
		UnityEngine.WWW logo = new UnityEngine.WWW("http://assets.example/thundergunPCT/PCTassets/About/logo_link.png");
		yield return logo;
		if (logo.error == null)
		{
			this.irLogoTexture = logo.texture;
		}
		else 
		{
			this.irLogoTexture = null;
			this.irDesc = null;
			UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition("error: ", logo.error));
			yield break;
		}
		UnityEngine.WWW desc = new UnityEngine.WWW("http://assets.example/thundergunPCT/PCTassets/About/desc.html");
		yield return desc;
		if (desc.error == null)
		{
			// SortAboutText splits the text into name, description and link before the window is
			// shown.
			SortAboutText(desc.text);
		}
		else 
		{
			this.irDesc = null;
			this.irLogoTexture = null;
			UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition("error: ", desc.error));
			yield break;
		}
		this.showIRinfo = true;
	}
	
	/// <summary>
	/// Expects three lines, each with a label and a space before its value, and containing "Name:
	/// ". For example, "Name: X\nDesc: Y\nLink: Z" yields the name X (from index 6 to the break at
	/// 7), the description Y and the link Z. Text without "Name: " leaves the fields as they were.
	/// A missing break after the first or second value makes IndexOf return −1, and Substring then
	/// throws.
	/// </summary>
	public virtual  void SortAboutText( string textString )
	{
		int posA = default(int);
		int posB = default(int);
		int posC = default(int);
		if (textString.Contains("Name: "))
		{
			// The name starts after the first space in the whole text, so "Name: " must come
			// before any other space.
			posA = textString.IndexOf(" ") + 1;
			posB = textString.IndexOf("\n", posA);
			this.irAboutName = textString.Substring(posA, posB - posA);
			// Each later value starts after the first space past the previous line break. It runs
			// to the next break, or to the end of the text for the link.
			posB = textString.IndexOf(" ", posB) + 1;
			posC = textString.IndexOf("\n", posB);
			this.irDesc = textString.Substring(posB, posC - posB);
			posC = textString.IndexOf(" ", posC) + 1;
			this.irAboutLink = textString.Substring(posC, UnityScript.Lang.Extensions.get_length(textString) - posC);
		}
	}
	
	/// <summary>
	/// Restores the saved car index (0 when absent) before GetCarVolume starts the load, because
	/// that load ends in SetCarIndexes, which wraps and uses the index.
	/// </summary>
	public virtual  void Start()
	{
		this.carIndex = UnityEngine.PlayerPrefs.GetInt("carIndex");
		GetCarVolume();
		this.standingsOBJ.active = false;
		SetScreen();
		this.carSelected = UnityEngine.PlayerPrefs.HasKey("carSelected");
		// pitTotal is raised to at least 1, so a first run with no key starts as single pit; the
		// value is written back at once.
		this.pitTotal = UnityEngine.Mathf.Max(1, UnityEngine.PlayerPrefs.GetInt("pitTotal"));
		UnityEngine.PlayerPrefs.SetInt("pitTotal", this.pitTotal);
		GetOptions();
	}
	
	/// <summary>
	/// Sets a flag for each of files 0–9 that has a userCar_&lt;n&gt;_isWIP key; flags are only
	/// ever set here, never cleared. Then LoadCars is started to load the flagged files.
	/// </summary>
	public virtual  void GetCarVolume()
	{
		for(int i = 0; i < 10; i++ )
		{
			if (UnityEngine.PlayerPrefs.HasKey(RuntimeServices.op_Addition(RuntimeServices.op_Addition("userCar_", i), "_isWIP")))
			{
				isWIP[i] = true;
			}
		}
		StartCoroutine_Auto(LoadCars());
	}
	
	/// <summary>
	/// Deletes five slots of round times in both key families before a new race.
	/// </summary>
	public virtual  void ResetRoundTimes()
	{
		for(int i = 0; i < 5; i++ )
		{
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("roundTimes_S", i));
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("roundTimes", i));
		}
	}
	
	/// <summary>
	/// Setting loading makes OnGUI stop drawing the menu for the frames left before the level
	/// switch; the loading screen is spawned at z 2 first.
	/// </summary>
	public virtual  void DoLoad( string levString )
	{
		this.menuIndex = 0;
		this.loading = true;
		UnityEngine.Object.Instantiate(this.loadingScreen, new UnityEngine.Vector3(0, 0, 2), UnityEngine.Quaternion.identity);
		UnityEngine.Application.LoadLevel(levString);
	}
	
	/// <summary>
	/// Lays out the GUI rectangles on an 8×8 grid of the current resolution. bWidth and bHeight are
	/// an eighth of the width and height, using integer division, so 1024×768 gives 128 and 96.
	/// Many sizes use bHeight on both axes, so they keep their proportions when only the width
	/// changes.
	/// </summary>
	public virtual  void SetScreen()
	{
		this.bWidth = UnityEngine.Screen.width / 8;
		this.bHeight = UnityEngine.Screen.height / 8;
		int adjustment = 0;
		float idealAspect = 1.3333334f;
		float width = default(float);
		float height = default(float);
		width = (float)UnityEngine.Screen.width;
		height = (float)UnityEngine.Screen.height;
		// Only an exact 4:3 ratio moves the left-column buttons left by half a column (−64 px at
		// 1024×768); other ratios leave them in place.
		if (width / height == idealAspect)
		{
			adjustment = (int)(this.bWidth * -0.5);
		}
		// pixelInset is a struct property, so each field change goes through a copy that is
		// written back. The background is as tall as the screen and twice as wide, centred
		// horizontally; at 1024×768 it is 1536 wide at x −256.
		UnityEngine.Rect backgroundInset = this.backgroundImage.pixelInset;
		backgroundInset.height = UnityEngine.Screen.height;
		this.backgroundImage.pixelInset = backgroundInset;
		backgroundInset = this.backgroundImage.pixelInset;
		backgroundInset.width = UnityEngine.Screen.height * 2;
		this.backgroundImage.pixelInset = backgroundInset;
		backgroundInset = this.backgroundImage.pixelInset;
		backgroundInset.x = UnityEngine.Screen.width / 2 - this.backgroundImage.pixelInset.width / 2;
		this.backgroundImage.pixelInset = backgroundInset;
		backgroundInset = this.backgroundImage.pixelInset;
		backgroundInset.y = 0;
		this.backgroundImage.pixelInset = backgroundInset;
		// Both panels start one screen width to the right, fully off screen; ChangeMenu slides
		// them in.
		this.screen1.pixelInset = new UnityEngine.Rect((float)UnityEngine.Screen.width, 0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height);
		this.screen2.pixelInset = new UnityEngine.Rect((float)UnityEngine.Screen.width, 0, (float)UnityEngine.Screen.width, (float)UnityEngine.Screen.height);
		// carRect is tested against touch positions, whose origin is the bottom-left, so it covers
		// the upper-right quarter of the screen.
		this.carRect = new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2), (float)(UnityEngine.Screen.height / 2), (float)(UnityEngine.Screen.width / 2), (float)(UnityEngine.Screen.height / 2));
		// A swipe must cover a sixth of the width to switch cars: 170 px at 1024 wide.
		this.switchDistance = UnityEngine.Screen.width / 6;
		this.fiftyRect = new UnityEngine.Rect((float)(UnityEngine.Screen.width - this.bWidth * 3), UnityEngine.Screen.height - this.bHeight * 1.75f, (float)(this.bHeight * 3), this.bHeight * 1.5f);
		this.startRect = new UnityEngine.Rect((float)(UnityEngine.Screen.width - this.bHeight * 6), UnityEngine.Screen.height - this.bHeight * 3.5f, (float)(this.bHeight * 6), this.bHeight * 1.5f);
		this.goRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 2.25f, (float)(UnityEngine.Screen.height - this.bHeight * 2), (float)(this.bHeight * 2), (float)(this.bHeight * 2));
		this.teamRect[0] = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 3.75f, (float)(this.bWidth * 2), this.bHeight * 0.5f);
		this.teamRect[1] = new UnityEngine.Rect(this.bWidth * 3.625f, this.bHeight * 0.125f, (float)(this.bWidth * 2), this.bHeight * 0.5f);
		this.teamNumberRect[0] = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 4.25f, (float)this.bWidth, this.bHeight * 0.5f);
		this.teamNumberRect[1] = new UnityEngine.Rect(this.bWidth * 3.625f, this.bHeight * 0.625f, (float)this.bWidth, this.bHeight * 0.5f);
		this.carViewRect = new UnityEngine.Rect((float)(this.bWidth * 4), (float)(this.bHeight * -1), this.bHeight * 5.25f, this.bHeight * 5.25f);
		this.arrowRect[0] = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 1.5f, this.bHeight * 0.5f, this.bHeight * 0.5f);
		this.arrowRect[1] = new UnityEngine.Rect(this.bWidth * 7.5f, this.bHeight * 1.5f, this.bHeight * 0.5f, this.bHeight * 0.5f);
		this.headingRect = new UnityEngine.Rect(this.bWidth * 3.5f, this.bHeight * 0.125f, (float)(this.bWidth * 2), this.bHeight * 0.375f);
		this.newCarRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 2.5f, 0, this.bHeight * 3.5f, this.bHeight * 0.75f);
		this.editCarRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 2.25f, this.bHeight * 2.75f, (float)(this.bHeight * 4), (float)this.bHeight);
		this.raceRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 2.25f, this.bHeight * 3.5f, (float)(this.bHeight * 4), (float)this.bHeight);
		this.modeRect = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 4.25f, (float)(this.bHeight * 3), this.bHeight * 0.375f);
		this.modeSelectRect[0] = new UnityEngine.Rect(this.bWidth * 3.825f, this.bHeight * 4.75f, this.bHeight * 0.75f * 3.285f, this.bHeight * 0.75f);
		this.modeSelectRect[1] = new UnityEngine.Rect(this.bWidth * 3.825f, this.bHeight * 5.375f, this.bHeight * 0.75f * 3.285f, this.bHeight * 0.75f);
		this.modeSelectRect[2] = new UnityEngine.Rect(this.bWidth * 3.825f, (float)(this.bHeight * 6), this.bHeight * 0.75f * 3.285f, this.bHeight * 0.75f);
		this.teamImageRect = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 4.875f, this.bHeight * 1.5f, (float)(this.bHeight * 3));
		this.teamNameRect = new UnityEngine.Rect(this.bWidth * 4.875f, this.bHeight * 4.875f, (float)(this.bWidth * 2), (float)(this.bHeight * 3));
		this.teamBioRect = new UnityEngine.Rect(this.bWidth * 4.875f, this.bHeight * 5.25f, (float)(this.bWidth * 3), (float)(this.bHeight * 3));
		// The modal window is 7.6 bHeight tall and 1.294 times as wide, centred horizontally. The
		// modalDone and irLogo/irName/irInfo rects are relative to it, because IRinfoWindow draws
		// inside GUI.Window.
		this.modalWinRect = new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this.bHeight * 3.8f * 1.29399991f, this.bHeight * 0.425f, this.bHeight * 7.6f * 1.29399991f, this.bHeight * 7.6f);
		this.modalDoneRect = new UnityEngine.Rect(this.modalWinRect.width / 2 - this.bHeight * 1.5f, this.bHeight * 6.5f, (float)(this.bHeight * 3), this.bHeight * 0.75f);
		this.irLogoRect = new UnityEngine.Rect((float)(this.bHeight / 2), (float)(this.bHeight / 2), this.bHeight * 2.5f, (float)(this.bHeight * 5));
		this.irNameRect = new UnityEngine.Rect((float)(this.bHeight * 3), (float)(this.bHeight / 2), this.modalWinRect.width - this.bHeight * 4, (float)this.bHeight);
		this.irInfoRect = new UnityEngine.Rect((float)(this.bHeight * 3), this.bHeight * 1.25f, this.modalWinRect.width - this.bHeight * 4, this.modalWinRect.height - this.bHeight * 1.25f);
		this.homeRect = new UnityEngine.Rect(this.bWidth * -0.25f, 0, (float)this.bWidth, (float)(this.bWidth / 4));
		this.logoRect = new UnityEngine.Rect(this.bWidth * -0.25f, 0, (float)(this.bHeight * 5), this.bHeight * 2.5f);
		this.myCarsRect = new UnityEngine.Rect(this.bWidth * 0.625f + adjustment, this.bHeight * 2.5f, (float)(this.bWidth * 2), this.bHeight * 0.75f);
		this.optionsRect = new UnityEngine.Rect(this.bWidth * 0.625f + adjustment, this.bHeight * 3.25f, (float)(this.bWidth * 2), this.bHeight * 0.75f);
		this.recordsRect = new UnityEngine.Rect(this.bWidth * 0.625f + adjustment, (float)(this.bHeight * 4), (float)(this.bWidth * 2), this.bHeight * 0.75f);
		this.irrRect = new UnityEngine.Rect(this.bWidth * 0.625f, (float)(UnityEngine.Screen.height - this.bHeight * 2), (float)(this.bHeight * 4), (float)(this.bHeight * 2));
		// menuCanDisplay starts true so the home menu draws at once; the car camera stays off
		// until menu 1 or 3 opens.
		this.menuCanDisplay = true;
		this.carCamera.enabled = false;
		this.screen1.texture = this.screen1Texture[0];
	}
	
	/// <summary>
	/// Draws the whole menu on each GUI event. While loading, nothing is drawn; while the about
	/// window is open, only that window. Otherwise it draws three top-level buttons and the panel
	/// for menuIndex: 0 home, 1 mode, 3 car choice, 4 options. Menu 5 has no panel here, since
	/// ChangeMenu shows standingsOBJ for it. Panels are skipped while menuCanDisplay is false.
	/// </summary>
	public virtual  void OnGUI()
	{
		UnityEngine.GUI.skin = this.skin;
		if (!this.loading && !this.showIRinfo)
		{
			UnityEngine.GUI.DrawTexture(this.logoRect, this.logoTexture, UnityEngine.ScaleMode.StretchToFill, true, 0);
			UnityEngine.GUIStyle menuButton = null;
			// Each top-level button toggles: pressing the button for the menu already open returns
			// to home (0).
			menuButton = GetButtonStyle(3);
			if (UnityEngine.GUI.Button(this.myCarsRect, "My Cars", menuButton))
			{
				if (this.menuIndex == 3)
				{
					StartCoroutine_Auto(ChangeMenu(0));
				}
				else 
				{
					StartCoroutine_Auto(ChangeMenu(3));
				}
			}
			menuButton = GetButtonStyle(4);
			if (UnityEngine.GUI.Button(this.optionsRect, "Options", menuButton))
			{
				if (this.menuIndex == 4)
				{
					StartCoroutine_Auto(ChangeMenu(0));
				}
				else 
				{
					// The options rectangles are built only in ActivateOptions, so it must run
					// before menu 4 draws.
					ActivateOptions();
					StartCoroutine_Auto(ChangeMenu(4));
				}
			}
			menuButton = GetButtonStyle(5);
			if (UnityEngine.GUI.Button(this.recordsRect, "Standings", menuButton))
			{
				if (this.menuIndex == 5)
				{
					StartCoroutine_Auto(ChangeMenu(0));
				}
				else 
				{
					this.standingsOBJ.active = true;
					StartCoroutine_Auto(ChangeMenu(5));
				}
			}
			if (this.menuIndex == 0)
			{
				if (this.menuCanDisplay)
				{
					if (UnityEngine.GUI.Button(this.startRect, System.String.Empty, this.skin.customStyles[0]))
					{
						// The first press of start ever goes to car choice and stores carSelected
						// in PlayerPrefs; later presses go straight to the mode menu.
						if (this.carSelected)
						{
							StartCoroutine_Auto(ChangeMenu(1));
						}
						else 
						{
							this.carSelected = true;
							UnityEngine.PlayerPrefs.SetInt("carSelected", 1);
							StartCoroutine_Auto(ChangeMenu(3));
						}
					}
					// customStyles[5] is one shared style whose background is swapped just before
					// each image button, because GUI.Button draws with the style as it is at the
					// call.
					this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.fiftyTexture;
					if (UnityEngine.GUI.Button(this.fiftyRect, System.String.Empty, this.skin.customStyles[5]))
					{
						StartCoroutine_Auto(ShowIRinfo());
					}
					this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.irrTexture;
					if (UnityEngine.GUI.Button(this.irrRect, System.String.Empty, this.skin.customStyles[5]))
					{
						StartCoroutine_Auto(ShowIRinfo());
					}
				}
			}
			else if (this.menuIndex == 1)
			{
				if (this.menuCanDisplay)
				{
					this.carCamera.enabled = true;
					if (UnityEngine.GUI.Button(this.goRect, System.String.Empty, this.skin.customStyles[3]))
					{
						// Starting a race resets the pit count and round times and then loads the
						// level; pitTotal was already saved when the mode was chosen.
						UnityEngine.PlayerPrefs.SetInt("pitCount", 0);
						ResetRoundTimes();
						DoLoad("Level_Arcade");
					}
					UnityEngine.GUI.Label(this.teamRect[1], this.carName, this.skin.customStyles[4]);
					UnityEngine.GUI.Label(this.teamNumberRect[1], RuntimeServices.op_Addition("#", this.carNumber), this.skin.customStyles[7]);
					this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.changeCarTexture;
					if (UnityEngine.GUI.Button(this.raceRect, System.String.Empty, this.skin.customStyles[5]))
					{
						StartCoroutine_Auto(ChangeMenu(3));
					}
					UnityEngine.GUI.DrawTexture(this.modeRect, this.headingChooseMode, UnityEngine.ScaleMode.StretchToFill, true, 0);
					// Each mode button shows its index-1 texture when its pit total is the
					// selected one, and index 0 otherwise.
					if (this.pitTotal == 1)
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.singlePitTexture[1];
					}
					else 
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.singlePitTexture[0];
					}
					if (UnityEngine.GUI.Button(this.modeSelectRect[0], System.String.Empty, this.skin.customStyles[5]))
					{
						this.pitTotal = 1;
						UnityEngine.PlayerPrefs.SetInt("pitTotal", this.pitTotal);
					}
					if (this.pitTotal == 3)
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.threePitTexture[1];
					}
					else 
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.threePitTexture[0];
					}
					if (UnityEngine.GUI.Button(this.modeSelectRect[1], System.String.Empty, this.skin.customStyles[5]))
					{
						this.pitTotal = 3;
						UnityEngine.PlayerPrefs.SetInt("pitTotal", this.pitTotal);
					}
					if (this.pitTotal == 5)
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.fivePitTexture[1];
					}
					else 
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.fivePitTexture[0];
					}
					if (UnityEngine.GUI.Button(this.modeSelectRect[2], System.String.Empty, this.skin.customStyles[5]))
					{
						this.pitTotal = 5;
						UnityEngine.PlayerPrefs.SetInt("pitTotal", this.pitTotal);
					}
				}
			}
			else if (this.menuIndex == 3)
			{
				if (this.menuCanDisplay)
				{
					this.carCamera.enabled = true;
					UnityEngine.GUI.DrawTexture(this.headingRect, this.headingChooseTeam, UnityEngine.ScaleMode.StretchToFill, true, 0);
					// While SwitchCar runs, the name, number, arrows and brand panel are hidden,
					// so no second switch can start from this menu.
					if (!this.switched)
					{
						UnityEngine.GUI.Label(this.teamRect[0], this.carName, this.skin.customStyles[4]);
						UnityEngine.GUI.Label(this.teamNumberRect[0], RuntimeServices.op_Addition("#", this.carNumber), this.skin.customStyles[7]);
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.raceTexture;
						if (UnityEngine.GUI.Button(this.raceRect, System.String.Empty, this.skin.customStyles[5]))
						{
							StartCoroutine_Auto(ChangeMenu(1));
						}
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.arrowTexture[0];
						if (UnityEngine.GUI.Button(this.arrowRect[0], System.String.Empty, this.skin.customStyles[5]))
						{
							StartCoroutine_Auto(SwitchCar(-1));
						}
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.arrowTexture[1];
						if (UnityEngine.GUI.Button(this.arrowRect[1], System.String.Empty, this.skin.customStyles[5]))
						{
							StartCoroutine_Auto(SwitchCar(1));
						}
						// The brand panel appears only for preset cars and only after IRbrandInfo
						// has delivered an image. The link opens only when a network is reachable.
						if (!this.carIsEditable && this.IRbrandInfo.brandTexture != null)
						{
							if (UnityEngine.GUI.Button(this.teamImageRect, this.IRbrandInfo.brandTexture, this.skin.customStyles[11]))
							{
								if (CheckNetwork())
								{
									UnityEngine.Application.OpenURL(this.IRbrandInfo.brandLink);
								}
							}
							UnityEngine.GUI.Label(this.teamNameRect, this.IRbrandInfo.brandName, this.skin.customStyles[11]);
							UnityEngine.GUI.Label(this.teamBioRect, this.IRbrandInfo.brandText, this.skin.customStyles[17]);
						}
					}
				}
			}
			else if (this.menuIndex == 4)
			{
				if (this.menuCanDisplay)
				{
					// The options panel has three exclusive states: the main list, the reset
					// prompt (prompt) and the credits (showingCredits).
					if (!this.prompt && !this.showingCredits)
					{
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[0];
						if (this.soundON)
						{
							UnityEngine.GUI.DrawTexture(this.optRect[0], this.checkTexture[1], UnityEngine.ScaleMode.StretchToFill, true, 0);
						}
						else 
						{
							UnityEngine.GUI.DrawTexture(this.optRect[0], this.checkTexture[0], UnityEngine.ScaleMode.StretchToFill, true, 0);
						}
						// The toggles only flip the fields. The end of OnGUI compares them with
						// lSoundON and lVibrateON and saves on a change.
						if (UnityEngine.GUI.Button(this.soundRect, System.String.Empty, this.skin.customStyles[5]))
						{
							this.soundON = !this.soundON;
						}
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[1];
						if (this.vibrateON)
						{
							UnityEngine.GUI.DrawTexture(this.optRect[1], this.checkTexture[1], UnityEngine.ScaleMode.StretchToFill, true, 0);
						}
						else 
						{
							UnityEngine.GUI.DrawTexture(this.optRect[1], this.checkTexture[0], UnityEngine.ScaleMode.StretchToFill, true, 0);
						}
						if (UnityEngine.GUI.Button(this.vibrateRect, System.String.Empty, this.skin.customStyles[5]))
						{
							this.vibrateON = !this.vibrateON;
						}
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[3];
						if (UnityEngine.GUI.Button(this.tutorialRect, System.String.Empty, this.skin.customStyles[5]))
						{
							// Stops the menu audio, saves the current toggles, requests the
							// tutorial through the Tutorial key and loads the level.
							audio.Stop();
							SaveOptions();
							UnityEngine.PlayerPrefs.SetInt("Tutorial", 1);
							DoLoad("Level_Arcade");
						}
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[4];
						if (UnityEngine.GUI.Button(this.resetTimesRect, System.String.Empty, this.skin.customStyles[5]))
						{
							this.prompt = true;
						}
						this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[5];
						if (UnityEngine.GUI.Button(this.creditsRect, System.String.Empty, this.skin.customStyles[5]))
						{
							this.showingCredits = true;
						}
					}
					else 
					{
						if (this.prompt)
						{
							UnityEngine.GUI.Label(this.showCreditsRect, this.promptString, this.skin.customStyles[9]);
							this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[7];
							// The prompt reuses the credits text area and close button; only the
							// confirm button erases records.
							if (UnityEngine.GUI.Button(this.closeCreditsRect, System.String.Empty, this.skin.customStyles[5]))
							{
								this.prompt = false;
							}
							this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[8];
							if (UnityEngine.GUI.Button(this.confirmResetRect, System.String.Empty, this.skin.customStyles[5]))
							{
								this.prompt = false;
								ResetRecords();
							}
						}
						else 
						{
							if (this.showingCredits)
							{
								this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[6];
								UnityEngine.GUI.Label(this.showCreditsRect, this.credString, this.skin.customStyles[11]);
								if (UnityEngine.GUI.Button(this.closeCreditsRect, System.String.Empty, this.skin.customStyles[5]))
								{
									this.showingCredits = false;
								}
							}
						}
					}
				}
			}
			// From any menu other than home, both the home button and the logo area return to the
			// home menu.
			if (this.menuIndex != 0)
			{
				if (UnityEngine.GUI.Button(this.homeRect, System.String.Empty, this.skin.customStyles[6]))
				{
					StartCoroutine_Auto(ChangeMenu(0));
				}
				if (UnityEngine.GUI.Button(this.logoRect, System.String.Empty, this.skin.customStyles[1]))
				{
					StartCoroutine_Auto(ChangeMenu(0));
				}
			}
		}
		else 
		{
			if (this.showIRinfo)
			{
				// Window id 3 identifies the about window; the returned rect is stored back into
				// modalWinRect.
				this.modalWinRect = UnityEngine.GUI.Window(3, this.modalWinRect, new UnityEngine.GUI.WindowFunction(this.IRinfoWindow), System.String.Empty, this.skin.customStyles[16]);
			}
		}
		// lSoundON and lVibrateON hold the values last read or saved, so SaveOptions runs once per
		// toggle change.
		if (this.lSoundON != this.soundON)
		{
			SaveOptions();
		}
		if (this.lVibrateON != this.vibrateON)
		{
			SaveOptions();
		}
	}
	
	/// <summary>
	/// Body of the about window, with rectangles relative to the window. Done clears showIRinfo so
	/// OnGUI returns to the menu, and the logo button opens the link parsed by SortAboutText.
	/// </summary>
	public virtual  void IRinfoWindow( int irWinID )
	{
		UnityEngine.GUI.Label(this.irNameRect, this.irAboutName, this.skin.customStyles[11]);
		UnityEngine.GUI.Label(this.irInfoRect, this.irDesc, this.skin.customStyles[17]);
		this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.optionsTexture[6];
		if (UnityEngine.GUI.Button(this.modalDoneRect, System.String.Empty, this.skin.customStyles[5]))
		{
			this.showIRinfo = false;
		}
		this.skin.customStyles[5].normal.background = (UnityEngine.Texture2D)this.irLogoTexture;
		if (UnityEngine.GUI.Button(this.irLogoRect, System.String.Empty, this.skin.customStyles[5]))
		{
			UnityEngine.Application.OpenURL(this.irAboutLink);
		}
	}
	
	public virtual  UnityEngine.GUIStyle GetButtonStyle( int buttonIndex )
	{
		// The highlighted style 2 is used only for the open menu and only once its panel is
		// displayed, so during a slide every button shows style 1.
		return this.menuIndex == buttonIndex && this.menuCanDisplay ? this.skin.customStyles[2] : this.skin.customStyles[1];
	}
	
	/// <summary>
	/// Switches menus. Leaving home slides screen2 to 13.5% of the width and, 0.1 s later, screen1
	/// to x 0; returning home slides both off to the right. Moving between two non-home menus plays
	/// no slide. menuCanDisplay is cleared only when a slide starts, and SetScreenTexture sets it
	/// again.
	/// </summary>
	public virtual  IEnumerator ChangeMenu( int newMenu )
	{
		this.prompt = false;
		this.showingCredits = false;
		if (this.menuIndex == 0)
		{
			this.screen1.texture = this.screen1Texture[0];
			this.menuCanDisplay = false;
			this.menuIndex = newMenu;
			// The cast truncates, so at 1024 px wide screen2 stops at x 138.
			StartCoroutine_Auto(AnimateScreens(this.screen2, (int)(UnityEngine.Screen.width * 0.135f)));
			yield return new UnityEngine.WaitForSeconds(0.1f);
			StartCoroutine_Auto(AnimateScreens(this.screen1, 0));
		}
		else if (newMenu == 0)
		{
			this.screen1.texture = this.screen1Texture[0];
			this.standingsOBJ.active = false;
			this.menuCanDisplay = false;
			this.menuIndex = newMenu;
			StartCoroutine_Auto(AnimateScreens(this.screen2, UnityEngine.Screen.width));
			yield return new UnityEngine.WaitForSeconds(0.1f);
			StartCoroutine_Auto(AnimateScreens(this.screen1, UnityEngine.Screen.width));
		}
		// Only the mode and car menus need the car camera.
		if (newMenu != 1 && newMenu != 3)
		{
			this.carCamera.enabled = false;
		}
		if (newMenu == 3)
		{
			// Entering car choice rebuilds the ring, which refreshes the materials and the brand
			// data.
			SetCarIndexes();
		}
		if (newMenu == 5)
		{
			this.standingsOBJ.active = true;
		}
		else 
		{
			this.standingsOBJ.active = false;
		}
		// Set again here because the branches above set it only when a slide plays.
		this.menuIndex = newMenu;
		StartCoroutine_Auto(SetScreenTexture());
	}
	
	/// <summary>
	/// Eases a panel's x toward xTarget. Each pass lerps from the current, already moved x, so the
	/// steps shrink near the target. t grows by 8 × deltaTime per pass, so the loop ends once the
	/// sampled frame times add up to 1/8 s. Each pass spans two yields, so the slide takes longer
	/// in wall time.
	/// </summary>
	public virtual  IEnumerator AnimateScreens( UnityEngine.GUITexture screenToAnimate, int xTarget )
	{
		float animationTime = default(float);
		UnityEngine.Rect inset;
		this.animatingScreens = true;
		while (animationTime < 1)
		{
			// Set again on every pass because another slide running at the same time clears this
			// shared flag when it ends.
			this.animatingScreens = true;
			inset = screenToAnimate.pixelInset;
			inset.x = UnityEngine.Mathf.Lerp(screenToAnimate.pixelInset.x, (float)xTarget, animationTime);
			screenToAnimate.pixelInset = inset;
			animationTime += UnityEngine.Time.deltaTime * 8;
			yield return new UnityEngine.WaitForSeconds(UnityEngine.Time.deltaTime / 16);
			yield return null;
		}
		this.animatingScreens = false;
		// Snaps to xTarget, which the lerp does not reach while t stays below 1.
		inset = screenToAnimate.pixelInset;
		inset.x = xTarget;
		screenToAnimate.pixelInset = inset;
	}
	
	/// <summary>
	/// Waits until no slide is in progress, holding screen1 on its first texture meanwhile. Then it
	/// re-enables the panels and picks the new menu's texture: menus 0 and 1 use screen1Texture[0],
	/// 2 and 3 use [1], 4 uses [2] and 5 uses [3].
	/// </summary>
	public virtual  IEnumerator SetScreenTexture()
	{
		while (this.animatingScreens)
		{
			this.screen1.texture = this.screen1Texture[0];
			yield return null;
		}
		this.menuCanDisplay = true;
		if (this.menuIndex == 0 || this.menuIndex == 1)
		{
			this.screen1.texture = this.screen1Texture[0];
		}
		else if (this.menuIndex == 2)
		{
			this.screen1.texture = this.screen1Texture[1];
		}
		else if (this.menuIndex == 3)
		{
			this.screen1.texture = this.screen1Texture[1];
		}
		else if (this.menuIndex == 4)
		{
			this.screen1.texture = this.screen1Texture[2];
		}
		else if (this.menuIndex == 5)
		{
			this.screen1.texture = this.screen1Texture[3];
		}
	}
	
	public virtual  void Update()
	{
		// Swipe input is read only on the car-choice menu.
		if (this.menuIndex == 3)
		{
			CarScrolling();
		}
	}
	
	/// <summary>
	/// Ends a swipe. Unity also calls a method with this name in the editor when the component is
	/// reset.
	/// </summary>
	public virtual  void Reset()
	{
		this.sliding = false;
		this.touchDelta = 0;
	}
	
	/// <summary>
	/// Turns horizontal drags inside carRect into car switches. A touch that begins inside carRect
	/// sets touchStart; a touch moving or resting inside it updates touchDelta. With several
	/// touches, the last one in the loop wins. Lifting every finger ends the swipe.
	/// </summary>
	public virtual  void CarScrolling()
	{
		this.count = UnityEngine.Input.touchCount;
		if (this.count == 0 && this.sliding)
		{
			Reset();
		}
		if (!this.switched)
		{
			for(this.i = 0; this.i < this.count; this.i++ )
			{
				this.touch = UnityEngine.Input.GetTouch(this.i);
				if (this.touch.phase == UnityEngine.TouchPhase.Began && this.carRect.Contains(this.touch.position))
				{
					this.touchStart = this.touch.position.x;
					this.touchDelta = 0;
				}
				if (this.touch.phase == UnityEngine.TouchPhase.Moved || this.touch.phase == UnityEngine.TouchPhase.Stationary)
				{
					if (this.carRect.Contains(this.touch.position))
					{
						this.touchDelta = this.touch.position.x - this.touchStart;
						this.sliding = true;
					}
				}
			}
			// Once the drag passes switchDistance, touchStart moves to the current finger
			// position, so a further switch needs another full distance. With 170 px, a drag from
			// x 300 to 480 gives +180, switches in direction +1 and sets touchStart to 480.
			if (this.sliding && UnityEngine.Mathf.Abs(this.touchDelta) > this.switchDistance)
			{
				this.touchStart += this.touchDelta;
				if (this.touchDelta > 0)
				{
					StartCoroutine_Auto(SwitchCar(1));
				}
				else 
				{
					StartCoroutine_Auto(SwitchCar(-1));
				}
			}
		}
	}
	
	/// <summary>
	/// Slides carsParent from x 0.3 to 0.3 + 6 × direction, then snaps it back to 0.3 and moves
	/// carIndex by one. SetCarIndexes then rebinds the materials, so the next car appears where the
	/// old one was. switched is set before the first yield, so the caller's frame already sees it
	/// and blocks further switches.
	/// </summary>
	public virtual  IEnumerator SwitchCar( int slideDirection )
	{
		float slideTime = default(float);
		this.switched = true;
		while (this.switched)
		{
			if (slideTime < 1)
			{
				UnityEngine.Vector3 position = this.carsParent.position;
				// The lerp start is fixed here, unlike in AnimateScreens, so the motion is linear
				// in t.
				position.x = UnityEngine.Mathf.Lerp(0.3f, 0.3f + 6 * slideDirection, slideTime);
				this.carsParent.position = position;
				slideTime += UnityEngine.Time.deltaTime * 8;
				yield return new UnityEngine.WaitForSeconds(UnityEngine.Time.deltaTime / 16);
				yield return null;
			}
			else 
			{
				UnityEngine.Vector3 position = this.carsParent.position;
				position.x = 0.3f;
				this.carsParent.position = position;
				this.carIndex += slideDirection;
				SetCarIndexes();
				this.switched = false;
			}
		}
	}
	
	/// <summary>
	/// Builds the ring order starting at carIndex: entry i is carIndex + i, wrapped once into
	/// 0..totalCarCount−1. For example, 8 cars and carIndex 6 give 6, 7, 0, 1, 2, 3, 4, 5. One add
	/// or subtract is enough while carIndex stays between −totalCarCount and 2×totalCarCount−1; a
	/// saved 7 with 6 cars becomes 1. carIndexes and the team arrays need at least totalCarCount
	/// entries.
	/// </summary>
	public virtual  void SetCarIndexes()
	{
		int i = 0;
		this.carIndexes[0] = this.carIndex;
		for(i = 0; i < this.totalCarCount; i++ )
		{
			int cIndex = default(int);
			cIndex = this.carIndex + i;
			if (cIndex < 0)
			{
				cIndex += this.totalCarCount;
			}
			else if (cIndex >= this.totalCarCount)
			{
				cIndex -= this.totalCarCount;
			}
			this.carIndexes[i] = cIndex;
		}
		// carIndex is normalised to the wrapped value before it indexes the team arrays.
		this.carIndex = this.carIndexes[0];
		// The name label style takes the current car's team colour.
		this.skin.customStyles[4].normal.textColor = this.teamColor[this.carIndexes[0]];
		this.carName = this.teamName[this.carIndex];
		this.carNumber = this.carNumbers[this.carIndex];
		SetCarTextures();
	}
	
	/// <summary>
	/// Builds the options layout from the bWidth and bHeight set by SetScreen. It also fills the
	/// prompt and credits text and reloads the toggles from PlayerPrefs.
	/// </summary>
	public virtual  void ActivateOptions()
	{
		this.promptString = "Are you sure you want to erase all of your saved times?";
		this.soundRect = new UnityEngine.Rect(this.bWidth * 4.25f, (float)(this.bHeight / 2), (float)(this.bHeight * 6), this.bHeight * 0.75f);
		this.optRect[0] = new UnityEngine.Rect(this.bWidth * 3.75f, (float)(this.bHeight / 2), this.bHeight * 0.5f, this.bHeight * 0.5f);
		this.vibrateRect = new UnityEngine.Rect(this.bWidth * 4.25f, this.bHeight * 1.5f, (float)(this.bHeight * 6), this.bHeight * 0.75f);
		this.optRect[1] = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 1.5f, this.bHeight * 0.5f, this.bHeight * 0.5f);
		this.optRect[2] = new UnityEngine.Rect(this.bWidth * 3.75f, this.bHeight * 2.5f, this.bHeight * 0.5f, this.bHeight * 0.5f);
		// The three lower option buttons are right-aligned, 5.16 bHeight wide and one bHeight
		// apart vertically.
		this.tutorialRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 6.88f * 0.75f, (float)(UnityEngine.Screen.height - this.bHeight * 3), this.bHeight * 6.88f * 0.75f, this.bHeight * 0.75f);
		this.resetTimesRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 6.88f * 0.75f, (float)(UnityEngine.Screen.height - this.bHeight * 2), this.bHeight * 6.88f * 0.75f, this.bHeight * 0.75f);
		this.creditsRect = new UnityEngine.Rect(UnityEngine.Screen.width - this.bHeight * 6.88f * 0.75f, (float)(UnityEngine.Screen.height - this.bHeight), this.bHeight * 6.88f * 0.75f, this.bHeight * 0.75f);
		this.showCreditsRect = new UnityEngine.Rect(this.bWidth * 3.75f, 0, this.bWidth * 3.5f, (float)(this.bHeight * 6));
		this.closeCreditsRect = new UnityEngine.Rect(this.bWidth * 4.5f, (float)(this.bHeight * 7), (float)(this.bHeight * 3), this.bHeight * 0.75f);
		this.confirmResetRect = new UnityEngine.Rect(this.bWidth * 4.5f, (float)(this.bHeight * 6), (float)(this.bHeight * 3), this.bHeight * 0.75f);
		this.credString = "INTERACTIVE and CREATIVE DIRECTION\nDana Fields, Northwind Tools\n\nDESIGN and DEVELOPMENT\nSam Carter, Bluepeak Studio\n\nMUSIC\nRiley Carter\n\nNORTHWIND TOOLS DIGITAL MARKETING TEAM\nPat Morgan\nLee Harper\nJordan Ellis Quinn\nTaylor Brooks\nKai Bennett\nMorgan Shaw\n\nBLUEPEAK STUDIO\nAlex Turner\nJamie Cole\nSam Carter";
		GetOptions();
	}
	
	/// <summary>
	/// Reads the saved options into the fields and their l* copies; the two must match, or OnGUI
	/// saves on its next pass. Until the Played key is 1, the Tutorial key is forced to 1.
	/// </summary>
	public virtual  void GetOptions()
	{
		int playedCheck = default(int);
		playedCheck = UnityEngine.PlayerPrefs.GetInt("Played");
		this.tutPref = UnityEngine.PlayerPrefs.GetInt("Tutorial");
		if (playedCheck == 1)
		{
			this.tutPref = UnityEngine.PlayerPrefs.GetInt("Tutorial");
		}
		else 
		{
			this.tutPref = 1;
			UnityEngine.PlayerPrefs.SetInt("Tutorial", 1);
			if (UnityEngine.SystemInfo.deviceModel == "iPhone")
			{
				UnityEngine.PlayerPrefs.SetInt("Vibration", 1);
			}
		}
		// Without a stored Vibration value, the default comes from the device-model test and is
		// written back, so later runs read it from PlayerPrefs.
		if (!UnityEngine.PlayerPrefs.HasKey("Vibration"))
		{
			if (UnityEngine.SystemInfo.deviceModel == "iPhone")
			{
				UnityEngine.PlayerPrefs.SetInt("Vibration", 1);
				this.vibrateON = true;
				this.lVibrateON = true;
			}
			else 
			{
				UnityEngine.PlayerPrefs.SetInt("Vibration", 0);
				this.vibrateON = false;
				this.lVibrateON = false;
			}
		}
		else if (UnityEngine.PlayerPrefs.GetInt("Vibration") == 1)
		{
			this.vibrateON = true;
			this.lVibrateON = true;
		}
		else 
		{
			this.vibrateON = false;
			this.lVibrateON = false;
		}
		// Sound is off only for a stored 2; a missing key reads 0 and counts as on. audio is this
		// object's AudioSource, which is muted by its volume rather than stopped.
		if (UnityEngine.PlayerPrefs.GetInt("soundON") == 2)
		{
			this.soundON = false;
			this.lSoundON = false;
			audio.volume = 0;
		}
		else 
		{
			this.soundON = true;
			this.lSoundON = true;
			audio.volume = 1;
		}
	}
	
	/// <summary>
	/// Writes both toggles, syncs the l* copies so OnGUI stops saving, and applies the sound state
	/// to the AudioSource volume. Sound off is stored as 2, not 0, because a missing key also reads
	/// 0 and GetOptions treats that as on.
	/// </summary>
	public virtual  void SaveOptions()
	{
		if (this.vibrateON)
		{
			UnityEngine.PlayerPrefs.SetInt("Vibration", 1);
			this.lVibrateON = true;
		}
		else 
		{
			UnityEngine.PlayerPrefs.SetInt("Vibration", 0);
			this.lVibrateON = false;
		}
		if (this.soundON)
		{
			UnityEngine.PlayerPrefs.SetInt("soundON", 1);
			this.lSoundON = true;
			audio.volume = 1;
		}
		else 
		{
			UnityEngine.PlayerPrefs.SetInt("soundON", 2);
			this.lSoundON = false;
			audio.volume = 0;
		}
	}
	
	public virtual  bool CheckNetwork()
	{
		// Reports only whether some network is reachable; a request can still fail, and the WWW
		// error checks cover that case.
		return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
	}
	
	/// <summary>
	/// Clears 25 entries in each of three record tables (unprefixed, threePit_ and fivePit_).
	/// Finish times are set to 0, while the time and nameString keys are deleted.
	/// </summary>
	public virtual  void ResetRecords()
	{
		for(int i = 0; i < 25; i++ )
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition("ftime", i), 0);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition("threePit_ftime", i), 0);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition("fivePit_ftime", i), 0);
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("time", i));
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("threePit_time", i));
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("fivePit_time", i));
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("nameString", i));
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("threePit_nameString", i));
			UnityEngine.PlayerPrefs.DeleteKey(RuntimeServices.op_Addition("fivePit_nameString", i));
		}
	}
	
	public IRbrandInfo IRbrandInfo;
	public UnityEngine.Texture changeCarTexture;
	public UnityEngine.Texture raceTexture;
	public UnityEngine.Texture editCarTexture;
	public UnityEngine.Camera carCamera;
	public UnityEngine.Texture carViewTexture;
	public UnityEngine.GameObject cParent;
	public UnityEngine.Texture[] arrowTexture;
	/// <summary>
	/// An eighth of the screen height in pixels, set by SetScreen; bWidth is the same for the
	/// width, and most rects scale from these two.
	/// </summary>
	public int bHeight;
	private float animLength;
	public UnityEngine.Rect[] arrowRect;
	public UnityEngine.Rect[] optRect;
	public UnityEngine.GUIContent teamBioContent;
	private UnityEngine.Rect carRect;
	private UnityEngine.Rect changeCarRect;
	private UnityEngine.Rect carViewRect;
	/// <summary>
	/// Slot of the current car, kept wrapped by SetCarIndexes and saved to PlayerPrefs by
	/// SetCarTextures.
	/// </summary>
	public int carIndex;
	public string carName;
	public string carNumber;
	private UnityEngine.Rect homeRect;
	private UnityEngine.Rect proshopRect;
	private UnityEngine.Rect headingRect;
	public UnityEngine.Texture headingChooseMode;
	public UnityEngine.Texture headingChooseTeam;
	public UnityEngine.Material crewMaterial;
	private bool gcAvailable;
	private int screen1xTarget;
	private int screen2xTarget;
	/// <summary>
	/// One flag per custom file 0–9, set by GetCarVolume.
	/// </summary>
	public bool[] isWIP;
	public UnityEngine.Rect irInfoRect;
	public UnityEngine.Rect irLogoRect;
	public UnityEngine.Rect irNameRect;
	private UnityEngine.Texture irLogoTexture;
	private UnityEngine.Rect optionsRect;
	public UnityEngine.GameObject standingsOBJ;
	/// <summary>
	/// Indexed by slot rather than by file number: slots 0–5 come before the loaded custom cars.
	/// irCrewTexture follows the same slots.
	/// </summary>
	public UnityEngine.Texture[] irCarTexture;
	public UnityEngine.Texture[] irCrewTexture;
	private int customCarCount;
	public UnityEngine.Texture defaultCrewTexture;
	public int bWidth;
	private string irDesc;
	private string irAboutLink;
	private string irAboutName;
	private UnityEngine.Rect editCarRect;
	private bool loading;
	public UnityEngine.GameObject loadingScreen;
	private UnityEngine.Rect logoRect;
	public UnityEngine.Texture logoTexture;
	private UnityEngine.Rect modeRect;
	public UnityEngine.Rect[] modeSelectRect;
	public UnityEngine.Rect modalWinRect;
	public UnityEngine.Rect modalDoneRect;
	public UnityEngine.Texture newCarTexture;
	private UnityEngine.Rect newCarRect;
	/// <summary>
	/// Shared by every running AnimateScreens; SetScreenTexture waits for it to clear.
	/// </summary>
	public bool animatingScreens;
	/// <summary>
	/// Working fields of CarScrolling's touch loop, along with touch and count.
	/// </summary>
	private int i;
	private UnityEngine.Touch touch;
	private int count;
	private bool selected;
	private bool sliding;
	/// <summary>
	/// True while SwitchCar is sliding; it blocks new switches and hides the car-menu controls.
	/// </summary>
	private bool switched;
	private float scrollStart;
	private float slideStart;
	private float scrollTarget;
	/// <summary>
	/// Drag distance in pixels from touchStart, positive to the right.
	/// </summary>
	private float touchDelta;
	private float touchStart;
	private int switchDistance;
	private bool carIsEditable;
	private bool carSelected;
	/// <summary>
	/// 0 home, 1 mode, 3 car choice, 4 options, 5 standings.
	/// </summary>
	public int menuIndex;
	/// <summary>
	/// False while panels slide; OnGUI draws no panel and no highlighted button until
	/// SetScreenTexture sets it again.
	/// </summary>
	public bool menuCanDisplay;
	public UnityEngine.Material carMaterial;
	/// <summary>
	/// Shows, in order, the current car, the next car, the one after that, and the previous car.
	/// </summary>
	public UnityEngine.Material[] carsMaterials;
	/// <summary>
	/// Reset to 6 at the start of LoadCars and raised for each loaded custom car; it is also the
	/// ring size.
	/// </summary>
	public int totalCarCount;
	public UnityEngine.GameObject[] menuCars;
	public UnityEngine.Transform carsParent;
	public string[] teamName;
	public string[] carNumbers;
	public string[] teamBios;
	public UnityEngine.Color[] teamColor;
	/// <summary>
	/// Ring order from SetCarIndexes; entry 0 is the current car and entry totalCarCount − 1 the
	/// previous one.
	/// </summary>
	public int[] carIndexes;
	public UnityEngine.Rect[] teamRect;
	private UnityEngine.Rect teamNameRect;
	private UnityEngine.Rect teamBioRect;
	private UnityEngine.Rect teamImageRect;
	public UnityEngine.Rect[] teamNumberRect;
	public UnityEngine.Texture fiftyTexture;
	private UnityEngine.Rect fiftyRect;
	public UnityEngine.GUITexture backgroundImage;
	public UnityEngine.GUITexture screen1;
	public UnityEngine.GUITexture screen2;
	public UnityEngine.GUIText totalRaceTimeText;
	public UnityEngine.GUIText gcMessageText;
	public UnityEngine.GUISkin skin;
	public UnityEngine.Texture[] screen1Texture;
	public int tutPref;
	public bool tutON;
	private bool vibrateON;
	private bool soundON;
	/// <summary>
	/// Last values read or saved, along with lSoundON; the end of OnGUI compares them with the live
	/// toggles.
	/// </summary>
	private bool lVibrateON;
	private bool lSoundON;
	private UnityEngine.Rect startRect;
	/// <summary>
	/// 1, 3 or 5 from the mode buttons, at least 1 after Start, and kept in PlayerPrefs.
	/// </summary>
	private int pitTotal;
	private bool isSinglePit;
	private bool isThreePit;
	private bool isFivePit;
	private UnityEngine.Rect singlePitRect;
	private UnityEngine.Rect threePitRect;
	private UnityEngine.Rect fivePitRect;
	public UnityEngine.Texture irrTexture;
	private UnityEngine.Rect irrRect;
	private UnityEngine.Rect raceRect;
	private UnityEngine.Rect recordsRect;
	public UnityEngine.Texture[] singlePitTexture;
	public UnityEngine.Texture[] threePitTexture;
	public UnityEngine.Texture[] fivePitTexture;
	/// <summary>
	/// Reset-confirmation state of the options panel; ChangeMenu clears it.
	/// </summary>
	private bool prompt;
	private UnityEngine.Rect soundRect;
	private UnityEngine.Rect tutorialRect;
	private UnityEngine.Rect resetTimesRect;
	private UnityEngine.Rect creditsRect;
	private UnityEngine.Rect closeCreditsRect;
	public string credString;
	public string promptString;
	private bool showingCredits;
	private UnityEngine.Rect showCreditsRect;
	private UnityEngine.Rect confirmResetRect;
	public UnityEngine.Texture[] optionsTexture;
	public UnityEngine.Texture[] checkTexture;
	private UnityEngine.Rect vibrateRect;
	private UnityEngine.Rect goRect;
	private UnityEngine.Rect myCarsRect;
	/// <summary>
	/// Set once the about data loads; while it is true, OnGUI draws only the about window.
	/// </summary>
	public bool showIRinfo;
	
}
