/*
 * Drives the paint shop scene end to end. Each test builds a Game, may seed PlayerPrefs and files
 * before the scene starts, then clicks, drags, types and waits through script commands. It then
 * checks the resulting components, saved prefs, files and drawn GUI controls. Small helpers find
 * controls in GUI.Drawn by kind, window and text, and turn a slider fraction into a click point.
 * The scenario tests follow the player's path from slot to saved car, and the theories at the end
 * pin single rules such as name splitting, number and style wrap, word filtering and layer limits.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

namespace PitCrewTitans.Tests
{
    /// <summary>The paint shop, run as a player would through the PaintShop scene.</summary>
    public class PaintShopTests
    {
        /// <summary>
        /// Builds a game for the PaintShop scene. before runs after the Game exists but before
        /// Start, so the prefs and files it writes are in place when the scene loads. The scene
        /// then runs 0.2 s before the first click.
        /// </summary>
        static Game Shop(Action before = null)
        {
            var g = new Game();
            before?.Invoke();
            g.Start("PaintShop").Run("wait 0.2");
            return g;
        }

        /// <summary>Clicks a slider (the n-th drawn, in a window of that title) at a fraction of its width.</summary>
        static void Slide(Game g, int n, float at, string window = "COLOR")
        {
            // Picks the n-th slider drawn in that window, counting from 0 in draw order; ElementAt
            // throws if fewer are drawn. The layer editor's sliders are found with an empty window
            // title.
            Rect r = GUI.Drawn.Where(c => c.kind == "slider" && c.window == window).ElementAt(n).rect;
            // Clicks at fraction at across the slider and halfway down it, e.g. a slider at x 100
            // with width 200 and at 0.25 is clicked at x 150.
            g.Run("click " + (r.x + r.width * at) + " " + (r.y + r.height / 2));
        }

        /// <summary>
        /// Returns the full text of the first drawn label starting with start; First throws when
        /// none matches, so a caller also gets a presence check.
        /// </summary>
        static string Label(string start) { return GUI.Drawn.First(c => c.kind == "label" && c.text.StartsWith(start)).text; }

        /// <summary>
        /// Fetches the LayerControl on entry i of the details menu's myLayer; i counts from 0,
        /// while the list buttons are numbered from 1.
        /// </summary>
        static LayerControl Layer(int i) { return (LayerControl)Game.Find<DetailsMenu>().myLayer[i].GetComponent("LayerControl"); }

        /// <summary>
        /// Writes a real 4×4 PNG so the file holds valid image data.
        /// </summary>
        static void Png(string path) { File.WriteAllBytes(path, new Texture2D(4, 4).EncodeToPNG()); }

        [Fact]
        public void Garage_ArrowsWrapOverTheSlots_AndDeleteRemovesASavedCar()
        {
            // Keeps the crew image path so the test can later check that deleting the car removes
            // it too.
            string crew = null;
            using var g = Shop(() =>
            {
                // Seeds slot 1, shown as CAR 2, before the scene starts: its car and crew PNGs,
                // the WIP flag and a layer count of 3.
                Directory.CreateDirectory(Player.Host.DocumentsFolder);
                Png(Path.Combine(Player.Host.DocumentsFolder, "userCar_Complete_1.png"));
                Png(crew = Path.Combine(Player.Host.DocumentsFolder, "userCrew_Complete_1.png"));
                PlayerPrefs.SetInt("userCar_1_isWIP", 1);
                PlayerPrefs.SetInt("userCar_1.layerCount", 3);
            });
            // Slot 0 has nothing saved, so it offers CREATE and no PaintShop.style9 control.
            Assert.True(g.Shows("CAR 1", "window") && g.Shows("CREATE") && !g.Shows("PaintShop.style9"));
            // With no garage unlock there are two slots: PaintShop.style12 goes CAR 1 to CAR 2 and
            // then wraps back to CAR 1.
            g.Click("PaintShop.style12");
            Assert.True(g.Shows("CAR 2", "window") && g.Shows("EDIT"));
            g.Click("PaintShop.style12");
            Assert.True(g.Shows("CAR 1", "window"));
            // PaintShop.style13 steps the other way, wrapping from CAR 1 to CAR 2.
            // PaintShop.style9 on a saved slot asks before deleting.
            g.Click("PaintShop.style13");
            g.Click("PaintShop.style9");
            Assert.True(g.Shows("Delete this paint job?", "window"));
            // Answering NO leaves the slot untouched.
            g.Click("NO");
            Assert.True(g.Shows("CAR 2", "window"));
            g.Click("PaintShop.style9");
            g.Click("YES");
            g.Run("wait 0.2");
            // Deleting removes both PNGs, drops the WIP key and resets the layer count to 0.
            // Afterwards the same slot offers CREATE again.
            Assert.False(File.Exists(Path.Combine(g.Documents, "userCar_Complete_1.png")) || File.Exists(crew));
            Assert.False(PlayerPrefs.HasKey("userCar_1_isWIP"));
            Assert.Equal(0, PlayerPrefs.GetInt("userCar_1.layerCount"));
            Assert.True(g.Shows("CAR 2", "window") && g.Shows("CREATE"));
            // Neither unlock key is written by browsing or deleting.
            Assert.False(PlayerPrefs.HasKey("pitcrewtitans.paintshop.10CarGarage") || PlayerPrefs.HasKey("pitcrewtitans.paintshop.AdvancedPaintRoom"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void BaseColour_SlidersPaintLive_CancelReturns_ApplyKeeps()
        {
            using var g = Shop();
            g.Click("CREATE");
            // The material reference is kept across menus, so the later asserts see changes as
            // they happen.
            Material body = Game.Find<PScarControl>().baseMaterial;
            g.Click("BASE COLOR");
            // Slider 0 is red: on gray, 0.75 along sets r to 0.75 while the window is still open.
            Slide(g, 0, 0.75f);
            g.Run("wait 0.1");
            Assert.Equal(0.75f, body.color.r, 2);
            // Cancel restores the colour the body had before the window opened.
            g.Click("Cancel");
            Assert.Equal(Color.gray, body.color);
            g.Click("BASE COLOR");
            // Slider 2 is blue: 0.25 along on gray gives (0.5, 0.5, 0.25).
            Slide(g, 2, 0.25f);
            g.Click("Apply");
            Assert.Equal(new Color(0.5f, 0.5f, 0.25f, 1), body.color);
            Assert.True(g.Shows("HARDWARE"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Hardware_MakeButtonsChooseTheTexture_SpoilerAndWheelsThroughThePicker()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("HARDWARE");
            Assert.True(g.Shows("MAKE", "label"));
            // Make button 3 selects texture Make2, so button n picks Make(n−1), and the chosen
            // button shows the PaintShop.style0 image.
            g.Click("3");
            HardwarePicker hw = Game.Find<HardwarePicker>();
            Assert.Equal("Make2", hw.hwMaterial.mainTexture.name);
            Assert.Equal("PaintShop.style0", g.Control("3").image);
            g.Click("SPOILER");
            // The red slider at 0.5 gives (0.5, 0, 0), so only red changes from a spoiler colour
            // whose green and blue are 0.
            Slide(g, 0, 0.5f);
            g.Click("Apply");
            Assert.Equal(new Color(0.5f, 0, 0, 1), hw.spoilerMaterial.color);
            g.Click("WHEEL COLOR");
            // The green slider at 0 gives (0.5, 0, 0.5); only green changes.
            Slide(g, 1, 0);
            g.Click("Apply");
            Assert.Equal(new Color(0.5f, 0, 0.5f, 1), hw.wheelMaterial.color);
            g.Click("BACK");
            Assert.True(g.Shows("BASE COLOR"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Number_UpDownWrap_StyleCycles_CancelReverts_PlatesShowTheDigits()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("NUMBER");
            NumberPicker np = Game.Find<NumberPicker>();
            // PaintShop.style11 steps the number down from 0, wrapping to 109. PaintShop.style12
            // moves to the second style, labelled STYLE 2.
            g.Click("PaintShop.style11");
            g.Click("PaintShop.style12");
            Assert.Equal(109, np.myNumber);
            Assert.True(g.Shows("STYLE 2", "label"));
            // For 109 the first digit is visible with offset (0, 0.875) and the second digit's x
            // offset is 0.9. Together with the 7 case below, this ties the second digit's x offset
            // to a tenth of the units digit.
            NumberControl plate = np.NumberControl[0];
            Assert.True(plate.myDigits[0].renderer.enabled);
            Assert.Equal(new Vector2(0, 0.875f), plate.myDigits[0].renderer.material.mainTextureOffset);
            Assert.Equal(0.9f, plate.myDigits[1].renderer.material.mainTextureOffset.x, 3);
            // The number colour starts white, so green at 0 gives (1, 0, 1) on the plate.
            g.Click("COLOR");
            Slide(g, 1, 0);
            g.Click("Apply");
            Assert.Equal(new Color(1, 0, 1, 1), plate.myDigits[1].renderer.material.color);
            // CANCEL drops the whole session: number, style and colour go back to 0, 0 and white.
            g.Click("CANCEL");
            Assert.Equal(0, np.myNumber);
            Assert.Equal(0, np.styleIndex);
            Assert.Equal(Color.white, np.numColor);
            g.Click("NUMBER");
            // Seven steps up from 0 give 7. A single-digit number hides the first digit and shows
            // the second at offset (0.7, 0).
            for (int i = 0; i < 7; i++) g.Click("PaintShop.style10");
            g.Click("APPLY");
            Assert.Equal(7, np.myNumber);
            Assert.False(plate.myDigits[0].renderer.enabled);
            Assert.Equal(new Vector2(0.7f, 0), plate.myDigits[1].renderer.material.mainTextureOffset);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DriverName_KeyboardCutsAndSplitsTheName_CrewColours_CancelReverts()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("NAME");
            PScarName cn = Game.Find<PScarName>();
            // The text returned by the click records the on-screen keyboard opening.
            Assert.Contains("Keyboard open", g.Click("DRIVER NAME"));
            g.Run("type Bartholomew Montgomery Smithers");
            // The typed name is cut to 20 characters, and the space between words becomes a line
            // break: 11 letters, the break, then the first 8 letters of the second word.
            Assert.Equal("Bartholomew\nMontgome", cn.nameText.text);
            g.Click("HELMET");
            // HELMET shows the crewman and his first plane while its colour window is open; Apply
            // hides them again.
            Assert.True(cn.showCrew && cn.crewman.active && cn.crewPlanes[0].renderer.enabled);
            // Red at 0 on the gray helmet gives (0, 0.5, 0.5).
            Slide(g, 0, 0);
            g.Click("Apply");
            Assert.False(cn.showCrew);
            Assert.Equal(new Color(0, 0.5f, 0.5f, 1), cn.crewMaterials[0].color);
            // CANCEL on the name menu reverts both the name, to Driver, and the helmet, to gray.
            // Reopening the menu still shows Driver.
            g.Click("CANCEL");
            Assert.Equal("Driver", cn.nameText.text);
            Assert.Equal(Color.gray, cn.crewMaterials[0].color);
            g.Click("NAME");
            Assert.Equal("Driver", cn.nameText.text);
            g.Click("DRIVER NAME");
            g.Run("type Al Unser");
            g.Click("NAME COLOR");
            // Blue at 0 gives (1, 1, 0), so the name colour starts white.
            Slide(g, 2, 0);
            g.Click("Apply");
            // APPLY keeps a short name on one line and returns to the edit menu, which offers
            // SAVE.
            g.Click("APPLY");
            Assert.Equal("Al Unser", cn.nameText.text);
            Assert.Equal(new Color(1, 1, 0, 1), cn.nameMaterial.color);
            Assert.True(g.Shows("SAVE"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Decals_PickerAddsALayer_ItsControlsEditIt_CancelAndDeleteRemoveIt()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("DETAILS");
            g.Click("ADD GRAPHIC");
            // The failure message lists every drawn control, to show what was on screen.
            Assert.True(g.Shows("SHAPES") && g.Shows("LOGOS") && g.Shows("Shape 1", "label"), string.Join("; ", GUI.Drawn));
            // Stepping back from Shape 1 wraps to Shape 16.
            g.Click("PaintShop.style13");
            Assert.True(g.Shows("Shape 16", "label"));
            // Cancelling the picker adds no layer.
            g.Click("CANCEL");
            Assert.Equal(0, Game.Find<DetailsMenu>().layerCount);
            g.Click("ADD GRAPHIC");
            g.Click("PATTERNS");
            g.Click("PaintShop.style12");
            Assert.True(g.Shows("Pattern 1", "label"));
            g.Click("ADD");
            LayerControl layer = Layer(0);
            // The new layer's object is named after the chosen sticker.
            Assert.Equal("Pattern 1", layer.gameObject.name);
            g.Click("Pattern Options");
            Assert.True(g.Shows("Definition", "label") && g.Shows("Pattern Scale", "label") && g.Shows("Color"));
            // Rotation wraps at 360. After two +90 steps and one +45 step it reads 45, and −90
            // from 45 gives −45, which lands at 315.
            g.Click("Angle");
            g.Click("+90");
            g.Click("+90");
            g.Click("+45");
            Assert.Equal(45, layer.myRot);
            g.Click("-90");
            Assert.Equal(315, layer.myRot);
            g.Click("Size");
            // The size slider at half, Square, and a click at (300, 405) in the untitled editor
            // window leave the scale at (5, 5) with flip set.
            Slide(g, 0, 0.5f, "");
            g.Click("Square");
            g.Run("click 300 405");
            Assert.Equal(new Vector2(5, 5), layer.myScale);
            Assert.True(layer.flip);
            g.Click("Position");
            Slide(g, 0, 0, "");
            // Clicking 120 pixels above the Center control's centre leaves myPos.y equal to
            // myCenter.y.
            Vector2 center = g.Control("Center").center - new Vector2(0, 120);
            g.Run("click " + center.x + " " + center.y);
            Assert.Equal(layer.myCenter.y, layer.myPos.y);
            g.Click("DONE");
            // List entries read index+1, a line break and the layer name. PaintShop.style9 on the
            // selected entry asks to delete it by name.
            g.Click("1\nPattern 1");
            g.Click("PaintShop.style9");
            g.Run("wait 0.1");
            Assert.True(g.Shows("Delete Pattern 1?", "window"));
            g.Click("YES");
            Assert.False(g.Shows("1\nPattern 1"));
            g.Click("ADD GRAPHIC");
            g.Click("LOGOS");
            g.Click("ADD");
            g.Click("Decal Options");
            // Logo options draw no Color control, unlike the pattern options above.
            Assert.False(g.Shows("Color"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TextLayer_BadWordShowsForTwoSeconds_NameIsTheCutText()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("DETAILS");
            g.Click("ADD TEXT");
            LayerControl text = Layer(0);
            // A new text layer starts with TEXT.
            Assert.Equal("TEXT", text.myText);
            g.Click("Text Options");
            g.Click("EDIT TEXT");
            // A rejected word shows BAD WORD on the layer and its mesh for about two seconds: it
            // is still there 1 s in and cleared to empty 2.2 s in.
            g.Run("type you ass", "wait 1");
            Assert.Equal("BAD WORD", text.myText);
            Assert.Equal("BAD WORD", text.myTextMesh.text);
            g.Run("wait 1.2");
            Assert.Equal(string.Empty, text.myText);
            g.Click("EDIT TEXT");
            // Long text is cut to 20 characters on the mesh, and the camera's keylocked flag is
            // released after typing.
            g.Run("type Speedster Racing Team Ltd", "wait 0.1");
            Assert.False(Game.Find<PScamControl>().keylocked);
            g.Click("DONE");
            // The list label keeps 8 characters of the text plus an ellipsis.
            Assert.True(g.Shows("1\nSpeedste..."));
            Assert.Equal("Speedster Racing Tea", text.myTextMesh.text);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Save_WritesThePngsAndEverySetting_ThenTheSlotSaysEdit()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("DETAILS");
            g.Click("ADD TEXT");
            g.Click("DONE");
            g.Click("BACK");
            // The first SAVE opens a confirmation, and CANCEL returns to the edit menu. The second
            // SAVE pair confirms and shows SAVING... while writing.
            g.Click("SAVE");
            g.Click("CANCEL");
            Assert.True(g.Shows("BASE COLOR"));
            g.Click("SAVE");
            g.Click("SAVE");
            Assert.True(g.Shows("SAVING...", "label"));
            g.Run("wait 0.5");
            // Slot 0 gets three files, each checked only by its four-byte PNG signature.
            foreach (string f in new[] { "userCar_Complete_0.png", "buttonTexture_0.png", "userCrew_Complete_0.png" })
                Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Path.Combine(g.Documents, f)).Take(4));
            // Prefs hold the WIP flag, the crew update flag, the layer count, each layer's fields
            // under userCar_0.layerID_n, the driver name and the colour channels.
            Assert.Equal(1, PlayerPrefs.GetInt("userCar_0_isWIP"));
            Assert.Equal(1, PlayerPrefs.GetInt("UpdatedCrewTexture_0"));
            Assert.Equal(1, PlayerPrefs.GetInt("userCar_0.layerCount"));
            Assert.Equal("TEXT", PlayerPrefs.GetString("userCar_0.layerID_0.myText"));
            Assert.Equal("Driver", PlayerPrefs.GetString("userCar_0.nameString"));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("userCar_0.color.r"));
            Assert.True(g.Shows("CAR 1", "window") && g.Shows("EDIT"));
            // Slot 2 gets a hardware change that DISCARD CHANGES throws away: hwIndex is back to 0
            // and the slot still offers CREATE.
            g.Click("PaintShop.style12");
            g.Click("CREATE");
            g.Click("HARDWARE");
            g.Click("2");
            g.Click("BACK");
            g.Click("SAVE");
            g.Click("DISCARD CHANGES");
            g.Run("wait 0.2");
            Assert.Equal(0, Game.Find<HardwarePicker>().hwIndex);
            Assert.True(g.Shows("CAR 2", "window") && g.Shows("CREATE"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void SavedCar_JoinsMyCarsInTheMainMenu()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("NAME");
            g.Click("DRIVER NAME");
            g.Run("type Al Unser");
            g.Click("APPLY");
            g.Click("BASE COLOR");
            // The blue slider at 0.25 gives base (0.5, 0.5, 0.25), which the main menu later shows
            // as a text colour.
            Slide(g, 2, 0.25f);
            g.Click("Apply");
            g.Click("SAVE");
            g.Click("SAVE");
            g.Run("wait 0.5");
            g.Click("MAIN MENU");
            g.Run("wait 1");
            g.Click("My Cars");
            g.Run("wait 1");
            // After arrowLeft, the first two drawn labels are the saved driver name and #0.
            g.Click("arrowLeft");
            g.Run("wait 1");
            Assert.Equal(new[] { "Al Unser", "#0" }, GUI.Drawn.Where(c => c.kind == "label").Take(2).Select(c => c.text));
            // Custom style 4 of the menu skin carries the saved base colour.
            Assert.Equal(new Color(0.5f, 0.5f, 0.25f, 1), Game.Find<IRmenuControl>().skin.customStyles[4].normal.textColor);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void EditSavedCar_BringsBackItsSettingsAndLayers()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("BASE COLOR");
            // Every setting changed here is checked after reloading: base (0, 0.5, 0.5), button 4
            // for Make3, number and style both 1, the driver name, a moved logo and a text layer.
            Slide(g, 0, 0);
            g.Click("Apply");
            g.Click("HARDWARE");
            g.Click("4");
            g.Click("BACK");
            g.Click("NUMBER");
            g.Click("PaintShop.style10");
            g.Click("PaintShop.style12");
            g.Click("APPLY");
            g.Click("NAME");
            g.Click("DRIVER NAME");
            g.Run("type Jo Racer");
            g.Click("APPLY");
            g.Click("DETAILS");
            g.Click("ADD GRAPHIC");
            g.Click("LOGOS");
            g.Click("ADD");
            g.Click("Position");
            Slide(g, 0, 0.25f, "");
            g.Click("DONE");
            // Keeps the logo's height to compare after the reload.
            float y = Layer(0).myPos.y;
            g.Click("ADD TEXT");
            g.Click("DONE");
            g.Click("BACK");
            g.Click("SAVE");
            g.Click("SAVE");
            g.Run("wait 0.5");
            // Saving removes the layer objects from the scene, so EDIT has to rebuild them from
            // prefs.
            Assert.Null(Game.Find<LayerControl>());
            g.Click("EDIT");
            // Red at 0 on gray gave (0, 0.5, 0.5), and that is what EDIT restores.
            Assert.Equal(new Color(0, 0.5f, 0.5f, 1), Game.Find<PScarControl>().baseMaterial.color);
            Assert.Equal("Make3", Game.Find<HardwarePicker>().hwMaterial.mainTexture.name);
            NumberPicker np = Game.Find<NumberPicker>();
            Assert.Equal((1, 1), (np.myNumber, np.styleIndex));
            Assert.Equal("Jo Racer", Game.Find<PScarName>().nameText.text);
            g.Click("DETAILS");
            Assert.True(g.Shows("1\nLogo 1") && g.Shows("2\nTEXT"));
            Assert.Equal(y, Layer(0).myPos.y);
            Assert.True(Layer(1).isText);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StickerSheets_BuiltInSlots_RatingAndFacebookUnlocks()
        {
            // The Facebook unlock flag is set before the scene starts. The three built-in sheets
            // are stored in loadSheet_0 to loadSheet_2 in order.
            using var g = Shop(() => PlayerPrefs.SetInt("gotFBuploadDLC", 3));
            Assert.Equal(new[] { "SHAPES", "LOGOS", "PATTERNS" }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetString("loadSheet_" + i)));
            g.Click("CREATE");
            g.Click("DETAILS");
            // Rate PCT opens the app link, stores 4 in gotRatingDLC and is no longer drawn. The
            // picker then lists both unlocked packs.
            Assert.Contains("OpenURL: " + Game.Find<PSmenus>().appLink, g.Click("Rate PCT"));
            Assert.Equal(4, PlayerPrefs.GetInt("gotRatingDLC"));
            Assert.False(g.Shows("Rate PCT"));
            g.Click("ADD GRAPHIC");
            Assert.True(g.Shows("FACEBOOK PACK") && g.Shows("RATING PACK"));
            g.Click("FACEBOOK PACK");
            Assert.True(g.Shows("Friend 1", "label"));
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// Builds a zip at file holding an indexer JSON that names one sticker sheet and one number
        /// sheet, the sheet JSON with 16 entries per array, and two 4×4 PNGs.
        /// </summary>
        static void Bundle(string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Disposing the archive at the end of the method writes it out before the scene opens
            // the file.
            using var zip = ZipFile.Open(file, ZipArchiveMode.Create);
            void Add(string name, byte[] bytes) { using Stream s = zip.CreateEntry(name).Open(); s.Write(bytes); }
            // Lets JSON be written with single quotes. Every one becomes a double quote before
            // UTF-8 encoding, so values cannot contain apostrophes.
            void Json(string name, string json) { Add(name + ".json", Encoding.UTF8.GetBytes(json.Replace('\'', '"'))); }
            // Builds a 16-item JSON array of v, e.g. sixteen("true") gives true repeated 16 times
            // inside brackets.
            string sixteen(string v) { return "[" + string.Join(",", Enumerable.Repeat(v, 16)) + "]"; }
            Json("DPindexer", "{'DesignPackIndexer':{'packContent':['SpeedSheet','SpeedNumbers'],'contentType':['StickerSheet','NumberSheet']}}");
            Json("SpeedSheet", "{'StickerSheet':{'sheetName':'SPEED PACK','stickerName':" + sixteen("'Bolt'") + ",'stickerTexture':'SpeedArt','canColor':"
                + sixteen("true") + ",'repeatY':" + sixteen("false") + "}}");
            Add("SpeedArt.png", new Texture2D(4, 4).EncodeToPNG());
            Add("SpeedNumbers.png", new Texture2D(4, 4).EncodeToPNG());
        }

        [Fact]
        public void DesignPack_AddsItsSheetsInTheirSavedSlots_MainMenuUnloadsIt()
        {
            using var g = Shop(() =>
            {
                // Puts the pack in the design-pack folder and registers its file name, without
                // extension, under DLC_0.
                Bundle(Path.Combine(Player.Host.DocumentsFolder, "PCT_DesignPacks", "Speed.unity3d"));
                PlayerPrefs.SetString("DLC_0", "Speed");
            });
            // Runs the checks twice, the second time after starting the scene again, so the sheet
            // slot saved on the first run is used again.
            for (int start = 0; start < 2; start++)
            {
                if (start == 1) g.Start("PaintShop").Run("wait 0.2");
                DetailPicker dp = Game.Find<DetailPicker>();
                // The pack's sheet follows the three built-ins at index 3, giving 4 sheets, and
                // its slot is stored under the sheet name and loadSheet_3.
                Assert.Equal("SPEED PACK", dp.StickerSheet[3].sheetName);
                Assert.Equal(4, dp.sheetCount);
                Assert.Equal((3, "SPEED PACK"), (PlayerPrefs.GetInt("SPEED PACK"), PlayerPrefs.GetString("loadSheet_3")));
                NumberPicker np = Game.Find<NumberPicker>();
                // The number sheet becomes the third set, so styles grow from 16 to 24 at 8 a
                // sheet.
                Assert.Equal("SpeedNumbers", np.setSheet[2].name);
                Assert.Equal(24, np.styleCount);
            }
            // Keeps the bundle to check that leaving for the main menu unloads it.
            AssetBundle pack = Game.Find<IAPloader>().loadedBundles[0];
            g.Click("MAIN MENU");
            g.Run("wait 0.1");
            Assert.True(pack.unloaded);
            Assert.Equal("MainMenu", Engine.LoadedLevel);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Camera_DragTurnsAndTiltsWithinBounds_ModesFrameTheirPart_AutoZoomSaved()
        {
            using var g = Shop();
            PScamControl cam = Game.Find<PScamControl>();
            // A 100-pixel leftward drag at y 300 leaves carTarget.y at 70.
            g.Run("drag 600 300 500 300");
            Assert.Equal(70, cam.carTarget.y, 1);
            // Vertical drags tilt the camera, and camTarget.x stays between 10 and 80 whichever
            // way the drag goes.
            g.Run("drag 480 100 480 400");
            Assert.Equal(10, cam.camTarget.x);
            g.Run("drag 480 400 480 100");
            Assert.Equal(80, cam.camTarget.x);
            // A drag along y 600 leaves the car's turn unchanged.
            g.Run("drag 480 600 100 600");
            Assert.Equal(70, cam.carTarget.y, 1);
            g.Run("drag 500 300 400 600"); // leaves the area after 8 of its 10 steps: only those turn the car
            Assert.Equal(150, cam.carTarget.y, 1);
            // Disabling deletes the AutoZoom key and turns zoom off; enabling stores 1.
            g.Click("Disable\nAuto\nZoom");
            Assert.False(PlayerPrefs.HasKey("AutoZoom") || cam.zoomEnabled);
            g.Click("Enable\nAuto\nZoom");
            Assert.Equal(1, PlayerPrefs.GetInt("AutoZoom"));
            g.Click("CREATE");
            g.Click("NUMBER");
            // With auto zoom on, two seconds after NUMBER opens, the camera sits at a fixed
            // position, compared to two decimals.
            g.Run("wait 2");
            Vector3 p = cam.camTransform.position;
            Assert.Equal((2.6f, -1.13f, -6.69f), ((float)Math.Round(p.x, 2), (float)Math.Round(p.y, 2), (float)Math.Round(p.z, 2)));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Sponsors_PreviewShowsTheSavedScheme_CopyTakesTheFirstEmptySlot()
        {
            // Seeds scheme 0 before start. The PNG is written after the game exists, so
            // GetSchemeNames is called again before the preview is checked.
            using var g = Shop(() => PlayerPrefs.SetString("scheme_0_name", "Red"));
            Png(Path.Combine(g.Documents, "sponsorScheme_Red.png"));
            SponsorsMenu s = Game.Find<SponsorsMenu>();
            s.GetSchemeNames();
            g.Run("wait 0.1");
            Assert.True(s.schemePlane.renderer.enabled);
            // Copying adds the Copy suffix in the first empty slot, 1, and fills no further slot.
            s.CopyScheme();
            Assert.Equal("Red Copy", PlayerPrefs.GetString("scheme_1_name"));
            Assert.False(PlayerPrefs.HasKey("scheme_2_name"));
            // Keeps the old preview texture for a check with Unity's overloaded ==, which reports
            // a destroyed object as null.
            Texture red = s.schemeMaterial.mainTexture;
            s.ShowScheme(2);
            g.Run("wait 0.1");
            Assert.True(red == null); // the preview shown before is destroyed
        }

        [Fact]
        public void Tips_ShowForTenSeconds_ThenTheNextWrapping_HideTipsSaved()
        {
            using var g = Shop();
            string[] tips = Game.Find<PSmenus>().tipString;
            // Timeline: tip 1 at 10 s, no tip at 20 s, tip 2 at 25.5 s, and tip 0 again at 55.5 s
            // once the list wraps.
            g.Run("wait 10");
            Assert.Equal("Tip: " + tips[1], Label("Tip: "));
            g.Run("wait 10");
            Assert.False(g.Shows("Tip: " + tips[1], "label"));
            g.Run("wait 5.5");
            Assert.Equal("Tip: " + tips[2], Label("Tip: "));
            g.Run("wait 30");
            Assert.Equal("Tip: " + tips[0], Label("Tip: "));
            // Hide Tips stores 0 in tipsOn and stops every tip label from being drawn; Show Tips
            // stores 1.
            g.Click("Hide Tips");
            Assert.Equal(0, PlayerPrefs.GetInt("tipsOn"));
            Assert.False(GUI.Drawn.Any(c => c.text.StartsWith("Tip: ")));
            g.Click("Show Tips");
            Assert.Equal(1, PlayerPrefs.GetInt("tipsOn"));
        }

        // The rules the jobs rest on.

        [Theory]
        [InlineData("Speedy", "Speedy")]
        [InlineData("Bartholomew Montgomery", "Bartholomew\nMontgomery")]
        [InlineData("Al B Unser Jr", "Al B\nUnser Jr")]
        [InlineData("Jo Montgomery Burns", "Jo\nMontgomery Burns")]
        [InlineData("Jo\nMontgomery", "Jo\nMontgomery")]
        [InlineData("Abcdefghijklm", "Abcdefghijklm")]
        [InlineData("Abcdefghijklmnop", "Abcdefghijkl-\nmnop")]
        public void FormatName_SplitsAtASpaceNearTheMiddle_OrHyphenatesLongWords(string name, string shown)
        {
            using var g = Shop();
            // Names split at the space nearest the middle, and a name already holding a break is
            // left as is. A 13-letter word stays whole; a 16-letter word breaks after 12 letters
            // with a hyphen.
            Assert.Equal(shown, Game.Find<PScarName>().FormatName(name));
        }

        [Theory]
        [InlineData(110, 0)]
        [InlineData(-1, 109)]
        [InlineData(55, 55)]
        public void Number_WrapsOver0To109(int to, int number)
        {
            using var g = Shop();
            NumberPicker np = Game.Find<NumberPicker>();
            // ChangeNumber wraps over 0 to 109: 110 goes to 0 and −1 goes to 109.
            np.ChangeNumber(to);
            Assert.Equal(number, np.myNumber);
        }

        [Theory]
        [InlineData(16, 0, 0)]
        [InlineData(-1, 15, 1)]
        [InlineData(8, 8, 1)]
        public void Style_WrapsOverTheLoadedSheets_EightASheet(int to, int style, int sheet)
        {
            using var g = Shop();
            NumberPicker np = Game.Find<NumberPicker>();
            // Styles wrap over the two built-in sheets of 8: 16 goes to 0 on sheet 0, −1 to 15 on
            // sheet 1, and 8 is the first style of sheet 1.
            np.ChangeStyle(to);
            Assert.Equal((style, "Numbers" + sheet), (np.styleIndex, np.numMaterial.mainTexture.name));
        }

        [Theory]
        [InlineData("ass", true)]
        [InlineData("Ass Kicker", true)]
        [InlineData("kick ass", true)]
        [InlineData("big ass car", true)]
        [InlineData("motherfucker", true)]
        [InlineData("Bass Master", false)]
        [InlineData("class act", false)]
        [InlineData("hello world", false)]
        public void ProfanityCheck_RejectsAWordAloneAtTheStartOrEnd_NotInsideAnother(string text, bool bad)
        {
            using var g = Shop();
            // A word matches on its own at the start, middle or end in any case, but not inside a
            // longer word.
            Assert.Equal(bad, Game.Find<ProfanityCheck>().CheckString(text));
        }

        [Theory]
        [InlineData(false, 10, "Without a painting room, you can only add 10 layers")]
        [InlineData(true, 40, "Sorry.  You can only add 40 layers")]
        public void LayerLimit_TenWithoutThePaintRoom_FortyWithIt(bool room, int max, string says)
        {
            // The paint room key raises the cap from 10 layers to 40.
            using var g = Shop(() => { if (room) PlayerPrefs.SetInt("pitcrewtitans.paintshop.AdvancedPaintRoom", 1); });
            g.Click("CREATE");
            g.Click("DETAILS");
            DetailsMenu dm = Game.Find<DetailsMenu>();
            // Adds max−1 text layers directly, so that the last one goes through the menu.
            for (int i = 0; i < max - 1; i++) dm.AddTextLayer(false, 0, 0, dm.layerCount);
            // Closes the detail control before checking that ADD TEXT is still drawn.
            Game.Find<DetailControl>().HideControl();
            g.Run("wait 0.1");
            Assert.True(g.Shows("ADD TEXT"));
            g.Click("ADD TEXT");
            g.Click("DONE");
            Assert.Equal(max, dm.layerCount);
            // At the cap the menu shows AT MAX in place of ADD TEXT.
            Assert.True(g.Shows("AT MAX", "label") && !g.Shows("ADD TEXT"));
            // Scrolls the list back to the top so that the first entry is drawn for the click.
            dm.scrollPos = Vector2.zero;
            g.Run("wait 0.1");
            g.Click("1\nTEXT");
            // Copying at the cap opens Layer Max Reached!, and Label finds its message by the
            // first five characters.
            g.Click("COPY");
            g.Run("wait 0.1");
            Assert.True(g.Shows("Layer Max Reached!", "window"));
            Assert.StartsWith(says, Label(says.Substring(0, 5)));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void CopyAndMirror_MakeTheNextLayer_MirrorOnTheOtherSideFlipped()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("DETAILS");
            g.Click("ADD TEXT");
            g.Click("DONE");
            g.Click("ADD GRAPHIC");
            g.Click("ADD");
            g.Click("Position");
            Slide(g, 0, 0.25f, "");
            g.Click("DONE");
            LayerControl shape = Layer(1);
            // side is the shape's offset from the centre height. Mirror places the new layer at
            // centre minus side, e.g. centre 0 and side 1.2 give −1.2.
            float side = shape.myPos.y - shape.myCenter.y;
            g.Click("2\nShape 1");
            // Copy adds the next layer at the same position.
            g.Click("COPY");
            g.Click("Copy");
            Assert.Equal(shape.myPos, Layer(2).myPos);
            g.Click("2\nShape 1");
            g.Click("COPY");
            g.Click("Mirror");
            // Mirror keeps the original at index 1 and puts the mirror at index 2 with the same x
            // and name, flipped, for 4 layers in all.
            Assert.Same(shape, Layer(1));
            LayerControl mirror = Layer(2);
            Assert.Equal(shape.myCenter.y - side, mirror.myPos.y, 4);
            Assert.Equal((shape.myPos.x, true, "Shape 1"), (mirror.myPos.x, mirror.flip, mirror.gameObject.name));
            Assert.Equal(2, mirror.layerID);
            Assert.Equal(4, Game.Find<DetailsMenu>().layerCount);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void LayerMoves_UpAndDownSwapWithTheNeighbour()
        {
            using var g = Shop();
            g.Click("CREATE");
            g.Click("DETAILS");
            foreach (string sheet in new[] { "SHAPES", "LOGOS", "PATTERNS" })
            {
                g.Click("ADD GRAPHIC");
                g.Click(sheet);
                g.Click("ADD");
                g.Click("DONE");
            }
            // PaintShop.style10 moves the selected layer up one place, swapping list entries 3 and
            // 2 and their layerIDs.
            g.Click("3\nPattern 1");
            g.Click("PaintShop.style10");
            Assert.True(g.Shows("2\nPattern 1") && g.Shows("3\nLogo 1"));
            Assert.Equal((1, 2), (Layer(1).layerID, Layer(2).layerID));
            g.Click("1\nShape 1");
            // PaintShop.style11 moves it down one place, and the selection follows it to index 1.
            g.Click("PaintShop.style11");
            Assert.True(g.Shows("1\nPattern 1") && g.Shows("2\nShape 1"));
            Assert.Equal(1, Game.Find<DetailsMenu>().layerIndex);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Layer_SaveAndLoadRoundTrip_KeepsEveryProperty()
        {
            using var g = Shop();
            DetailsMenu dm = Game.Find<DetailsMenu>();
            // Adds a layer directly, sets every saved field, saves it as layer 0 of slot 4, then
            // loads that slot with a layer count of 1.
            dm.AddLayer(true, 0, 0, 0);
            LayerControl saved = Layer(0);
            saved.SetMesh(2, 5, true);
            saved.myPos = new Vector2(1.5f, 4);
            saved.myScale = new Vector2(2, 3);
            saved.myRot = 135;
            saved.myColor = new Color(0.2f, 0.4f, 0.6f, 1);
            saved.patDef = 0.7f;
            saved.patSize = 1.3f;
            saved.flip = true;
            saved.SaveLayerForWIP(4, 0);
            PlayerPrefs.SetInt("userCar_4.layerCount", 1);
            // LoadLayers builds new objects rather than reusing the saved one.
            dm.LoadLayers(4);
            g.Run("wait 0.1");
            LayerControl loaded = Layer(0);
            Assert.NotSame(saved, loaded);
            Assert.Equal((saved.myPos, saved.myScale, saved.myRot, saved.flip), (loaded.myPos, loaded.myScale, loaded.myRot, loaded.flip));
            // Sticker 5 on sheet 2 loads as a pattern named Pattern 6, the name counting from 1.
            Assert.Equal((2, 5, "Pattern 6", true), (loaded.sheetID, loaded.stickerID, loaded.gameObject.name, loaded.isPattern));
            Assert.Equal((0.7f, 1.3f), (loaded.patDef, loaded.patSize));
            // The loaded colour's alpha comes back as the patDef value, 0.7.
            Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.7f), loaded.myColor);
            // Stored position (1.5, 4) maps to world position (1.5, −8, 4).
            Assert.Equal(new Vector3(1.5f, -8, 4), loaded.transform.position);
            Assert.Empty(Engine.Errors);
        }
    }
}
