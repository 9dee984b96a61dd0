/*
 * Builds the pit-stop scene and the round-end scene by creating objects through shared helpers and
 * assigning their components' fields to one another directly. Level_Arcade first makes the central
 * components (gameplay controller, factors, timer, buttons, gas, jack, tutorial, testing
 * interface, end window). It then builds the car, HUD, rags, debris, wheel nuts, crew, passing
 * cars and indicators and points each at the shared GameplayController, Factors and CarAnimation.
 * Script arrays are allocated here with fixed lengths rather than left null. Rend, Props, Crew and
 * Rag bundle repeated creation steps, and Crew fills fields by reflection so it serves every crew
 * type.
 */
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The pit stop. The UI camera and the main camera look at the same 7.5 x 5 units, 128 pixels a unit:
        /// the car and the crew in the middle, the wheel and its nuts at (480, 282), the windshield at (480, 397),
        /// the grill at (480, 166), the jack handle at (480, 128); the HUD places itself (gas can 73 424, windshield
        /// rag 480 580, grill rag 80 104, pause 930 610, clock 140 590, Start button at GUI 800 480, push pads 300 252 and 660 252).</summary>
        static void Level_Arcade()
        {
            // The UI camera is the one handed to the HUD scripts (car, timer, pause, gas, jack,
            // rags, testing interface and the shot background); main gets the camera animation,
            // the testing interface and the shot's car view.
            Camera ui = Cam("UICamera", 0, 0, 2.5f, "uiCam");
            Camera main = Cam("MainCamera", 0, 0, 2.5f, "MainCamera");
            // Factors is added to the GameController object itself, so both components share one
            // object.
            var gc = Obj<GameplayController>("GameController", tag: "Gcont");
            var f = gc.gameObject.AddComponent<Factors>();
            // The timer is attached to the Clock text object, so it sits on the same object as
            // that text.
            var timer = Text("Clock", 0.02f, 0.95f).gameObject.AddComponent<PitTimer>();
            var pit = Obj<PitButton>("PitButton");
            var pause = Obj<RestartButton>("PauseButton", tag: "pButton");
            var gas = Obj<Gas>("GasCan");
            var jack = Obj<Jack>("Jack");
            var tut = Obj<Tutorial>("Tutorial");
            var ti = main.gameObject.AddComponent<Testing_Interface>();
            GameObject end = Obj("EndWindow");
            var modal = end.AddComponent<ModalWindowControl>();

            // The car: body, wheels old and new, chassis sound, tyre smoke, stall sign and push pads.
            var car = Obj<CarAnimation>("Car", 0, 0.2f, 0, Obj("CarParent").transform, "Car");
            car.gameObject.AddComponent<Renderer>().sharedMaterial = carAsset;
            // The arrival clip lasts 3 seconds; the exit and the three jack clips last 1 second
            // each.
            car.animation["Car Animation"].length = 3;
            foreach (string clip in new[] { "Car_OUT Animation", "Car_Jack_R", "Car_Jack_L", "Car_Jack_Down" }) car.animation[clip].length = 1;
            // Each call makes four numbered children of the car with renderers (Wheel0 to Wheel3,
            // NewWheel0 to NewWheel3); index 0 is front right, 1 front left, 2 rear right and 3
            // rear left, as the crew wiring below uses them.
            GameObject[] wheels = Props("Wheel", car.transform, 4), fresh = Props("NewWheel", car.transform, 4);
            // The new wheels start with their renderers off, so show lists only the old wheels at
            // first.
            foreach (GameObject w in fresh) w.renderer.enabled = false;
            car.wheels = wheels;
            car.Chassis = Obj("Chassis", 0, 0, 0, car.transform);
            // The smoke objects get no renderers, so show never lists them.
            car.tireSmoke = Props("TyreSmoke", car.transform, 2, false);
            car.stallGUI = Picture("StallSign", 0, 0, new Rect()).gameObject;
            // The push pads have no parent, so they don't follow the car.
            car.stallPad = Props("PushPad", null, 2);
            car.sRect = new Rect[2];
            car.arr = new bool[10];
            car.carclip = new[] { Clip("CarIn"), Clip("CarIdle"), Clip("CarOut") };
            // These are the two rear wheels, indexes 2 and 3.
            car.setWheels = new[] { wheels[2].transform, wheels[3].transform };
            // Both fields share one empty array.
            car.carParts = car.truckParts = new MeshRenderer[0];
            car.driver = Obj("Driver", 0, 0, 0, car.transform).transform;
            car.crewMaterial = crewAsset;
            car.meanTexture = car.meanCrewTexture = Art("Mean");
            car.cam = ui;
            car.carParent = car.transform.parent.gameObject;
            car.GameplayController = gc;
            car.Testing_Interface = ti;
            car.Factors = f;

            gc.wheels = wheels;
            // An empty array, not null; the passing cars built below are not put into it.
            gc.eCar = new GameObject[0];
            gc.PitTimer = timer;
            gc.Testing_Interface = ti;
            gc.CarAnimation = car;
            gc.Factors = f;
            gc.Tutorial = tut;

            timer.myFont = Fonts("ClockFont");
            timer.fontMat = Mats("ClockFont", 3);
            timer.clockBG = Rend("ClockBG", -3.2f, 2.2f);
            timer.cam = ui;
            timer.GameplayController = gc;

            // Only the Start style gets a background texture; the clock style is bare.
            pit.myStyle = new GUIStyle { name = "Start", normal = new GUIStyleState { background = Art("StartButton") } };
            pit.clockStyle = new GUIStyle { name = "Clock" };
            pit.myFont = Fonts("ClockFont");
            pit.clockContent = new GUIContent();
            pit.GameplayController = gc;
            pit.Tutorial = tut;
            pit.Testing_Interface = ti;
            pit.PitTimer = timer;

            // The renderer makes show list the pause button.
            pause.gameObject.AddComponent<Renderer>();
            pause.pButtonOBJ = pause.gameObject;
            pause.cam = ui;
            pause.GameplayController = gc;
            pause.PauseScreenPFB = Prefab("PauseScreen");
            // PauseScreen goes on the prefab object, not on the button.
            var ps = pause.PauseScreenPFB.AddComponent<PauseScreen>();
            ps.skin = Skin("PauseSkin", 16);
            ps.buttonRect = new Rect[3];
            ps.mainMenuTexture = Art("Pause.MainMenu");
            ps.resumeTexture = Art("Pause.Resume");

            // Fuel: the can (this object, dragged), its spout, the car's intake and the gauge.
            gas.gameObject.AddComponent<Renderer>();
            // The can and the car's intake both get sphere colliders of radius 0.3.
            gas.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
            gas.icon = gas.gameObject;
            gas.spout = Rend("Spout", 0, 0, gas.transform);
            gas.intake = Rend("Intake", 0, 0);
            gas.intake.AddComponent<SphereCollider>().radius = 0.3f;
            gas.gauge = Rend("Gauge", 0, 0);
            // Parenting the needle to the gauge makes it move with the gauge.
            gas.needle = Rend("Needle", 0, 0, gas.gauge.transform);
            gas.glevel = Text("GasLevel", 0.3f, 0.9f).gameObject;
            gas.arr = new bool[10];
            gas.myFont = Fonts("GasFont");
            gas.cam = ui;
            gas.GameplayController = gc;
            gas.Factors = f;
            gas.CarAnimation = car;
            gas.Tutorial = tut;
            gas.PitButton = pit;
            gas.RestartButton = pause;

            jack.jackHandle = Rend("JackHandle", 0, -1.5f);
            jack.arr = new bool[10];
            jack.Factors = f;
            jack.RestartButton = pause;
            jack.cam = ui;

            // The rags: windshield (tag wRag) from fwStatus 1, grill (tag gRag) from 11, the value the tutorial names.
            GameObject wipe = Obj("WipeSound");
            // Windshield rag: ident 1, not grill, cloth at (0, 2). Grill rag: ident 11, grill,
            // cloth at (-3.1, -1.7). Both share the WipeSound object and the UI camera.
            GUIdrag wRag = Rag("WindshieldRag", "wRag", 1, false, 0, 2, ui, wipe), gRag = Rag("GrillRag", "gRag", 11, true, -3.1f, -1.7f, ui, wipe);
            GameObject windshield = Rend("Windshield", 0, 0.6f, null, "windshield"), grill = Rend("Grill", 0, -1.2f, null, "Grill");
            foreach (GUIdrag d in new[] { wRag, gRag })
            {
                d.GameplayController = gc;
                d.CarAnimation = car;
                d.Tutorial = tut;
                d.RestartButton = pause;
            }

            f.dirtPrefab = Prefab("Dirt");
            // Only the dirt prefab gets Dirt; the bug and the leaf get Debris in the loop below.
            f.dirtPrefab.AddComponent<Dirt>();
            f.debrisPrefab = new[] { Prefab("Bug"), Prefab("Leaf") };
            // All three prefabs get a renderer and a sphere collider of radius 0.1.
            foreach (GameObject p in new[] { f.dirtPrefab, f.debrisPrefab[0], f.debrisPrefab[1] })
            {
                p.AddComponent<Renderer>();
                p.AddComponent<SphereCollider>().radius = 0.1f;
                if (p != f.dirtPrefab) p.AddComponent<Debris>();
            }
            f.grill = grill;
            // Factors gets both the cloth objects (grillRag, rag) and the GUIdrag objects that own
            // them (gRag, wRag).
            f.grillRag = gRag.rag;
            f.windshield = windshield;
            f.rag = wRag.rag;
            f.gRag = gRag.gameObject;
            f.wRag = wRag.gameObject;
            f.car = car.gameObject;
            f.chassis = car.Chassis;
            f.grillInd = Rend("GrillIndicator", 0, -1.2f);
            f.PitTimer = timer;
            f.CarAnimation = car;
            f.GameplayController = gc;
            f.Tutorial = tut;
            // The windshield rag comes first and the grill rag second, the same order the tutorial
            // gets.
            f.GUIdrag = new[] { wRag, gRag };

            // The wheel that the nuts are tapped on, its five nuts in a ring, and the end of the pit.
            GameObject wheel = Rend("WheelFace", 0, -0.3f);
            ti.nuts = new GameObject[5];
            // The five nuts form a ring of radius 0.6 around the wheel face, 1.2566 radians (a
            // fifth of a turn) apart: Nut1 at (0, 0.6), Nut2 at about (0.571, 0.185).
            for (int i = 0; i < 5; i++)
                ti.nuts[i] = Rend("Nut" + (i + 1), 0.6f * (float)System.Math.Sin(i * 1.2566), 0.6f * (float)System.Math.Cos(i * 1.2566), wheel.transform);
            ti.wheelObject = wheel;
            ti.wrench = Clip("Wrench");
            ti.ambientObj = Obj("Ambient");
            ti.carObj = car.gameObject;
            ti.uiCam = ui;
            ti.GameplayController = gc;
            ti.PitTimer = timer;
            // The testing interface gets only the windshield rag.
            ti.GUIdrag = wRag;
            ti.CarAnimation = car;
            ti.Tutorial = tut;
            ti.Factors = f;
            ti.RestartButton = pause;
            ti.modalScreen = end;
            // The same load screen is handed on to the end window's loadScreenPFB below.
            ti.LoadScreen = LoadScreenPrefab();
            ti.endScreenPFB = new GameObject[0];
            main.gameObject.AddComponent<CameraAnimation>().GameplayController = gc;
            // Both camera steps last 2 seconds.
            main.animation["CameraStep1"].length = main.animation["CameraStep2"].length = 2;

            // The crew: gas men, front and rear wheel men, tyre carriers, windshield man and jack man.
            var g1 = Crew<G1Animation>("GasMan1", -2.5f, 4);
            g1.GameplayController = gc;
            g1.CarAnimation = car;
            g1.Gas = gas;
            var g2 = Crew<G2Animation>("GasMan2", -2, 2);
            g2.GameplayController = gc;
            g2.CarAnimation = car;
            g2.Gas = gas;
            var fw = Crew<fwAnimation>("FrontWheelMan", 1.5f, 1);
            fw.setProp = Props("FrontWrench", null, 2);
            fw.FR_wheel = wheels[0];
            fw.FL_wheel = wheels[1];
            fw.GameplayController = gc;
            fw.CarAnimation = car;
            var rw = Crew<rwAnimation>("RearWheelMan", -1.5f, 1);
            rw.setProp = Props("RearWrench", null, 2);
            rw.RR_wheel = wheels[2];
            rw.RL_wheel = wheels[3];
            rw.GameplayController = gc;
            rw.CarAnimation = car;
            var rt = Crew<rtAnimation>("RearTyreMan", -1, 1);
            rt.RR_wheel = wheels[2];
            // The rear tyre man gets the old rear right wheel and both new rear wheels (indexes 2
            // and 3).
            rt.RR_wheel_New = fresh[2];
            rt.RL_wheel_New = fresh[3];
            rt.GameplayController = gc;
            rt.CarAnimation = car;
            var ft = Crew<ftAnimation>("FrontTyreMan", 1, 1);
            ft.FR_wheel = wheels[0];
            ft.FR_wheel_New = fresh[0];
            ft.FL_wheel_New = fresh[1];
            ft.GameplayController = gc;
            ft.CarAnimation = car;
            ft.GUIdrag = gRag;
            ft.Factors = f;
            var x = Crew<XAnimation>("WindshieldMan", 0.5f, 0);
            // The windshield man is handed the WipeSound object, not the windshield renderer.
            x.windshield = wipe;
            x.Factors = f;
            x.GUIdrag = wRag;
            x.GameplayController = gc;
            x.CarAnimation = car;
            var ja = Crew<JAnimation>("JackMan", 2, 2);
            ja.setProp = Props("JackSet", null, 2);
            ja.jackHandle = Props("JackProp", null, 2);
            ja.Car = car.gameObject;
            ja.Jack = jack;
            ja.GameplayController = gc;
            ja.CarAnimation = car;
            ja.Testing_Interface = ti;
            ja.Factors = f;
            // The jack and the jack man refer to each other, so this link is set only after both
            // exist.
            jack.JAnimation = ja;
            // These are read only after Crew has stored each path object in Parent, so begin holds
            // each path's starting position.
            x.begin = x.Parent.transform.position;
            ja.begin = ja.Parent.transform.position;
            ti.fwAnimation = fw;
            ti.rwAnimation = rw;
            ti.ftAnimation = ft;
            ti.JAnimation = ja;

            // Passing cars; the first is the sponsor's car, its texture set by TeamSetup.
            Material sponsor = Mat("SponsorCar");
            for (int i = 0; i < 3; i++)
            {
                // The three cars wait 2, 5 and 8 seconds before racing (2 + 3i) and are numbered 1
                // to 3.
                var e = Obj<eCars>("PassingCar" + (i + 1), -6, 1.5f);
                MeshRenderer body = e.gameObject.AddComponent<MeshRenderer>(), truck = Obj("Truck", 0, 0, 0, e.transform).AddComponent<MeshRenderer>();
                // Only the first car gets the sponsor material, and TeamSetup holds that same
                // Material instance.
                if (i == 0) body.material = sponsor;
                e.carParts = new[] { body };
                e.truckParts = new[] { truck };
                // Each car's four wheels have no renderers.
                e.wheels = Props("CarWheel", e.transform, 4, false);
                e.animation["RaceBy"].length = e.animation["DriveBy"].length = 2;
                e.eCarInt = i + 1;
                e.raceWaitTime = 2 + 3 * i;
                e.GameplayController = gc;
            }
            var team = Obj<TeamSetup>("TeamSetup");
            team.fallbackTexture = Art("SponsorFallback");
            team.carMaterial = sponsor;

            tut.skin = Skin("TutorialSkin", 0);
            tut.tStyle = new GUIStyle { name = "TutorialBox" };
            tut.boxYval = new int[17];
            tut.tText = new string[17];
            tut.spout = gas.spout;
            tut.jack = jack.jackHandle;
            tut.rag = wRag.rag;
            tut.Gas = gas;
            tut.GUIdrag = new[] { wRag, gRag };
            tut.Jack = jack;
            tut.CarAnimation = car;
            tut.founFont = Fonts("TutorialFont");
            tut.tipContent = new GUIContent();
            tut.PitButton = pit;
            // Indicators mark the gas can, the jack handle, the windshield rag icon and the five
            // nuts; the trailing null makes the clock indicator.
            var marks = new[] { gas.gameObject, jack.jackHandle, wRag.icon, ti.nuts[0], ti.nuts[1], ti.nuts[2], ti.nuts[3], ti.nuts[4], null };
            foreach (GameObject handle in marks)
            {
                // Each indicator is named after its handle and parented to it (Nut1Indicator under
                // Nut1). The clock indicator has no parent and gets a GUITexture instead of a
                // renderer.
                var ind = Obj<Indicators>(handle == null ? "ClockIndicator" : handle.name + "Indicator", 0, 0, 0, handle == null ? null : handle.transform);
                if (handle == null) ind.gameObject.AddComponent<GUITexture>();
                else ind.gameObject.AddComponent<Renderer>();
                ind.isClock = handle == null;
                // The name prefix makes only the five nuts count as nuts; only the windshield
                // rag's icon counts as the rag.
                ind.isNut = handle != null && handle.name.StartsWith("Nut");
                ind.isRag = handle == wRag.icon;
                ind.handle = handle;
                ind.GameplayController = gc;
                ind.GUIdrag = wRag;
            }

            // The end window, inactive until the pit ends.
            var words = end.AddComponent<TimeText>();
            // Words repeats one text five times.
            words.tenFive = Words("Under 10.5 seconds!\nA record-setting crew.");
            words.eleven = Words("Under 11 seconds!\nChampionship pace.");
            words.twelve = Words("Under 12 seconds!\nA top-team pit.");
            modal.skin = Skin("EndSkin", 12);
            modal.modal_bg = Picture("EndBackground", 0, 0, new Rect());
            modal.modal_bg.transform.parent = end.transform;
            modal.popupTexture = Art("Popup");
            modal.standingsTexture = Art("Standings");
            modal.enterNameTexture = Art("EnterName");
            modal.playAgainTexture = Art("PlayAgain");
            modal.mainMenuTexture = Art("MainMenu");
            modal.continueTexture = Art("Continue");
            // Names, times, their rects and the record arrays hold 25 entries; round times hold 5.
            modal.nameString = new string[25];
            modal.timeString = new string[25];
            modal.roundTimes_S = new string[5];
            modal.roundTimes = new float[5];
            modal.timeRect = new Rect[25];
            modal.nameRect = new Rect[25];
            modal.checkRect = new Rect[2];
            modal.oldRecords = new float[25];
            modal.newRecords = new float[25];
            modal.newNames = new string[25];
            modal.PitTimer = timer;
            modal.Tutorial = tut;
            modal.TimeText = words;
            modal.timeContent = new GUIContent();
            modal.loadScreenPFB = ti.LoadScreen;
            modal.pitShotOBJ = Prefab("PitShot");
            var shot = modal.PitShotControl = modal.pitShotOBJ.AddComponent<PitShotControl>();
            shot.pitShotTime = modal.pitShotOBJ.AddComponent<GUIText>();
            shot.pitShotBG = modal.pitShotOBJ.AddComponent<GUITexture>();
            shot.myFont = Fonts("ShotFont");
            shot.carCam = main;
            shot.bgCam = ui;
            // Deactivated last, after all wiring; show skips the end object while it is inactive.
            end.active = false;
        }

        /// <summary>RoundEndScreen alone: the players' round times between the rounds of a multiplayer game.</summary>
        static void RoundEnd()
        {
            var r = Obj<RoundEndScreen>("RoundEndScreen");
            // One skin for each suffix: 480, 960 and 1024.
            r.mySkin = new[] { Skin("RoundSkin480", 19), Skin("RoundSkin960", 19), Skin("RoundSkin1024", 19) };
            // Five arrays of five times and five of five strings, one pair per p1 to p5.
            r.p1time = new float[5]; r.p2time = new float[5]; r.p3time = new float[5]; r.p4time = new float[5]; r.p5time = new float[5];
            r.p1text = new string[5]; r.p2text = new string[5]; r.p3text = new string[5]; r.p4text = new string[5]; r.p5text = new string[5];
            r.pAve = new float[5];
            r.pAveString = new string[5];
            r.pName = new string[5];
            r.LoadScreen = LoadScreenPrefab();
        }

        /// <summary>An object with a renderer (listed by `show` while it is on).</summary>
        static GameObject Rend(string name, float x, float y, Transform parent = null, string tag = null)
        {
            // The object is placed at depth 0.
            GameObject go = Obj(name, x, y, 0, parent, tag);
            go.AddComponent<Renderer>();
            return go;
        }

        /// <summary>
        /// Names get an index suffix, so Props("Wheel", parent, 4) makes Wheel0 to Wheel3. When
        /// seen is false, no renderer is added and show ignores the objects.
        /// </summary>
        static GameObject[] Props(string name, Transform parent, int count, bool seen = true)
        {
            var a = new GameObject[count];
            for (int i = 0; i < count; i++) a[i] = seen ? Rend(name + i, 0, 0, parent) : Obj(name + i, 0, 0, 0, parent);
            return a;
        }

        /// <summary>
        /// Three fonts per name, suffixed Small, Mid and Big.
        /// </summary>
        static Font[] Fonts(string name) { return new[] { Font(name + "Small"), Font(name + "Mid"), Font(name + "Big") }; }

        static string[] Words(string text) { return new[] { text, text, text, text, text }; }

        /// <summary>A crew member on its path object (the Parent its script moves), with hand props.</summary>
        static T Crew<T>(string name, float x, int props) where T : MonoBehaviour
        {
            // The crew member is created under this path object, which starts at x on y -2.
            GameObject path = Obj(name + "Path", x, -2);
            T c = Obj<T>(name, 0, 0, 0, path.transform);
            c.gameObject.AddComponent<Renderer>().sharedMaterial = crewAsset;
            GameObject[] hands = Props(name + "Prop", c.transform, props);
            // Reflection over T's public fields stores the path object in a field named Parent.
            // The props go to handProp: the whole array if that field is an array, otherwise the
            // first prop.
            foreach (var field in typeof(T).GetFields())
            {
                if (field.Name == "Parent") field.SetValue(c, path);
                else if (field.Name == "handProp") field.SetValue(c, field.FieldType.IsArray ? (object)hands : hands[0]);
            }
            return c;
        }

        static GUIdrag Rag(string name, string tag, int ident, bool grill, float x, float y, Camera cam, GameObject sound)
        {
            // Each rag carries an icon and a backdrop as children; its cloth is a separate
            // unparented object with a sphere collider of radius 0.5.
            var d = Obj<GUIdrag>(name, tag: tag);
            d.arr = new bool[10];
            d.amGrill = grill;
            d.iconIdent = ident;
            d.cam = cam;
            d.icon = Rend(name + "Icon", 0, 0, d.transform);
            d.bg = Rend(name + "Backdrop", 0, 0, d.transform);
            d.rag = Rend(name + "Cloth", x, y);
            d.rag.AddComponent<SphereCollider>().radius = 0.5f;
            d.windshield = sound;
            return d;
        }
    }
}
