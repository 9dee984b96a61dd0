/*
 * Drives the Player's MainMenu scene through a Game harness, clicking controls by name or by
 * screen point, advancing time with "wait" steps and then checking PlayerPrefs, the loaded level
 * and what the GUI drew. Most tests build their game with Menu, which seeds PlayerPrefs before the
 * scene starts so the menu reads those values as it loads. The tests cover the first-time car
 * choice, pit modes, car browsing with wrap-around, options, reset, credits, standings, navigation
 * home, two formatting helpers and the rating prompt. Rating tests share Prompting, which puts the
 * prompt on the point of showing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PitCrewTitans.Tests
{
    /// <summary>The game's start and its main menu, played through the Player's MainMenu scene.</summary>
    public class MainMenuTests
    {
        /// <summary>
        /// The prefs callback runs after the Game is created and before "MainMenu" starts, so
        /// whatever it sets is already in place when the menu first loads; one "wait 1" then lets
        /// the menu draw before the test clicks anything.
        /// </summary>
        static Game Menu(Action prefs = null)
        {
            var g = new Game();
            prefs?.Invoke();
            g.Start("MainMenu").Run("wait 1");
            return g;
        }

        /// <summary>
        /// Returns the text of the index-th label drawn, counting only controls of kind "label";
        /// ElementAt throws if fewer labels were drawn.
        /// </summary>
        static string Label(int index) { return GUI.Drawn.Where(c => c.kind == "label").ElementAt(index).text; }

        [Fact]
        public void Start_LaunchLoadsTheMainMenuWithItsButtons()
        {
            using var g = new Game().Start("Launch");
            g.Run("wait 1");
            Assert.Equal("MainMenu", Engine.LoadedLevel);
            // Launching from "Launch" must end on MainMenu with these controls drawn and the
            // Tutorial flag at 1.
            foreach (string button in new[] { "My Cars", "Options", "Standings", "menuSkin.style0" }) g.Control(button);
            g.Control("logo", "texture");
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void StartButton_FirstTimeChoosesACarThenOpensTheRaceMenu()
        {
            using var g = Menu();
            // With no car chosen yet, the start button sets carSelected to 1 and shows the team
            // heading; style6 then returns, and a second start press reaches the mode heading.
            g.Click("menuSkin.style0");
            g.Run("wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("carSelected"));
            g.Control("headingChooseTeam", "texture");
            g.Click("menuSkin.style6");
            g.Run("wait 1");
            g.Click("menuSkin.style0");
            g.Run("wait 1");
            g.Control("headingChooseMode", "texture");
        }

        [Fact]
        public void RaceMenu_ModesSetThePitTotalAndGoLoadsThePit()
        {
            // Leftover round times and a pit count of 2 are seeded so the test can see the Go
            // button clear them.
            using var g = Menu(() =>
            {
                PlayerPrefs.SetInt("carSelected", 1);
                PlayerPrefs.SetFloat("roundTimes0", 31);
                PlayerPrefs.SetFloat("roundTimes_S4", 32);
                PlayerPrefs.SetInt("pitCount", 2);
            });
            g.Click("menuSkin.style0");
            g.Run("wait 1");
            g.Click("threePit");
            // Each mode button writes its own pit count at once: three, five, then single gives 3,
            // 5, 1.
            Assert.Equal(3, PlayerPrefs.GetInt("pitTotal"));
            g.Click("fivePit");
            Assert.Equal(5, PlayerPrefs.GetInt("pitTotal"));
            g.Control("fivePitOn");
            g.Click("singlePit");
            Assert.Equal(1, PlayerPrefs.GetInt("pitTotal"));
            g.Click("menuSkin.style3");
            Assert.Equal("Level_Arcade", Engine.LoadedLevel);
            // Loading the pit must reset pitCount to 0 and delete the saved round times.
            Assert.Equal(0, PlayerPrefs.GetInt("pitCount"));
            Assert.False(PlayerPrefs.HasKey("roundTimes0") || PlayerPrefs.HasKey("roundTimes_S4"));
        }

        [Fact]
        public void RaceMenu_TheCarAndCrewChosenInMyCarsAreTheOnesInThePit()
        {
            using var g = Menu(() =>
            {
                PlayerPrefs.SetInt("carSelected", 1);
                PlayerPrefs.SetInt("userCar_0_isWIP", 1);
                PlayerPrefs.SetInt("UpdatedCrewTexture_0", 1);
                // A 4x4 PNG is written under both file names so the custom car and crew have
                // textures to load.
                foreach (string file in new[] { "userCar_Complete_0.png", "userCrew_Complete_0.png" })
                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(Player.Host.DocumentsFolder, file), new Texture2D(4, 4).EncodeToPNG());
            });
            // Opens My Cars, presses the arrow the given number of times, races, presses Go and
            // returns the "show" dump of the pit scene.
            string Race(string arrow, int times)
            {
                g.Click("My Cars");
                g.Run("wait 1");
                for (int i = 0; i < times; i++) { g.Click(arrow); g.Run("wait 1"); }
                g.Click("race");
                g.Run("wait 1");
                g.Click("menuSkin.style3");
                Assert.Equal("Level_Arcade", Engine.LoadedLevel);
                return g.Run("wait 1", "show");
            }
            string pit = Race("arrowLeft", 1); // from the first team onto the custom car
            Assert.Contains("object Car (Car) [userCar_Complete_0]", pit);
            Assert.Contains("object JackMan [userCrew_Complete_0]", pit);
            g.Start("MainMenu");
            // Three steps right go from the custom car to the first, second and then third team,
            // whose textures carry index 2.
            pit = Race("arrowRight", 3); // from the custom car round to the third team
            Assert.Contains("object Car (Car) [teamCar2]", pit);
            Assert.Contains("object GasMan1 [teamCrew2]", pit);
        }

        [Fact]
        public void MyCars_ArrowsAndSwipesSwitchAndWrapOverTheCars()
        {
            using var g = Menu(() => PlayerPrefs.SetInt("carSelected", 1));
            g.Click("My Cars");
            g.Run("wait 1");
            // The first car is Falcon Racing #7; one step right gives Redline Motors #12 and sets
            // custom style 4's text colour to that team's red.
            Assert.Equal(new[] { "Falcon Racing", "#7" }, new[] { Label(0), Label(1) });
            g.Click("arrowRight");
            g.Run("wait 1");
            Assert.Equal(new[] { "Redline Motors", "#12" }, new[] { Label(0), Label(1) });
            Assert.Equal(new Color(0.9f, 0.1f, 0.1f, 1), Game.Find<IRmenuControl>().skin.customStyles[4].normal.textColor);
            g.Click("arrowLeft");
            g.Run("wait 1");
            // Two steps left from the second car go past the first and wrap to the last, Thunder
            // Bay, saved as carIndex 5.
            g.Click("arrowLeft");
            g.Run("wait 1");
            Assert.Equal("Thunder Bay", Label(0));
            Assert.Equal(5, PlayerPrefs.GetInt("carIndex"));
            g.Start("MainMenu").Run("wait 1");
            g.Click("My Cars");
            g.Run("wait 1");
            Assert.Equal("Thunder Bay", Label(0)); // the next launch opens on the car last chosen
            // A rightward drag of 300 pixels from Thunder Bay goes round to Falcon Racing, so
            // swipes wrap too.
            g.Run("drag 500 400 800 400", "wait 1");
            Assert.Equal("Falcon Racing", Label(0));
        }

        [Fact]
        public void Options_SoundAndVibrateAreSavedAndTheTutorialStarts()
        {
            using var g = Menu();
            g.Click("Options");
            g.Run("wait 1");
            g.Click("sound");
            // soundON holds 2 for off, with the menu audio at volume 0, and 1 for on at volume 1;
            // one vibrate click leaves Vibration at 0.
            Assert.Equal(2, PlayerPrefs.GetInt("soundON"));
            Assert.Equal(0, Game.Find<IRmenuControl>().audio.volume);
            g.Click("vibrate");
            Assert.Equal(0, PlayerPrefs.GetInt("Vibration"));
            g.Click("sound");
            Assert.Equal(1, PlayerPrefs.GetInt("soundON"));
            Assert.Equal(1, Game.Find<IRmenuControl>().audio.volume);
            // The Tutorial flag is cleared first so the button is seen setting it back to 1 as it
            // loads the pit.
            PlayerPrefs.SetInt("Tutorial", 0);
            g.Click("tutorial");
            Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
            Assert.Equal("Level_Arcade", Engine.LoadedLevel);
        }

        [Fact]
        public void Options_ResetTimesAsksAndOnlyConfirmClearsAllModes()
        {
            using var g = Menu(() =>
            {
                // The empty prefix is the single-pit mode's keys; the other two modes prefix
                // theirs.
                foreach (string mode in new[] { "", "threePit_", "fivePit_" })
                {
                    PlayerPrefs.SetFloat(mode + "ftime0", 40);
                    PlayerPrefs.SetString(mode + "nameString0", "ANN");
                }
            });
            g.Click("Options");
            g.Run("wait 1");
            g.Click("resetTimes");
            g.Control("Are you sure you want to erase all of your saved times?", "label");
            // Cancel must leave every saved time in place.
            g.Click("cancel");
            Assert.Equal(40, PlayerPrefs.GetFloat("threePit_ftime0"));
            g.Click("resetTimes");
            g.Click("confirmReset");
            foreach (string mode in new[] { "", "threePit_", "fivePit_" })
            {
                // A deleted float key also reads as 0, so this holds whether confirm zeroes the
                // time or removes it; the names must be gone.
                Assert.Equal(0, PlayerPrefs.GetFloat(mode + "ftime0"));
                Assert.False(PlayerPrefs.HasKey(mode + "nameString0"));
            }
            g.Control("resetTimes");
        }

        [Fact]
        public void Options_CreditsShowAndClose()
        {
            using var g = Menu();
            g.Click("Options");
            g.Run("wait 1");
            g.Click("credits");
            Assert.StartsWith("INTERACTIVE and CREATIVE DIRECTION", Label(0));
            g.Click("done");
            // Done must close the credits and bring the credits button back.
            Assert.False(g.Shows("done"));
            g.Control("credits");
        }

        [Fact]
        public void Standings_ListEachModesTimesInOrderUpToTheFirstGap()
        {
            using var g = Menu(() =>
            {
                PlayerPrefs.SetFloat("ftime0", 65.5f);
                PlayerPrefs.SetString("nameString0", "ANN");
                PlayerPrefs.SetFloat("ftime1", 70.25f);
                PlayerPrefs.SetString("nameString1", "BOB");
                // ftime3 is set with no ftime2, so the list stops after BOB and never shows it.
                PlayerPrefs.SetFloat("ftime3", 90);
                PlayerPrefs.SetFloat("threePit_ftime0", 200);
                PlayerPrefs.SetString("threePit_nameString0", "CAT");
            });
            g.Click("Standings");
            g.Run("wait 1");
            // Only labels drawn outside any window count as rows, one rank, name and time per
            // entry.
            string[] Rows() { return GUI.Drawn.Where(c => c.window == "" && c.kind == "label").Select(c => c.text).ToArray(); }
            // Times read minutes, seconds and milliseconds: 65.5 gives 1:05:500, 70.25 gives
            // 1:10:250 and 200 gives 3:20:000.
            Assert.Equal(new[] { "1:", "ANN", "1:05:500", "2:", "BOB", "1:10:250" }, Rows());
            var tabs = GUI.Drawn.Where(c => c.image == "standingsTab").ToArray();
            // Tabs have no name, so the test clicks at the centre of the second and third drawn
            // tab images.
            g.Run("click " + tabs[1].center.x + " " + tabs[1].center.y);
            Assert.Equal(new[] { "1:", "CAT", "3:20:000" }, Rows());
            g.Run("click " + tabs[2].center.x + " " + tabs[2].center.y);
            Assert.Empty(Rows());
        }

        [Fact]
        public void HomeAndLogo_ReturnToTheFirstMenu()
        {
            using var g = Menu();
            g.Click("My Cars");
            g.Run("wait 1");
            // style6 in My Cars returns to the first menu; in Options the logo area, clicked at
            // 300,100, does the same.
            g.Click("menuSkin.style6");
            g.Run("wait 1");
            g.Control("menuSkin.style0");
            g.Click("Options");
            g.Run("wait 1");
            Assert.False(g.Shows("menuSkin.style0"));
            g.Run("click 300 100", "wait 1");
            g.Control("menuSkin.style0");
        }

        [Theory]
        [InlineData("", "Custom 3")]
        [InlineData("Driver", "Custom 3")]
        [InlineData("Ann\nLee", "Ann Lee")]
        [InlineData("Max", "Max")]
        public void FormatDriver_NamesUnnamedCarsAndJoinsTwoLines(string saved, string shown)
        {
            using var g = Menu();
            Assert.Equal(shown, Game.Find<IRmenuControl>().FormatDriver(saved, 3));
        }

        [Theory]
        [InlineData(42, "42")]
        [InlineData(100, "00")]
        [InlineData(107, "07")]
        public void FormatNumber_ShowsHundredsAsTwoDigits(int number, string shown)
        {
            using var g = Menu();
            Assert.Equal(shown, Game.Find<IRmenuControl>().FormatNumber(number));
        }

        /// <summary>
        /// Counts whole days from DateTime's zero tick, the same day count the prompt keys store.
        /// </summary>
        static int Today { get { return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay); } }

        [Fact]
        public void RatingPrompt_CountsLaunchesAndSetsThePromptDayAtTheTarget()
        {
            // Each load adds one launch: 2 becomes 3 on the first load and 5 after two more, and
            // reaching 5 sets promptDay to tomorrow without showing the prompt.
            using var g = Menu(() => PlayerPrefs.SetInt("launchCount", 2));
            Assert.Equal(3, PlayerPrefs.GetInt("launchCount"));
            Assert.Null(Game.Find<RatingPrompt>());
            Engine.Load("MainMenu");
            Engine.Load("MainMenu");
            Assert.Equal(5, PlayerPrefs.GetInt("launchCount"));
            Assert.Equal(Today + 1, PlayerPrefs.GetInt("promptDay"));
            Assert.False(g.Shows("YES"));
        }

        static Game Prompting(bool network = true, int width = 960)
        {
            return Menu(() =>
            {
                // Screen width picks the prompt's skin; 960 is the default and 1136 is the width
                // with no skin of its own.
                Screen.width = width;
                // Seven launches and a prompt day of today put the prompt on screen at load,
                // unless the network is set unreachable.
                PlayerPrefs.SetInt("launchCount", 7);
                PlayerPrefs.SetInt("promptDay", Today);
                // One sheet is already listed, so a granted reward must go into slot 1 and nothing
                // into slot 2.
                PlayerPrefs.SetString("loadSheet_0", "builtIn");
                if (!network) Application.internetReachability = NetworkReachability.NotReachable;
            });
        }

        [Fact]
        public void RatingPrompt_YesUnlocksTheRatingSheetAndOpensTheAppLink()
        {
            using var g = Prompting();
            g.Click("YES");
            // YES grants gotRatingDLC, records version 1.0 and hasRated, zeroes launchCount, opens
            // a single store link and closes the prompt.
            Assert.Equal(1, PlayerPrefs.GetInt("gotRatingDLC"));
            Assert.Equal("gotRatingDLC", PlayerPrefs.GetString("loadSheet_1"));
            Assert.False(PlayerPrefs.HasKey("loadSheet_2"));
            Assert.Equal("1.0", PlayerPrefs.GetString("ratedVersion"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasRated"));
            Assert.Equal(0, PlayerPrefs.GetInt("launchCount"));
            Assert.Equal("itms-apps://itunes.apple.com/app/pit-crew-titans", Application.OpenedURLs.Single());
            Assert.False(g.Shows("YES"));
        }

        [Fact]
        public void RatingPrompt_LaterMovesThePromptDayAndNeverRecordsTheRefusal()
        {
            using (var g = Prompting())
            {
                g.Click("LATER");
                // LATER pushes the prompt three days out and keeps the count at 8, the 7 seeded
                // plus this launch.
                Assert.Equal(Today + 3, PlayerPrefs.GetInt("promptDay"));
                Assert.Equal(8, PlayerPrefs.GetInt("launchCount"));
                Assert.Null(Game.Find<RatingPrompt>());
            }
            using (var g = Prompting())
            {
                g.Click("NEVER");
                // NEVER marks the refusal and zeroes promptDay and launchCount without opening any
                // link.
                Assert.Equal(1, PlayerPrefs.GetInt("refusedRating"));
                Assert.Equal("1.0", PlayerPrefs.GetString("ratedVersion"));
                Assert.Equal(0, PlayerPrefs.GetInt("promptDay"));
                Assert.Equal(0, PlayerPrefs.GetInt("launchCount"));
                Assert.Empty(Application.OpenedURLs);
            }
        }

        [Fact]
        public void RatingPrompt_ShowsOnAScreenWidthItHasNoSkinFor()
        {
            using var g = Prompting(width: 1136);
            g.Click("YES");
            // Even without a skin for this width the prompt must show and work, with no engine
            // errors.
            Assert.Equal(1, PlayerPrefs.GetInt("hasRated"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void RatingPrompt_WithoutNetworkOnlyCountsTheLaunch()
        {
            using var g = Prompting(network: false);
            Assert.False(g.Shows("YES"));
            // Offline, the launch is still counted to 8, but promptDay stays today and nothing is
            // shown.
            Assert.Equal(8, PlayerPrefs.GetInt("launchCount"));
            Assert.Equal(Today, PlayerPrefs.GetInt("promptDay"));
        }
    }
}
