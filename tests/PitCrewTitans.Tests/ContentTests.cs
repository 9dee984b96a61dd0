/*
 * Each test gets its own temporary folder, served by a StaticServer on loopback, and http_proxy
 * points at that server, so the game's web requests are answered from files that Put writes under
 * HOST/PATH. This is the same layout the server uses to look up a request's absolute URL. Tests
 * start MainMenu through Game, click and wait, then check drawn controls, opened URLs, prefs and
 * documents-folder files. A file the folder lacks comes back as 404, and the tests expect that
 * error to be printed. xUnit builds a new instance for each test, so the constructor and Dispose
 * bracket every test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ContentServer;
using UnityEngine;
using Xunit;

namespace PitCrewTitans.Tests
{
    /// <summary>Content from the stand-in content server (on loopback, reached through http_proxy) and from the documents folder.</summary>
    public sealed class ContentTests : IDisposable
    {
        /// <summary>
        /// URL prefixes that Put turns into paths under the served folder once the scheme is cut
        /// off; the tests append file names to them.
        /// </summary>
        const string About = "http://assets.example/thundergunPCT/PCTassets/About/";
        const string Brand1 = "http://www.brandsite.example/productPCT/PCTassets/Brand1/";
        /// <summary>
        /// Ends partway through a file name: tests add the car number and extension, as in Cars +
        /// "2.png".
        /// </summary>
        const string Cars = "http://downloads.example/PCT_ELBETIA_Cars/Car_ELBETIA_";
        const string Packs = "http://downloads.example/PCT_DesignPacks/";

        /// <summary>
        /// A GUID in the name keeps each test instance's files apart.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "pct-content-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read when the field is initialised, before the constructor overrides it, so Dispose can
        /// restore it; if it was unset, restoring null removes the variable again.
        /// </summary>
        readonly string oldProxy = Environment.GetEnvironmentVariable("http_proxy");
        readonly StaticServer server;

        public ContentTests()
        {
            Directory.CreateDirectory(folder);
            // With the default port 0 the server takes a free port, and Url reports it.
            server = new StaticServer(folder);
            // Set only after the server is listening, so Url already holds the real port.
            Environment.SetEnvironmentVariable("http_proxy", server.Url);
        }

        public void Dispose()
        {
            // The server is stopped before the folder is deleted, then the recursive delete
            // removes every file the test wrote.
            server.Dispose();
            Environment.SetEnvironmentVariable("http_proxy", oldProxy);
            Directory.Delete(folder, true);
        }

        void Put(string url, byte[] data)
        {
            // Drops the scheme so the host becomes the first folder, matching StaticServer's
            // FOLDER/HOST/PATH lookup.
            string path = Path.Combine(folder, url.Substring("http://".Length));
            // Makes every missing parent folder, since URLs here are several levels deep.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        void Put(string url, string text) { Put(url, Encoding.UTF8.GetBytes(text)); }

        /// <summary>
        /// Writes one colour into all four pixels of a 2×2 texture: i%2 and i/2 visit (0,0), (1,0),
        /// (0,1) and (1,1).
        /// </summary>
        static byte[] Png(Color c)
        {
            var t = new Texture2D(2, 2);
            for (int i = 0; i < 4; i++) t.SetPixel(i % 2, i / 2, c);
            return t.EncodeToPNG();
        }

        /// <summary>
        /// Builds a zip with one entry, name + ".png", holding a red PNG; leaveOpen keeps the
        /// MemoryStream usable after the archive is disposed, and the bytes are only taken once
        /// that dispose has written the archive out.
        /// </summary>
        static byte[] Bundle(string name)
        {
            var m = new MemoryStream();
            using (var zip = new System.IO.Compression.ZipArchive(m, System.IO.Compression.ZipArchiveMode.Create, true))
                using (Stream s = zip.CreateEntry(name + ".png").Open()) s.Write(Png(Color.red));
            return m.ToArray();
        }

        /// <summary>
        /// The description uses "Name:", "About:" and "Link:" lines, and the tests expect those
        /// values in the about box.
        /// </summary>
        void PutAbout()
        {
            Put(About + "logo_link.png", Png(new Color(0, 0, 1, 1)));
            Put(About + "desc.html", "Name: Thundergun Studios\nAbout: We make racing games.\nLink: http://www.thundergun.example/");
        }

        /// <summary>
        /// True when any window was drawn in the last frame.
        /// </summary>
        static bool WindowShown { get { return GUI.Drawn.Any(d => d.kind == "window"); } }

        /// <summary>
        /// Both buttons are expected to open the same about box.
        /// </summary>
        [Theory]
        [InlineData("fifty")]
        [InlineData("irr")]
        public void AboutBoxShowsTheFetchedNameAndTextItsLogoOpensTheLinkAndDoneClosesIt(string button)
        {
            PutAbout();
            using var g = new Game().Start("MainMenu");
            g.Click(button);
            // Gives the downloads time to finish before the labels are checked.
            g.Run("wait 0.2");
            Assert.True(g.Shows("Thundergun Studios", "label"));
            Assert.True(g.Shows("We make racing games.", "label"));
            g.Click("logo_link");
            // Last because OpenedURLs accumulates; Game's constructor clears it, so earlier tests
            // do not leak in.
            Assert.Equal("http://www.thundergun.example/", Application.OpenedURLs.Last());
            g.Click("done");
            Assert.False(WindowShown);
            // Once the window closes, the button that opened it must be drawn again.
            Assert.True(g.Shows(button));
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData("logo_link.png")]
        [InlineData("desc.html")]
        public void AboutBoxWithAMissingFileShowsNothingAndPrintsTheError(string missing)
        {
            PutAbout();
            // Deletes one of the two files after PutAbout, so the server answers 404 for just that
            // one.
            File.Delete(Path.Combine(folder, "assets.example/thundergunPCT/PCTassets/About", missing));
            using var g = new Game().Start("MainMenu");
            // Joins the output of the click and of the wait, since the error may be printed in
            // either.
            string printed = g.Click("fifty") + g.Run("wait 0.2");
            Assert.Contains("error: 404 Not Found", printed);
            Assert.False(WindowShown);
            Assert.True(g.Shows("fifty"));
        }

        [Fact]
        public void WithNoNetworkNeitherTheAboutBoxNorTheBrandInfoIsFetched()
        {
            PutAbout();
            Put(Brand1 + "logo_link.png", Png(new Color(0, 1, 0, 1)));
            Put(Brand1 + "desc.html", "Name: Falcon Oil\nAbout: Oil for champions.\nLink: http://www.falconoil.example/");
            using var g = new Game();
            // Set after Game's constructor, which resets reachability, and before Start, so the
            // scene starts offline.
            Application.internetReachability = NetworkReachability.NotReachable;
            g.Start("MainMenu");
            string printed = g.Click("fifty") + g.Run("wait 0.2");
            Assert.False(WindowShown);
            Assert.DoesNotContain("error", printed);
            g.Click("My Cars");
            g.Run("wait 1");
            // The car's label still shows offline, but no fetched logo or brand name.
            Assert.True(g.Shows("Falcon Racing", "label"));
            Assert.False(g.Shows("logo_link") || g.Shows("Falcon Oil", "label"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ABuiltInCarShowsItsBrandLogoNameAndTextAndTheLogoOpensTheLinkOnlyWithANetwork()
        {
            Put(Brand1 + "logo_link.png", Png(new Color(0, 1, 0, 1)));
            Put(Brand1 + "desc.html", "Name: Falcon Oil\nAbout: Oil for champions.\nLink: http://www.falconoil.example/");
            using var g = new Game().Start("MainMenu");
            g.Click("My Cars");
            g.Run("wait 1");
            Assert.True(g.Shows("Falcon Racing", "label"));
            Assert.True(g.Shows("Falcon Oil", "label"));
            Assert.True(g.Shows("Oil for champions.", "label"));
            g.Click("logo_link");
            Assert.Equal(new[] { "http://www.falconoil.example/" }, Application.OpenedURLs);
            // The second click, made after the Player's "net off" command, must not add a URL.
            g.Run("net off");
            g.Click("logo_link");
            Assert.Single(Application.OpenedURLs);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ABrandDescriptionWithoutNameClearsNameTextAndLink()
        {
            Put(Brand1 + "logo_link.png", Png(new Color(0, 1, 0, 1)));
            // The first line has no "Name:" prefix, and the test expects name, text and link all
            // to be empty.
            Put(Brand1 + "desc.html", "Falcon Oil\nAbout: Oil for champions.\nLink: http://www.falconoil.example/");
            using var g = new Game().Start("MainMenu");
            g.Click("My Cars");
            g.Run("wait 1");
            IRbrandInfo brand = Game.Find<IRbrandInfo>();
            Assert.Equal(new[] { "", "", "" }, new[] { brand.brandName, brand.brandText, brand.brandLink });
            Assert.False(g.Shows("Oil for champions.", "label"));
        }

        [Fact]
        public void SavedCustomCarsJoinTheCarouselWithTheirNameNumberColourAndCrew()
        {
            using var g = new Game();
            // Cars 0 to 2 are marked in prefs, but only 0 and 2 get a finished PNG in the
            // documents folder.
            foreach (int n in new[] { 0, 1, 2 }) PlayerPrefs.SetInt("userCar_" + n + "_isWIP", 1);
            PlayerPrefs.SetString("userCar_0.nameString", "Speedy\nGonzales");
            // The test expects number 105 to be shown as the label "#05", and the newline in the
            // name as a space.
            PlayerPrefs.SetInt("userCar_0.myNumber", 105);
            PlayerPrefs.SetFloat("userCar_0.color.r", 0.5f);
            PlayerPrefs.SetFloat("userCar_0.color.g", 0.25f);
            PlayerPrefs.SetFloat("userCar_0.color.b", 1);
            // Only car 2 gets a crew picture, so car 0 is expected to show "defaultCrew".
            PlayerPrefs.SetInt("UpdatedCrewTexture_2", 1);
            File.WriteAllBytes(Path.Combine(g.Documents, "userCar_Complete_0.png"), Png(Color.red));
            File.WriteAllBytes(Path.Combine(g.Documents, "userCar_Complete_2.png"), Png(Color.red));
            File.WriteAllBytes(Path.Combine(g.Documents, "userCrew_Complete_2.png"), Png(new Color(0, 1, 0, 1)));
            g.Start("MainMenu");
            IRmenuControl menu = Game.Find<IRmenuControl>();
            g.Click("My Cars");
            g.Run("wait 1");
            Assert.Equal(8, menu.totalCarCount); // six teams, cars 0 and 2; car 1 has no file
            // Going left from the first car reaches custom car 2 first, then custom car 0.
            g.Click("arrowLeft");
            g.Run("wait 1");
            Assert.True(g.Shows("Custom 2", "label"));
            Assert.Equal("userCrew_Complete_2", menu.crewMaterial.mainTexture.name);
            g.Click("arrowLeft");
            g.Run("wait 1");
            Assert.True(g.Shows("Speedy Gonzales", "label"));
            Assert.True(g.Shows("#05", "label"));
            // The stored RGB is expected in style 4's text colour with alpha 1.
            Assert.Equal(new Color(0.5f, 0.25f, 1, 1), menu.skin.customStyles[4].normal.textColor);
            Assert.Equal("userCar_Complete_0", menu.carsMaterials[0].mainTexture.name);
            Assert.Equal(Color.red, ((Texture2D)menu.carsMaterials[0].mainTexture).GetPixel(1, 1));
            Assert.Equal("defaultCrew", menu.crewMaterial.mainTexture.name);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void SponsorCarsAreDownloadedOnTheFirstLaunchAndAFailedDownloadWritesNothing()
        {
            // Only cars 2 and 5 are on the server, so the other download is expected to fail with
            // 404.
            Put(Cars + "2.png", Png(Color.red));
            Put(Cars + "5.png", Png(new Color(0, 0, 1, 1)));
            using var g = new Game().Start("MainMenu");
            string printed = g.Run("wait 0.5");
            Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("hasCar2"), PlayerPrefs.GetInt("hasCar22") });
            var car = new Texture2D(1, 1);
            Assert.True(car.LoadImage(File.ReadAllBytes(Path.Combine(g.Documents, "elbetia_Car_2.png"))));
            Assert.Equal(Color.red, car.GetPixel(0, 0));
            Assert.Equal(2, PlayerPrefs.GetInt("userPref"));
            Assert.Contains("404 Not Found", printed);
            // The failed download must leave no file in the documents folder.
            Assert.False(File.Exists(Path.Combine(g.Documents, "elbetia_Car_22.png")));
            // A second start with car 5 already flagged and present in documents must not download
            // it again.
            PlayerPrefs.SetInt("hasCar5", 1);
            File.WriteAllBytes(Path.Combine(g.Documents, "elbetia_Car_5.png"), Png(new Color(0, 1, 0, 1)));
            Assert.DoesNotContain("Downloading: 5", g.Start("MainMenu").Run("wait 0.5"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ADesignPackIsDownloadedIntoTheMadePacksFolder()
        {
            // The downloaded file must match these bytes exactly.
            byte[] flames = Bundle("flames");
            Put(Packs + "flames.unity3d", flames);
            using var g = new Game();
            PlayerPrefs.SetString("DLC_0", "flames");
            g.Start("MainMenu").Run("wait 0.5");
            Assert.Equal(flames, File.ReadAllBytes(Path.Combine(g.Documents, "PCT_DesignPacks", "flames.unity3d")));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void APackThatIsStoredMissingOrNoBundleIsNotStoredAndTheServersErrorIsPrinted()
        {
            // The first pack is HTML rather than a zip, "missing" is not on the server, and
            // "stored" already exists locally with different content.
            Put(Packs + "notapack.unity3d", "<html>not a bundle</html>");
            Put(Packs + "stored.unity3d", Bundle("stored"));
            using var g = new Game();
            Directory.CreateDirectory(Path.Combine(g.Documents, "PCT_DesignPacks"));
            File.WriteAllText(Path.Combine(g.Documents, "PCT_DesignPacks", "stored.unity3d"), "kept");
            PlayerPrefs.SetString("DLC_0", "notapack");
            PlayerPrefs.SetString("DLC_1", "missing");
            PlayerPrefs.SetString("DLC_2", "stored");
            string printed = g.Run() + g.Start("MainMenu").Run("wait 0.5");
            Assert.Contains("!!!!!!!!!!!!!!Server:  404 Not Found", printed);
            // Only the file that was already stored remains, and its content is unchanged.
            Assert.Equal(new[] { "stored.unity3d" }, Directory.GetFiles(Path.Combine(g.Documents, "PCT_DesignPacks")).Select(Path.GetFileName));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(g.Documents, "PCT_DesignPacks", "stored.unity3d")));
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// The test expects slot 0 with no sheets, slot 3 with sheets 0 to 2 set, and slot 0 again
        /// with 20 set.
        /// </summary>
        [Theory]
        [InlineData(0, 0)]
        [InlineData(3, 3)]
        [InlineData(20, 0)]
        public void CheckLoadSheetsAnswersTheFirstFreeSheetSlot(int sheets, int expected)
        {
            using var g = new Game();
            for (int i = 0; i < sheets; i++) PlayerPrefs.SetString("loadSheet_" + i, "sheet" + i);
            g.Start("MainMenu");
            Assert.Equal(expected, Game.Find<IAPdownload>().CheckLoadSheets());
        }

        [Fact]
        public void CheckHasDLCAnswersWhetherAPackIsNamedByADLCPref()
        {
            using var g = new Game();
            // The pack is named in a DLC pref with a non-zero index, so the check must look past
            // DLC_0.
            PlayerPrefs.SetString("DLC_7", "flames");
            g.Start("MainMenu");
            IAPdownload packs = Game.Find<IAPdownload>();
            Assert.True(packs.CheckHasDLC("flames"));
            Assert.False(packs.CheckHasDLC("stripes"));
        }
    }
}
