/*
 * Builds the main menu scene: a menu object with looping music and screen-setup fonts, the menu
 * controller with its screens, cars, textures and rects, the standings panel, a rating prompt and
 * the download components. The six built-in teams come from three parallel static tables read with
 * the same index, so entry i of the names, numbers and colors is one team. The controller's
 * per-car arrays have sixteen slots, and only the first six get team data here. One GUISkin
 * instance is shared by screen setup, controller, standings and store.
 */
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// These three tables are read together with indexes 0 to 5, so each must keep six entries.
        /// </summary>
        static readonly string[] teamNames = { "Falcon Racing", "Redline Motors", "Blue Comet", "Iron Horse", "Night Owl", "Thunder Bay" };
        static readonly string[] teamNumbers = { "7", "12", "24", "33", "48", "88" };
        static readonly Color[] teamColors =
        {
            new Color(1, 0.8f, 0, 1), new Color(0.9f, 0.1f, 0.1f, 1), new Color(0.2f, 0.4f, 1, 1),
            new Color(0.5f, 0.5f, 0.5f, 1), new Color(0.3f, 0.1f, 0.6f, 1), new Color(0.1f, 0.7f, 0.3f, 1)
        };

        /// <summary>The main menu: IRmenuControl with its screens, cars and standings, the brand info,
        /// the rating prompt and the downloads.</summary>
        static void MainMenu()
        {
            const int cars = 16; // the six built-in teams and room for ten custom cars
            GUISkin skin = Skin("menuSkin", 19);

            GameObject menu = Obj("MenuControl");
            AudioSource music = menu.AddComponent<AudioSource>();
            music.clip = Clip("menuMusic");
            music.loop = true;
            // The music starts when the scene is built, before any frame runs.
            music.Play();
            IRscreenSetup screenSetup = menu.AddComponent<IRscreenSetup>();
            screenSetup.skin = skin;
            // Each font family comes in three sizes, suffixed 320, 640 and 960.
            screenSetup.impactFont = new[] { Font("impact320"), Font("impact640"), Font("impact960") };
            screenSetup.founFont = new[] { Font("foun320"), Font("foun640"), Font("foun960") };
            screenSetup.teamFont = new[] { Font("team320"), Font("team640"), Font("team960") };
            screenSetup.littleFont = new[] { Font("little320"), Font("little640"), Font("little960") };

            IRbrandInfo brandInfo = Obj<IRbrandInfo>("BrandInfo");
            // Six empty URL slots.
            brandInfo.infoURL = new string[6];

            IRmenuControl control = menu.AddComponent<IRmenuControl>();
            control.skin = skin;
            control.IRbrandInfo = brandInfo;
            control.backgroundImage = Picture("Background", 0, 0, new Rect(0, 0, 960, 640));
            // Both screens start at x 960, one full background width to the right of the
            // background's rect (0, 0, 960, 640).
            control.screen1 = Picture("Screen1", 0, 0, new Rect(960, 0, 960, 640));
            control.screen2 = Picture("Screen2", 0, 0, new Rect(960, 0, 960, 640));
            control.screen1Texture = Arts("screen", 4);
            control.carCamera = Cam("CarCamera", 0, 0, 3);
            control.carCamera.enabled = false;
            control.carsParent = Obj("Cars", 0.3f, 0, 0).transform;
            control.carsMaterials = Mats("carMaterial", 4);
            // Slot 0 is replaced with the shared car asset, so the first menu car and carMaterial
            // use the pit-stop car's material.
            control.carsMaterials[0] = carAsset;
            control.menuCars = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // The cars sit 6 units apart: i = 0, 1, 2 give x 0, 6 and 12, while i = 3 gives 18
                // - 24 = -6, left of the first car.
                control.menuCars[i] = Obj("MenuCar" + i, 6 * i - (i == 3 ? 24 : 0), 0, 0, control.carsParent);
                control.menuCars[i].renderer.material = control.carsMaterials[i];
            }
            control.carMaterial = control.carsMaterials[0];
            control.crewMaterial = crewAsset;
            control.defaultCrewTexture = Art("defaultCrew");
            // Every per-car array below uses the cars length of 16.
            control.irCarTexture = new Texture[cars];
            control.irCrewTexture = new Texture[cars];
            control.teamName = new string[cars];
            control.carNumbers = new string[cars];
            control.teamBios = new string[cars];
            control.teamColor = new Color[cars];
            control.carIndexes = new int[cars];
            // Only the six built-in teams get textures, names, numbers, bios and colors; slots 6
            // to 15 start empty.
            for (int i = 0; i < 6; i++)
            {
                control.irCarTexture[i] = Art("teamCar" + i);
                control.irCrewTexture[i] = Art("teamCrew" + i);
                control.teamName[i] = teamNames[i];
                control.carNumbers[i] = teamNumbers[i];
                control.teamBios[i] = teamNames[i] + " races at every track of the season.";
                control.teamColor[i] = teamColors[i];
            }
            for (int i = 6; i < cars; i++) control.teamColor[i] = Color.black; // as the inspector grows an array: opaque (LoadCars sets r, g, b)
            control.isWIP = new bool[10];
            control.teamBioContent = new GUIContent();
            control.loadingScreen = LoadScreenPrefab();
            control.logoTexture = Art("logo");
            control.fiftyTexture = Art("fifty");
            control.irrTexture = Art("irr");
            control.raceTexture = Art("race");
            control.changeCarTexture = Art("changeCar");
            control.editCarTexture = Art("editCar");
            control.newCarTexture = Art("newCar");
            control.carViewTexture = Art("carView");
            control.headingChooseMode = Art("headingChooseMode");
            control.headingChooseTeam = Art("headingChooseTeam");
            control.arrowTexture = new Texture[] { Art("arrowLeft"), Art("arrowRight") };
            control.singlePitTexture = new Texture[] { Art("singlePit"), Art("singlePitOn") };
            control.threePitTexture = new Texture[] { Art("threePit"), Art("threePitOn") };
            control.fivePitTexture = new Texture[] { Art("fivePit"), Art("fivePitOn") };
            // Nine option textures, from sound through the reset confirmation.
            control.optionsTexture = new Texture[] { Art("sound"), Art("vibrate"), Art("option2"), Art("tutorial"), Art("resetTimes"), Art("credits"), Art("done"), Art("cancel"), Art("confirmReset") };
            control.checkTexture = new Texture[] { Art("checkOff"), Art("checkOn") };
            control.arrowRect = new Rect[2];
            control.optRect = new Rect[3];
            control.teamRect = new Rect[2];
            control.teamNumberRect = new Rect[2];
            control.modeSelectRect = new Rect[3];

            GameObject standings = Obj("Standings");
            control.standingsOBJ = standings;
            IRmenuStandings standing = standings.AddComponent<IRmenuStandings>();
            standing.skin = skin;
            standing.IRmenuControl = control;
            standing.standingsModeTexture = new Texture[] { Art("standings1"), Art("standings3"), Art("standings5") };
            standing.timeRect = new Rect[25];
            standing.nameRect = new Rect[25];
            standing.timeContent = new GUIContent();
            standing.gcTexture = Art("gameCenter");
            // This changes the shared skin, so every component holding it sees the new button
            // background.
            skin.button.normal.background = Art("standingsTab");
            control.totalRaceTimeText = Text("TotalRaceTime", 0.55f, 0.1f);
            // Both texts are parented to the standings object.
            control.totalRaceTimeText.transform.parent = standings.transform;
            control.gcMessageText = Text("GameCenterMessage", 0.55f, 0.05f);
            control.gcMessageText.transform.parent = standings.transform;

            RatingPrompt rating = Obj<RatingPrompt>("RatingPrompt");
            rating.mySkin = new[] { Skin("ratingSkin480", 11), Skin("ratingSkin960", 11), Skin("ratingSkin1024", 11) };
            rating.launchTarget = 5;
            rating.appLink = "itms-apps://itunes.apple.com/app/pit-crew-titans";
            rating.appName = "Pit Crew Titans";
            rating.currentVersion = "1.0";
            rating.bRect = new Rect[4];
            rating.pString = new[] { "Enjoying Pit Crew Titans?", "Like the pit stops?", "Got a minute for the crew?" };

            GameObject downloads = Obj("Downloads");
            IAPdownload packs = downloads.AddComponent<IAPdownload>();
            // CarDownloads is added with no fields set; the store gets the IAPdownload on the same
            // object.
            downloads.AddComponent<CarDownloads>();
            IRmenuStore store = downloads.AddComponent<IRmenuStore>();
            store.skin = skin;
            store.IAPdownload = packs;
        }
    }
}
