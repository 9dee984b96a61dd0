/*
 * Builds the paint shop scene out of placeholder objects. It creates a car with a trunk fin, four
 * wheels and two number plates, a view camera on a pivot, a disabled render camera and a crewman
 * with two planes. Most menu behaviours go on one "PaintShop" object, while DetailsMenu and
 * DetailPicker get objects of their own. Every cross-reference is then assigned by hand, so the
 * behaviours share the same materials, meshes, skin and each other. Sheet builds the sticker
 * sheets that the picker and the IAP loader hold.
 */
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The paint shop: the garage of custom cars and the menus that design them (no scene loads it; MAIN MENU loads MainMenu).</summary>
        static void PaintShop()
        {
            // One skin with 17 custom styles, each given a blank background, and every menu below
            // is handed this same instance.
            GUISkin skin = Skin("PaintShop", 17);
            // psSound gets three clips in this order: index 0 is Click, 1 is Back and 2 is Apply.
            Obj<SoundControl>("SoundCTRL", tag: "soundCTRL").psSound = new[] { Clip("Click"), Clip("Back"), Clip("Apply") };

            // The car on its turntable, the view camera on its pivot, and the camera that renders the car's texture.
            GameObject car = Obj("Car", tag: "Car");
            car.AddComponent<MeshRenderer>();
            // The fin is a child of the car at local y 0.6, so it follows the car's transform,
            // which cam.carTransform also points at.
            GameObject fin = Obj("TrunkFin", 0, 0.6f, 0, car.transform);
            fin.AddComponent<MeshRenderer>();
            var wheels = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // i < 2 picks x and i % 2 picks z, so wheels 0 to 3 sit at (-2,-0.8,-1),
                // (-2,-0.8,1), (2,-0.8,-1) and (2,-0.8,1) under the car.
                wheels[i] = Obj("Wheel" + i, i < 2 ? -2 : 2, -0.8f, i % 2 == 0 ? -1 : 1, car.transform);
                wheels[i].AddComponent<MeshRenderer>();
            }
            GameObject pivot = Obj("CameraPivot", 0, -0.5f, -7.2f);
            // The camera sits 5.5 in front of the pivot on local z, so while the pivot is
            // unrotated it is at world (0, -0.5, -12.7); turning the pivot (cam.camTransform)
            // swings the camera around it.
            Camera view = Obj<Camera>("Main Camera", 0, 0, -5.5f, pivot.transform, "MainCamera");
            view.orthographicSize = 10;
            // Cam places it at (0,0,-10) with orthographic size 5, and disabling it stops
            // Unity-style per-frame rendering; files.cam and carName.renderCam both get this same
            // camera.
            Camera render = Cam("RenderCamera", 0, 0, 5);
            render.enabled = false;
            // body is shared by files and carName, and baseColour by files and carControl, so a
            // change made through one holder is seen by the other.
            Material thumb = Mat("CarThumb"), body = Mat("CarBody"), baseColour = Mat("CarBase");
            Material[] crew = Mats("Crew", 2);
            // The crewman and his planes stand at x = 20, away from the car at the origin; plane i
            // sits at y = i*2-1, so at -1 and 1, with crew material i.
            GameObject crewman = Obj("Crewman", 20, 0, 0);
            crewman.AddComponent<MeshRenderer>();
            var planes = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                planes[i] = Obj("CrewPlane" + i, 20, i * 2 - 1, 0);
                planes[i].renderer.material = crew[i];
            }

            GameObject shop = Obj("PaintShop");
            var control = shop.AddComponent<PScontrol>();
            var files = shop.AddComponent<PSfileManager>();
            var menus = shop.AddComponent<PSmenus>();
            var carControl = shop.AddComponent<PScarControl>();
            var carName = shop.AddComponent<PScarName>();
            var cam = shop.AddComponent<PScamControl>();
            var edit = shop.AddComponent<EditMenu>();
            var colour = shop.AddComponent<ColorPicker>();
            var hardware = shop.AddComponent<HardwarePicker>();
            var number = shop.AddComponent<NumberPicker>();
            var detail = shop.AddComponent<DetailControl>();
            var details = Obj<DetailsMenu>("DetailsMenu");
            // DetailPicker has its own object because Sheet parents every sticker sheet under its
            // transform.
            var picker = Obj<DetailPicker>("DetailPicker", tag: "detailPicker");
            var profanity = shop.AddComponent<ProfanityCheck>();
            var iap = shop.AddComponent<IAPloader>();
            var sponsors = shop.AddComponent<SponsorsMenu>();
            var setup = shop.AddComponent<GUIsetup>();
            var screen = shop.AddComponent<NewScreenSetup>();

            // References are wired here by direct assignment, so each behaviour shares the single
            // instance of every other component made above.
            control.PSfileManager = files;
            control.NumberPicker = number;
            control.PScarName = carName;
            control.PScarControl = carControl;
            control.HardwarePicker = hardware;

            files.defaultThumb = Art("DefaultThumb");
            // myThumb and isWIP are both sized 10, so their indices run over the same range.
            files.myThumb = new Texture[10];
            files.isWIP = new bool[10];
            files.carThumbMaterial = thumb;
            files.carBodyBase = baseColour;
            files.carBodyMaterial = body;
            files.myCar = car;
            files.trunkFin = fin;
            files.myWheel = wheels;
            files.cam = render;
            // The RenderTexture is 512 by 512 with a 16-bit depth buffer.
            files.rTexture = new RenderTexture(512, 512, 16) { name = "CarRender" };
            files.PScontrol = control;
            files.PSmenus = menus;
            files.PScarControl = carControl;
            files.PScarName = carName;
            files.HardwarePicker = hardware;
            files.NumberPicker = number;
            files.DetailsMenu = details;

            menus.skin = skin;
            menus.bRect = new Rect[2];
            menus.pRect = new Rect[3];
            menus.checkRect = new Rect[2];
            // Anchored at viewport (0,0), it is inset 400 by 160 pixels from that corner, and its
            // placeholder art is named "Title".
            menus.titlePlane = Picture("Title", 0, 0, new Rect(0, 0, 400, 160));
            menus.LoadScreen = LoadScreenPrefab();
            menus.tipString = new[]
            {
                "Drag the car to turn it and tilt the view.",
                "Add graphics and text in DETAILS; copy or mirror a layer to the other side.",
                "Save your car to race it in the game.",
                "Rate the game from DETAILS to unlock a free sticker sheet.",
            };
            menus.appLink = "http://www.brandsite.example/pitcrewtitans/rate";
            menus.currentVersion = "1.0";
            menus.PScontrol = control;
            menus.PSfileManager = files;
            menus.IAPloader = iap;
            menus.PScamControl = cam;
            menus.DetailControl = detail;

            carControl.baseMaterial = baseColour;
            carControl.ColorPicker = colour;

            carName.skin = skin;
            carName.charMax = 20;
            // Three flags, all false at start.
            carName.gettingColor = new bool[3];
            carName.crewMaterials = crew;
            carName.crewman = crewman;
            carName.crewPlanes = planes;
            carName.renderCam = render;
            carName.nameText = Text("DriverName", 0.7f, 0.2f);
            // The chained assignment gives nameMaterial the same new Material that was set on
            // nameText.
            carName.nameMaterial = carName.nameText.material = Mat("DriverName");
            carName.carMaterial = body;
            carName.EditMenu = edit;
            carName.ColorPicker = colour;
            carName.PScamControl = cam;

            cam.bRect = new Rect[3];
            cam.carTransform = car.transform;
            cam.camTransform = pivot.transform;
            cam.cam = view;
            cam.EditMenu = edit;
            cam.PScontrol = control;
            cam.DetailPicker = picker;
            cam.ColorPicker = colour;
            cam.PScarName = carName;

            edit.ColorPicker = colour;
            // Six edit types in this order, with SAVE last at index 5.
            edit.editType = new[] { "BASE COLOR", "HARDWARE", "DETAILS", "NUMBER", "NAME", "SAVE" };
            edit.DetailsMenu = details;
            edit.skin = skin;
            edit.PScamControl = cam;
            edit.PScarControl = carControl;
            edit.PScontrol = control;

            colour.skin = skin;
            // The three colorF values pair by index with the RED, GREEN and BLUE labels.
            colour.colorF = new float[3];
            colour.colorLabels = new[] { "RED", "GREEN", "BLUE" };

            hardware.ColorPicker = colour;
            // Four placeholder textures, Make0 to Make3.
            hardware.hwTexture = Arts("Make", 4);
            hardware.hwMaterial = Mat("Make");
            hardware.spoilerMaterial = Mat("Spoiler");
            hardware.wheelMaterial = Mat("Wheels");
            hardware.EditMenu = edit;
            hardware.skin = skin;

            // The number plates on the doors, two digit planes each.
            number.skin = skin;
            number.numRect = new Rect[4];
            // Of the ten slots, only 0 and 1 get art here and the rest stay null.
            number.setSheet = new Texture[10];
            number.setSheet[0] = Art("Numbers0");
            number.setSheet[1] = Art("Numbers1");
            number.numMaterial = Mat("Number");
            number.EditMenu = edit;
            number.ColorPicker = colour;
            number.PScamControl = cam;
            number.NumberControl = new NumberControl[2];
            for (int p = 0; p < 2; p++)
            {
                // The plate at p = 0 sits at z -1 and the one at p = 1 at z 1, both at y 0.2 under
                // the car, so they move with it.
                NumberControl plate = Obj<NumberControl>("NumberPlate" + p, 0, 0.2f, p * 2 - 1, car.transform);
                plate.numInt = new int[2];
                plate.singlePos = -0.4f;
                plate.myDigits = new GameObject[2];
                for (int d = 0; d < 2; d++)
                {
                    // The digits sit at x = d*1.4-1.1, that is -1.1 and 0.3, and each gets its own
                    // material, so four distinct digit materials exist.
                    plate.myDigits[d] = Obj("Plate" + p + "Digit" + d, d * 1.4f - 1.1f, 0, 0, plate.transform);
                    plate.myDigits[d].renderer.material = Mat("Plate" + p + "Digit" + d);
                }
                plate.NumberPicker = number;
                plate.EditMenu = edit;
                plate.DetailPicker = picker;
                // The picker holds each plate and each plate holds the picker, so the two can
                // reach each other.
                number.NumberControl[p] = plate;
            }

            detail.skin = skin;
            detail.posF = new float[5];
            detail.xRange = new Vector2(-3.26f, 8);
            detail.yRange = new Vector2(-8.1f, 8.1f);
            detail.arrowRect = new Rect[2];
            detail.posSliderRect = new Rect[2];
            detail.posButtonRect = new Rect[2];
            detail.rotButtonRect = new Rect[4];
            detail.labelRect = new Rect[2];
            // Six strings; entry 0 is empty.
            detail.modeString = new[] { "", "Options", "Position", "Size", "Angle", "DONE" };
            detail.ColorPicker = colour;
            detail.DetailPicker = picker;
            detail.DetailsMenu = details;
            detail.ProfanityCheck = profanity;
            detail.PScamControl = cam;
            detail.PSmenus = menus;

            // The layer prefabs: a sticker on a mesh, and a text.
            var mesh = new Mesh { name = "PatternMesh" };
            details.layerPFB = Prefab("Layer");
            details.textLayerPFB = Prefab("TextLayer");
            // Both prefabs get the same base setup. They were made prefabs first, so Engine.Added
            // wakes none of these components.
            foreach (GameObject layer in new[] { details.layerPFB, details.textLayerPFB })
            {
                layer.AddComponent<MeshRenderer>();
                LayerControl lc = layer.AddComponent<LayerControl>();
                lc.myMeshFilter = layer.AddComponent<MeshFilter>();
                lc.patMesh = mesh;
                lc.myCenter = new Vector2(0, 2.37f);
                // Name and text both start as the empty string rather than null.
                lc.myName = lc.myText = string.Empty;
            }
            // Only the text prefab gets isText and a TextMesh, on top of the shared setup.
            LayerControl text = details.textLayerPFB.GetComponent<LayerControl>();
            text.isText = true;
            text.myTextMesh = details.textLayerPFB.AddComponent<TextMesh>();
            details.skin = skin;
            // 41 layer slots, all null at start.
            details.myLayer = new GameObject[41];
            details.layerOptionsRect = new Rect[5];
            details.optString = new[] { "EDIT", "COPY" };
            details.EditMenu = edit;
            details.DetailControl = detail;
            details.PScamControl = cam;
            details.PSmenus = menus;
            details.PSfileManager = files;

            picker.skin = skin;
            picker.stickerMesh = new Mesh[16];
            // Sixteen separate meshes, one per sticker, matching the 16 stickers that Sheet gives
            // every sheet.
            for (int i = 0; i < 16; i++) picker.stickerMesh[i] = new Mesh { name = "Sticker" + i };
            picker.patMesh = mesh;
            picker.arrowRect = new Rect[2];
            picker.StickerSheet = new StickerSheet[20];
            // The flags are canColor, then pattern: SHAPES is colourable, LOGOS is neither, and
            // PATTERNS is both and so also gets 16 pattern textures; slots 3 to 19 stay null.
            picker.StickerSheet[0] = Sheet(picker, "SHAPES", "Shape", true, false);
            picker.StickerSheet[1] = Sheet(picker, "LOGOS", "Logo", false, false);
            picker.StickerSheet[2] = Sheet(picker, "PATTERNS", "Pattern", true, true);
            picker.DetailControl = detail;
            picker.DetailsMenu = details;
            picker.PScamControl = cam;

            profanity.words = new[] { "ass", "crap", "damn", "hell", "shit", "bitch", "piss" };

            // Both arrays are sized 20, like picker.StickerSheet.
            iap.loadedUnlocked = new bool[20];
            iap.loadedBundles = new AssetBundle[20];
            // These two sheets are also parented under the picker's transform, but they are held
            // only in UnlockSheet, while StickerSheet is an empty array rather than null.
            iap.UnlockSheet = new[] { Sheet(picker, "RATING PACK", "Rated", true, false), Sheet(picker, "FACEBOOK PACK", "Friend", true, false) };
            iap.StickerSheet = new StickerSheet[0];
            iap.DetailPicker = picker;
            iap.NumberPicker = number;

            sponsors.skin = skin;
            sponsors.schemeOptionsRect = new Rect[3];
            sponsors.schemeName = new string[3];
            sponsors.hasScheme = new bool[3];
            // The scheme plane is placed at (0,8,0) with its renderer hidden, and the chained
            // assignment gives schemeMaterial the material set on it.
            sponsors.schemePlane = Obj("SchemePlane", 0, 8, 0);
            sponsors.schemePlane.renderer.enabled = false;
            sponsors.schemeMaterial = sponsors.schemePlane.renderer.material = Mat("Scheme");
            sponsors.PSmenus = menus;

            setup.skin = screen.skin = skin;
            setup.myFont = new Font[6];
            for (int i = 0; i < 6; i++) setup.myFont[i] = Font("PaintFont" + i);
            // Both behaviours hold the same Font array, so replacing an element through one is
            // seen by the other.
            screen.myFont = setup.myFont;
            screen.arialFont = new Font[4];
            for (int i = 0; i < 4; i++) screen.arialFont[i] = Font("Arial" + i);
        }

        /// <summary>A sheet of 16 stickers; a pattern sheet has a texture for each and repeats them.</summary>
        static StickerSheet Sheet(DetailPicker picker, string name, string sticker, bool canColor, bool pattern)
        {
            // The sheet is a child of the picker at local origin.
            StickerSheet s = Obj<StickerSheet>("Sheet " + name, parent: picker.transform);
            s.sheetName = name;
            s.numSheetName = string.Empty;
            s.stickerName = new string[16];
            // Names are numbered from 1, giving "Logo 1" to "Logo 16" for the LOGOS sheet.
            for (int i = 0; i < 16; i++) s.stickerName[i] = sticker + " " + (i + 1);
            s.stickerTexture = Art(name);
            s.isPattern = pattern;
            // A pattern sheet gets textures named after the sheet plus an index, such as PATTERNS0
            // to PATTERNS15; any other sheet gets an empty array, not null.
            s.patternTexture = pattern ? Arts(name, 16) : new Texture[0];
            s.canColor = new bool[16];
            s.repeatY = new bool[16];
            // Every sticker on one sheet gets the same canColor, and repeatY is set only when the
            // sheet is a pattern sheet.
            for (int i = 0; i < 16; i++)
            {
                s.canColor[i] = canColor;
                s.repeatY[i] = pattern;
            }
            return s;
        }
    }
}
