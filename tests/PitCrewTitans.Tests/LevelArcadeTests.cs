/*
 * These tests play Level_Arcade through Player commands. Touch points come from objects' world
 * positions through the main camera, and wait advances time. Helpers build a pit step by step:
 * Fuel, Jack, Nuts, Wipe, Grill, ToGo, Go, Push, Pit. The tests track fwStatus, which they expect
 * at 1 after the start, 2 with the car lifted, 6 after one wheel, 7 on the other side, 11 at GO
 * and 13 once the car leaves. The rule tests set component fields directly and call methods with
 * chosen numbers, and the RoundEnd tests check that scene's list and buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using Xunit;

namespace PitCrewTitans.Tests
{
    /// <summary>The pit stop (Level_Arcade), played by touches and clicks, and the rules it rests on.</summary>
    public class LevelArcadeTests
    {
        /// <summary>
        /// Prefs are set after Game() points PlayerPrefs at the new home and before Start, so the
        /// scene reads them.
        /// </summary>
        static Game Arcade(int pitTotal = 1, int tutorial = 0, int pitCount = 0)
        {
            var g = new Game();
            PlayerPrefs.SetInt("pitTotal", pitTotal);
            PlayerPrefs.SetInt("Tutorial", tutorial);
            PlayerPrefs.SetInt("pitCount", pitCount);
            return g.Start("Level_Arcade");
        }

        /// <summary>The clip an animation shows at the end of each frame.</summary>
        public class ClipSeen : MonoBehaviour
        {
            /// <summary>
            /// Filled once per frame with the clip current at that frame's end.
            /// </summary>
            public System.Collections.Generic.List<string> seen = new System.Collections.Generic.List<string>();
            /// <summary>
            /// LateUpdate runs after the frame's updates, so a clip changed and changed back inside
            /// one frame is never seen.
            /// </summary>
            public void LateUpdate() { seen.Add(animation.clip); }
        }

        /// <summary>
        /// Only active objects count; First throws if none is found.
        /// </summary>
        static GameObject Named(string name) { return Engine.Objects().First(o => o.name == name && o.active); }

        /// <summary>
        /// Screen point of the object's position through the main camera, with y counted upward.
        /// </summary>
        static Vector3 Seen(string name) { return Host.MainCamera().WorldToScreenPoint(Named(name).transform.position); }

        /// <summary>
        /// Rounded to whole pixels as "x y" for drag and tap commands.
        /// </summary>
        static string At(string name) { Vector3 p = Seen(name); return Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y); }

        static string Text(string name) { return Named(name).GetComponent<GUIText>().text; }

        static float Status { get { return Game.Find<GameplayController>().fwStatus; } }

        /// <summary>The clock the player sees: the label drawn as m:ss:mmm.</summary>
        static GUIControl Clock() { return GUI.Drawn.FirstOrDefault(c => c.kind == "label" && Regex.IsMatch(c.text ?? "", @"^\d+:\d\d:\d\d\d$")); }

        /// <summary>
        /// One can: the wait is long enough for it to fill, as the fill-rate test shows a can
        /// reaching 10 within 5.5 s.
        /// </summary>
        static void Fuel(Game g) { g.Run("drag " + At("GasCan") + " " + At("Intake"), "wait 5.5"); }

        /// <summary>Strokes the jack handle from where it shows, up to the top of its travel and back down.</summary>
        static void Jack(Game g, int drags)
        {
            // Even strokes go up to y 360 and odd ones down to y 128; each starts wherever the
            // handle shows now. Two strokes give status 1 and four give status 2.
            for (int i = 0; i < drags; i++) g.Run("drag " + At("JackHandle") + " 480 " + (i % 2 == 0 ? 360 : 128));
            g.Run("wait 0.5");
        }

        static void Nuts(Game g)
        {
            // Each round taps all five nuts and then waits; per the nut test, a round moves status
            // 2→3→4 and the next 4→5→6.
            for (int round = 0; round < 2; round++)
            {
                for (int n = 1; n <= 5; n++) g.Run("tap " + At("Nut" + n));
                g.Run("wait 0.6");
            }
        }

        static void Wipe(Game g)
        {
            Vector3 w = Seen("Windshield");
            string icon = At("WindshieldRagIcon");
            // Seven drags from the rag icon, 60 px apart from −180 to +180 px across the
            // windshield and 57 px below its centre.
            for (int k = -3; k <= 3; k++) g.Run("drag " + icon + " " + (w.x + 60 * k) + " " + (w.y - 57));
        }

        static void Grill(Game g)
        {
            Vector3 grill = Seen("Grill");
            string icon = At("GrillRagIcon");
            // Five drags to points 240 px right of the grill, at heights from 38 px below to 44 px
            // above its centre.
            foreach (int dy in new[] { -38, -16, 4, 24, 44 }) g.Run("drag " + icon + " " + (grill.x + 240) + " " + (grill.y + dy));
        }

        /// <summary>Start, two cans, jack, nuts off and on, other side, windshield: the pit up to GO (fwStatus 11).</summary>
        static void ToGo(Game g)
        {
            g.Click("StartButton");
            // The test expects status 1 only after these 4 s.
            g.Run("wait 4");
            Fuel(g);
            Fuel(g);
            Jack(g, 4);
            Nuts(g);
            // The pause between the two sides, before the jack works again.
            g.Run("wait 1.5");
            Jack(g, 6);
            Nuts(g);
            Wipe(g);
        }

        static void Go(Game g)
        {
            // The label rect counts y downward, while tap counts it upward, so y is flipped: a
            // centre y of 40 taps at 600 on a 640-high screen.
            Vector2 c = Clock().center;
            g.Run("tap " + c.x + " " + (Screen.height - c.y), "wait 0.3");
        }

        static void Push(Game g)
        {
            // Taps whichever push pad is rendered, stopping at 40 taps or as soon as the car no
            // longer stalls.
            for (int i = 0; i < 40 && Game.Find<CarAnimation>().stall; i++)
                g.Run("tap " + At(Named("PushPad0").renderer.enabled ? "PushPad0" : "PushPad1"));
        }

        static void Pit(Game g)
        {
            // The whole pit including the grill, then 2 s for the end window; there is no GO tap
            // here.
            ToGo(g);
            Grill(g);
            g.Run("wait 2");
        }

        [Fact]
        public void SinglePitRunsFromStartToTheEndWindow()
        {
            using var g = Arcade();
            Factors f = Game.Find<Factors>();
            // The product 3 × 14 = 42 makes the GO tap below stall the car, which the test then
            // checks.
            f.stallChance = 3;
            f.wsDebris = 14;
            Assert.Null(Clock());
            g.Click("StartButton");
            g.Run("wait 4");
            Assert.Equal(1, Status);
            // The clock must read under two seconds right after the start.
            Assert.Matches(@"^0:0[01]:\d\d\d$", Clock().text);
            g.Run("drag " + At("GasCan") + " " + At("Intake"), "wait 2.5");
            // About 2.5 s of filling gives about 5 of the 20 units, read as %24 to %27.
            Assert.Matches("^%2[4-7]$", Text("GasLevel"));
            // Finishes the first can's 5.5 s before the second.
            g.Run("wait 3");
            Fuel(g);
            Assert.Equal("Full", Text("GasLevel"));
            Assert.Equal(1, f.gasFactor);
            Jack(g, 4);
            Assert.Equal(2, Status);
            Nuts(g);
            Assert.Equal(6, Status);
            g.Run("wait 1.5");
            Jack(g, 6);
            Assert.Equal(7, Status);
            Nuts(g);
            Assert.Equal(11, Status);
            Assert.Equal(4, f.wheelFactor);
            Wipe(g);
            Assert.Equal(1, f.wsFactor);
            // The windshield object is gone once it is wiped clean.
            Assert.DoesNotContain(Engine.Objects(), o => o.name == "Windshield");
            Go(g);
            Assert.True(Game.Find<CarAnimation>().stall);
            Assert.True(Named("StallSign").GetComponent<GUITexture>().enabled);
            Push(g);
            Assert.Equal(13, Status);
            // Taken after the push, so the end window must show the same stopped time.
            string time = Game.Find<PitTimer>().s_timetext;
            // No window 1.3 s after the push, but after 0.3 s more the time label is drawn.
            g.Run("wait 1.3");
            Assert.DoesNotContain(GUI.Drawn, c => c.kind == "window");
            g.Run("wait 0.3");
            Assert.True(g.Shows(time, "label"));
            Assert.Equal(time, Game.Find<PitTimer>().s_timetext);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void PauseStopsResumesRestartsAndLeaves()
        {
            using var g = Arcade();
            // Stored so the test can check that Restart deletes it.
            PlayerPrefs.SetFloat("roundTimes0", 20);
            g.Click("StartButton");
            g.Run("wait 4", "tap " + At("PauseButton"));
            Assert.Equal(0, Time.timeScale);
            string clock = Clock().text;
            g.Run("wait 1");
            Assert.True(g.Shows("PAUSED", "label"));
            // With timeScale 0 the clock must not move during the wait.
            Assert.Equal(clock, Clock().text);
            g.Click("Resume");
            Assert.Equal(1, Time.timeScale);
            Assert.False(g.Shows("PAUSED"));
            // Two taps pause and resume again, so the clock keeps running through the wait.
            g.Run("tap " + At("PauseButton"), "tap " + At("PauseButton"), "wait 0.5");
            Assert.False(g.Shows("PAUSED"));
            Assert.NotEqual(clock, Clock().text);
            g.Run("tap " + At("PauseButton"), "wait 0.1");
            // Restart must reset the time scale, status, start button and stored round time.
            g.Click("Restart");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(0, Status);
            Assert.True(g.Shows("StartButton"));
            Assert.False(PlayerPrefs.HasKey("roundTimes0"));
            g.Click("StartButton");
            g.Run("wait 0.5", "tap " + At("PauseButton"), "wait 0.1");
            // The pause menu's own MainMenu button, which also resets pitCount to 0.
            g.Click("Pause.MainMenu");
            Assert.Equal("MainMenu", Engine.LoadedLevel);
            Assert.Equal(0, PlayerPrefs.GetInt("pitCount"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void EndWindowRanksTheTimeAndKeepsTheName()
        {
            using var g = new Game();
            PlayerPrefs.SetInt("pitTotal", 1);
            // A two-row board: 12 s for Bo, 50 s for Cy.
            PlayerPrefs.SetFloat("ftime0", 12);
            PlayerPrefs.SetString("nameString0", "Bo");
            PlayerPrefs.SetFloat("ftime1", 50);
            PlayerPrefs.SetString("nameString1", "Cy");
            g.Start("Level_Arcade");
            Pit(g);
            float time = Game.Find<PitTimer>().currentTime;
            Assert.InRange(time, 25, 30);
            Assert.True(g.Shows(Game.Find<PitTimer>().s_timetext, "label"));
            Assert.True(g.Shows("Did you fall asleep during that pit stop?", "label"));
            // A pit of 25 to 30 s falls between the two rows, so it takes rank 1 and moves Cy's 50
            // down to row 2; row 3 is empty and drawn as -:--:--.
            Assert.Equal(1, Game.Find<ModalWindowControl>().myRank);
            Assert.True(g.Shows("0:12:000", "label") && g.Shows("0:50:000", "label") && g.Shows("-:--:--", "label"));
            Assert.Equal(time, PlayerPrefs.GetFloat("ftime1"));
            Assert.Equal(50, PlayerPrefs.GetFloat("ftime2"));
            Assert.Equal("Cy", PlayerPrefs.GetString("nameString2"));
            g.Click("EnterName");
            // The typed name is stored both as the last name used and in the row for rank 1.
            g.Run("type Ann");
            Assert.Equal("Ann", PlayerPrefs.GetString("lastNameString"));
            Assert.Equal("Ann", PlayerPrefs.GetString("nameString1"));
            Assert.True(g.Shows("Ann", "label"));
            g.Click("MainMenu");
            Assert.Equal("MainMenu", Engine.LoadedLevel);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ThreePitRaceKeepsRoundTimesAndRanksTheTotal()
        {
            using var g = new Game();
            // The race is at its second pit, with the first round stored as 20 s.
            PlayerPrefs.SetFloat("roundTimes0", 20);
            PlayerPrefs.SetString("roundTimes_S0", "0:20:000");
            PlayerPrefs.SetInt("pitTotal", 3);
            PlayerPrefs.SetInt("pitCount", 1);
            g.Start("Level_Arcade");
            Pit(g);
            float second = Game.Find<PitTimer>().currentTime;
            Assert.True(g.Shows("0:20:000", "label") && g.Shows(Game.Find<PitTimer>().s_timetext, "label"));
            Assert.True(g.Shows("Ready for the next pit?", "label"));
            // The total shown is 20 plus this round's time, in the clock's format.
            Assert.True(g.Shows("Total: " + Game.Find<PitTimer>().outReadableTime(20 + second), "label"));
            Assert.Equal(second, PlayerPrefs.GetFloat("roundTimes1"));
            g.Click("Continue");
            Assert.Equal(2, PlayerPrefs.GetInt("pitCount"));
            Assert.Equal(0, Status);
            Pit(g);
            float total = 20 + second + Game.Find<PitTimer>().currentTime;
            Assert.True(g.Shows("You finished the race!", "label"));
            // A three-pit race stores its total under its own key, never in the single-pit board.
            Assert.Equal(total, PlayerPrefs.GetFloat("threePit_ftime0"), 3);
            Assert.False(PlayerPrefs.HasKey("ftime0"));
            g.Click("Continue");
            Assert.True(g.Shows("EnterName") && g.Shows("3 Pit Race", "label"));
            // PlayAgain clears the pit count and every round time.
            g.Click("PlayAgain");
            Assert.Equal(0, PlayerPrefs.GetInt("pitCount"));
            Assert.False(PlayerPrefs.HasKey("roundTimes0") || PlayerPrefs.HasKey("roundTimes_S2"));
            Assert.True(g.Shows("StartButton"));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TutorialLeadsStepByStep()
        {
            using var g = Arcade(tutorial: 1);
            Tutorial t = Game.Find<Tutorial>();
            // At first the jack and both drag icons are locked.
            Assert.True(t.Jack.@lock && t.GUIdrag[0].@lock && t.GUIdrag[1].@lock);
            // Matches a part of the label text, since tutorial lines run on.
            Func<string, bool> says = s => GUI.Drawn.Any(c => c.kind == "label" && c.text.Contains(s));
            g.Click("StartButton");
            Assert.True(says("Touch the fuel icon."));
            g.Run("wait 4");
            Fuel(g);
            Assert.True(says("It takes two cans"));
            Fuel(g);
            Assert.True(says("Touch the jack icon") && !t.Jack.@lock);
            Jack(g, 4);
            Assert.True(says("Touch each of the five lug nuts"));
            Nuts(g);
            Assert.True(says("Now do it again on this side"));
            g.Run("wait 1.5");
            Jack(g, 6);
            Nuts(g);
            // After the second wheel the windshield rag unlocks and the jack locks again.
            Assert.True(says("Touch the windshield icon.") && !t.GUIdrag[0].@lock && t.Jack.@lock);
            Wipe(g);
            Assert.True(t.showGrill && Named("GrillRagIcon").renderer.enabled);
            g.Run("wait 2.5");
            Assert.True(says("Touch the clock to finish.") && !t.GUIdrag[1].@lock && t.GUIdrag[0].@lock);
            // The tutorial's clock stays at zero.
            Assert.Equal("0:00:000", Clock().text);
            Go(g);
            Assert.True(says("Uh-oh!") && Game.Find<CarAnimation>().stall);
            // The push prompt is expected only after a 10 s wait.
            g.Run("wait 10");
            Assert.True(says("Time for a push start."));
            Push(g);
            g.Run("wait 2");
            // The finished tutorial sets Played and turns the Tutorial pref off.
            Assert.Equal(1, PlayerPrefs.GetInt("Played"));
            Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
            Assert.True(says("in any order you wish") && g.Shows("PlayAgain") && g.Shows("MainMenu"));
            g.Run("wait 11");
            Assert.True(says("That completes the PCT tutorial."));
            // A tutorial pit must not be written to the board.
            Assert.False(PlayerPrefs.HasKey("ftime0"));
            g.Click("PlayAgain");
            Assert.Equal(0, Game.Find<Tutorial>().tutON);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AnimationsFollowThePit()
        {
            using var g = Arcade();
            // Groups by object name and keeps each name's first object with an Animation, mapped
            // to its played clips.
            var clips = Engine.Objects().Where(o => o.GetComponent<Animation>() != null).GroupBy(o => o.name).ToDictionary(o => o.Key, o => o.First().GetComponent<Animation>().played);
            // Attached before the pit, so the clip is sampled in every frame of it.
            ClipSeen pulling = Named("GasMan2").AddComponent<ClipSeen>();
            g.Run("wait 2.5");
            Pit(g);
            Assert.Contains("G2pull1", pulling.seen); // shown for a frame at least, not run over at once
            // Every clip the car played must be one of these four.
            Assert.Subset(clips["Car"].ToHashSet(), new[] { "Car Animation", "Car_Jack_R", "Car_Jack_L", "Car_OUT Animation" }.ToHashSet());
            Assert.Contains("CameraStep2", clips["MainCamera"]);
            Assert.Contains("G1take", clips["GasMan1"]);
            Assert.Contains("G2pull1", clips["GasMan2"]);
            Assert.Contains("Joperate", clips["JackMan"]);
            Assert.Contains("jStep3", clips["JackManPath"]);
            Assert.Contains("Xwipe", clips["WindshieldMan"]);
            Assert.Contains("PullTire", clips["FrontWheelMan"]);
            Assert.Contains("PullTire", clips["RearWheelMan"]);
            // each step played once: one tyre a side, each placed once
            foreach (var (who, clip, times) in new[] { ("FrontTyreMan", "FTplaceTire", 2), ("RearTyreMan", "FTplaceTire", 2), ("GasMan1", "G1take", 1),
                ("FrontWheelMan", "PullTire", 2), ("RearWheelMan", "PullTire", 2), ("FrontWheelManPath", "fwStep1", 1), ("FrontWheelManPath", "fwStep2", 1),
                ("RearWheelManPath", "rwStep2", 1), ("GasMan1Path", "g1Step2", 1), ("GasMan2Path", "g2Step1", 1), ("GasMan2Path", "g2Step2", 1), ("GasMan2Path", "g2Step4", 1) })
                Assert.Equal((who, clip, times), (who, clip, clips[who].Count(c => c == clip)));
            // The passing cars play their own drive-by clips.
            Assert.Contains("RaceBy", clips["PassingCar1"]);
            Assert.Contains("DriveBy", clips["PassingCar3"]);
            Assert.Empty(Engine.Errors);
        }

        [Theory]
        [InlineData(0, 2, true, "elbetia_Car_2")]
        [InlineData(0, 2, false, "SponsorFallback")]
        [InlineData(1, 0, true, "elbetia_Car_")]
        public void TeamSetupDressesTheSponsorCar(int shuffle, int userPref, bool files, string texture)
        {
            using var g = new Game();
            PlayerPrefs.SetInt("shuffle", shuffle);
            PlayerPrefs.SetInt("userPref", userPref);
            var png = new Texture2D(4, 2).EncodeToPNG();
            // Three 4×2 PNGs, named for cars 0 to 2, when files is true.
            for (int i = 0; files && i < 3; i++) File.WriteAllBytes(Path.Combine(g.Documents, "elbetia_Car_" + i + ".png"), png);
            g.Start("Level_Arcade").Run("wait 0.1");
            Texture t = Game.Find<TeamSetup>().carMaterial.mainTexture;
            // The sponsor texture is the same object on a passing car.
            Assert.Same(t, Named("PassingCar1").renderer.material.mainTexture);
            // With files the check is on the document path's name; without files it is on the
            // texture name.
            Assert.StartsWith(texture, files ? Path.GetFileName(Game.Find<TeamSetup>().docPath) : t.name);
            // A texture read from the files is 4 wide; the fallback is expected 8 wide, the width
            // of the scenes' blank art.
            Assert.Equal(files ? 4 : 8, t.width);
        }

        [Fact]
        public void RecordsCheckRoundRanksTheClockTime()
        {
            using var g = new Game();
            PlayerPrefs.SetInt("pitTotal", 3);
            PlayerPrefs.SetInt("pitCount", 2);
            // The key has a space inside it; one 30 s record is stored at row 0.
            PlayerPrefs.SetFloat("ftimeThree Pits0", 30);
            PlayerPrefs.SetString("timeThree Pits0", "0:30:000");
            g.Start("Level_Arcade");
            Func<float, Records> check = time =>
            {
                // A new Records is added for each check, with 25-row arrays and the scene's timer.
                Records r = Named("GameController").AddComponent<Records>();
                r.records = new float[25]; r.newRecords = new float[25]; r.times = new string[25]; r.newTimes = new string[25];
                r.PitTimer = Game.Find<PitTimer>();
                r.PitTimer.currentTime = time;
                // Run with the same time before CheckRound, whose stored text the test then reads.
                r.PitTimer.outReadableTime(time);
                r.CheckRound();
                return r;
            };
            // 25.5 beats 30, so it takes row 0 and moves 30 and its text to row 1.
            Assert.Equal(0, check(25.5f).myRank);
            Assert.Equal(25.5f, PlayerPrefs.GetFloat("ftimeThree Pits0"));
            Assert.Equal("0:25:500", PlayerPrefs.GetString("timeThree Pits0"));
            Assert.Equal(30, PlayerPrefs.GetFloat("ftimeThree Pits1"));
            Assert.Equal("0:30:000", PlayerPrefs.GetString("timeThree Pits1"));
            // A full board of 10 to 34 s, so 40 fits nowhere and rank 100 is expected, with row 24
            // unchanged.
            for (int i = 0; i < 25; i++) PlayerPrefs.SetFloat("ftimeThree Pits" + i, 10 + i);
            Assert.Equal(100, check(40).myRank);
            Assert.Equal(34, PlayerPrefs.GetFloat("ftimeThree Pits24"));
            // With pitCount 0, a 1 s time must leave row 0 at 10.
            PlayerPrefs.SetInt("pitCount", 0);
            check(1);
            Assert.Equal(10, PlayerPrefs.GetFloat("ftimeThree Pits0"));
        }

        /// <summary>
        /// Two players and three rounds: Ann has 20 and 23 s, Bo has 30.5 s; width sets
        /// Screen.width before the scene starts.
        /// </summary>
        static Game RoundEnd(int roundIndex, int playerIndex, int width = 960)
        {
            var g = new Game();
            Screen.width = width;
            PlayerPrefs.SetInt("roundIndex", roundIndex);
            PlayerPrefs.SetInt("roundCount", 3);
            PlayerPrefs.SetInt("playerCount", 2);
            PlayerPrefs.SetInt("playerIndex", playerIndex);
            PlayerPrefs.SetString("lmpName0", "Ann");
            PlayerPrefs.SetString("lmpName1", "Bo");
            PlayerPrefs.SetFloat("p0r1", 20);
            PlayerPrefs.SetFloat("p0r2", 23);
            PlayerPrefs.SetFloat("p1r1", 30.5f);
            return g.Start("RoundEnd");
        }

        [Fact]
        public void RoundEndListsPlayersAndMovesOn()
        {
            using (var g = RoundEnd(2, 1))
            {
                Assert.True(g.Shows("Ann", "label") && g.Shows("Bo", "label"));
                Assert.True(g.Shows("0:20:000", "label") && g.Shows("0:23:000", "label") && g.Shows("0:30:500", "label"));
                // Ann's average: (20 + 23) / 2 = 21.5 s.
                Assert.True(g.Shows("0:21:500", "label"));
                // NEXT after the last player loads the level, moves to the next round and goes
                // back to player 0.
                g.Click("NEXT");
                Assert.Equal("Level_Arcade", Engine.LoadedLevel);
                Assert.Equal(3, PlayerPrefs.GetInt("roundIndex"));
                Assert.Equal(0, PlayerPrefs.GetInt("playerIndex"));
            }
            using (var g = RoundEnd(1, 0, 1136))
            {
                // On a wider screen NEXT is still drawn and moves player 0 on to player 1.
                g.Click("NEXT");
                Assert.Equal(1, PlayerPrefs.GetInt("playerIndex"));
            }
            using (var g = RoundEnd(3, 1))
            {
                // Set after Start; DONE is expected to load MainMenu and reset gameMode to 0.
                PlayerPrefs.SetInt("gameMode", 1);
                g.Click("DONE");
            Assert.Equal("MainMenu", Engine.LoadedLevel);
                Assert.Equal(0, PlayerPrefs.GetInt("gameMode"));
            }
            using (var g = RoundEnd(1, 1))
            {
                PlayerPrefs.SetInt("gameMode", 1);
                // Quit in mid-round does the same.
                g.Click("Quit");
            Assert.Equal("MainMenu", Engine.LoadedLevel);
                Assert.Equal(0, PlayerPrefs.GetInt("gameMode"));
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void PitShotWritesThePngAndTurnsTheCamerasOff()
        {
            using var g = Arcade();
            // An instance of the end window's shot prefab; isTweet and the time are set before the
            // wait, so its first frame sees them.
            var shot = (GameObject)UnityEngine.Object.Instantiate(Game.Find<ModalWindowControl>().pitShotOBJ, Vector3.zero, Quaternion.identity);
            shot.GetComponent<PitShotControl>().isTweet = true;
            shot.GetComponent<PitShotControl>().pitTime_S = "0:21:000";
            g.Run("wait 0.1");
            var png = new Texture2D(1, 1);
            Assert.True(png.LoadImage(File.ReadAllBytes(Path.Combine(g.Documents, "myPitShot.png"))));
            Assert.Equal(640, png.width);
            Assert.Equal(640, png.height);
            Assert.Equal("0:21:000", shot.GetComponent<GUIText>().text);
            Assert.False(Named("MainCamera").GetComponent<Camera>().enabled || Named("UICamera").GetComponent<Camera>().enabled);
            // The UI camera is expected to render exactly once before both cameras are turned off.
            Assert.Equal(1, Named("UICamera").GetComponent<Camera>().renderCount);
        }

        // The rules.

        [Theory]
        [InlineData(12, 3, false)]
        [InlineData(13, 3, true)]
        [InlineData(14, 2, false)]
        public void GoStallsPastThirtySevenDebrisTimesChance(int debris, int chance, bool stalls)
        {
            using var g = Arcade();
            ToGo(g);
            Factors f = Game.Find<Factors>();
            // Set after ToGo and before Go, so the GO tap uses these numbers: 13 × 3 = 39 stalls,
            // 12 × 3 = 36 and 14 × 2 = 28 do not.
            f.wsDebris = debris;
            f.stallChance = chance;
            Go(g);
            g.Run("wait 0.5");
            Assert.Equal(stalls, Game.Find<CarAnimation>().stall);
            // A stalled car stays at status 11; one that is not stalled reaches 13.
            Assert.Equal(stalls ? 11 : 13, Status);
            Assert.Equal(debris * chance, f.stallFactor);
        }

        [Theory]
        [InlineData(5, 0, "%25")]
        [InlineData(10, 9.96f, "%99")]
        [InlineData(10, 10, "Full")]
        public void GaugeShowsPercentUntilFull(float tank1, float tank2, string text)
        {
            using var g = Arcade();
            Gas gas = Game.Find<Gas>();
            // The tanks are set directly; the gauge reads their sum out of 20, so 5 + 0 shows %25
            // and 19.96 shows %99, not Full.
            gas.tank1 = tank1;
            gas.tank2 = tank2;
            g.Run("wait 0.1");
            Assert.Equal(text, Text("GasLevel"));
        }

        [Fact]
        public void CanFillsAtTwoUnitsASecondAndTheSecondCanFinishes()
        {
            using var g = Arcade();
            g.Click("StartButton");
            g.Run("wait 4");
            Gas gas = Game.Find<Gas>();
            g.Run("drag " + At("GasCan") + " " + At("Intake"), "wait 1");
            // One second after the drag, the first tank holds 2 to 2.5 units.
            Assert.InRange(gas.tank1, 2, 2.5f);
            g.Run("wait 4.5");
            // The first can stops at 10 with gassing off, and gasFactor stays 0 until the second
            // can finishes.
            Assert.Equal(10, gas.tank1);
            Assert.Equal(2, gas.tank);
            Assert.False(gas.gassing);
            Assert.Equal(0, Game.Find<Factors>().gasFactor);
            Fuel(g);
            Assert.Equal(20, gas.GasTank);
            Assert.Equal(1, Game.Find<Factors>().gasFactor);
        }

        [Theory]
        [InlineData(2, 1)]
        [InlineData(4, 2)]
        public void TwoDownStrokesLiftTheCar(int drags, int status)
        {
            using var g = Arcade();
            g.Click("StartButton");
            g.Run("wait 4");
            Jack(g, drags);
            Assert.Equal(status, Status);
        }

        [Fact]
        public void FiveDifferentNutsCompleteAWheelAndTheStepsFollow()
        {
            using var g = Arcade();
            g.Click("StartButton");
            g.Run("wait 4");
            Jack(g, 4);
            // Repeated taps on nut 1 are expected to count once, so this loop reaches a completion
            // of 4 with status still 2.
            for (int i = 0; i < 4; i++) g.Run("tap " + At("Nut1"), "tap " + At("Nut" + (i + 1)));
            Assert.Equal(2, Status);
            Assert.Equal(4, Game.Find<Testing_Interface>().wheelCompletion);
            // The fifth distinct nut completes the wheel: wheelFactor 1 and status 3, then 4 after
            // the wait.
            g.Run("tap " + At("Nut5"));
            Assert.Equal(1, Game.Find<Factors>().wheelFactor);
            Assert.Equal(3, Status);
            g.Run("wait 0.5");
            Assert.Equal(4, Status);
            for (int n = 1; n <= 5; n++) g.Run("tap " + At("Nut" + n));
            Assert.Equal(5, Status);
            g.Run("wait 0.2");
            Assert.Equal(6, Status);
            GameplayController gc = Game.Find<GameplayController>();
            // fwProgress must leave status 13 where it is.
            gc.fwStatus = 13;
            gc.fwProgress();
            Assert.Equal(13, gc.fwStatus);
        }

        [Theory]
        [InlineData(0, "0:00:000")]
        [InlineData(3.125f, "0:03:125")]
        [InlineData(65.5f, "1:05:500")]
        [InlineData(600.25f, "10:00:25")]
        public void ClockReadsMinutesSecondsMilliseconds(float seconds, string text)
        {
            using var g = Arcade();
            // Both components must format the same way; minutes can run past 9, as in 1:05:500.
            Assert.Equal(text, Game.Find<PitTimer>().outReadableTime(seconds));
            Assert.Equal(text, Game.Find<ModalWindowControl>().outReadableTime(seconds));
        }

        [Theory]
        [InlineData(10.4f, 1, "Under 10.5 seconds!\nA record-setting crew.")]
        [InlineData(12.9f, 1, "Congratulations!\nYou are a true Pit Crew Titan!")]
        [InlineData(13.5f, 1, "Great pit!")]
        [InlineData(40.5f, 3, "Great pitting!")]
        [InlineData(17, 1, "Not bad.  The driver should be able to make up for the lost time.")]
        [InlineData(61, 1, "Well you finished the pit stop... \n\nUnfortunately the race is over and everyone else already went home.")]
        public void RatingTextFollowsTheTimePerPit(float total, int pits, string text)
        {
            using var g = Arcade();
            ModalWindowControl m = Game.Find<ModalWindowControl>();
            m.timesTotal = total;
            m.pitTotal = pits;
            m.GetText(false);
            Assert.Equal(text, m.ratingText);
        }

        [Theory]
        [InlineData(5, 0)]
        [InlineData(15, 1)]
        [InlineData(25, 2)]
        public void LeaderboardInsertsAndMovesSlowerTimesDown(float time, int rank)
        {
            using var g = new Game();
            PlayerPrefs.SetFloat("ftime0", 10);
            PlayerPrefs.SetString("nameString0", "Bo");
            PlayerPrefs.SetFloat("ftime1", 20);
            PlayerPrefs.SetString("nameString1", "Cy");
            g.Start("Level_Arcade");
            ModalWindowControl m = Game.Find<ModalWindowControl>();
            m.currentNameString = "Ann";
            // A board of 10 s for Bo and 20 s for Cy; a time of 15 is expected to give 10, 15, 20,
            // 0 with Ann at rank 1.
            m.getOldRecords(time, "");
            Assert.Equal(rank, m.myRank);
            float[] times = Enumerable.Range(0, 4).Select(i => PlayerPrefs.GetFloat("ftime" + i)).ToArray();
            Assert.Equal(new[] { 10f, 20f, 0f }.Take(rank).Append(time).Concat(new[] { 10f, 20f, 0f }.Skip(rank)).Take(4), times);
            Assert.Equal("Ann", PlayerPrefs.GetString("nameString" + rank));
        }

        [Fact]
        public void FullBoardOfFasterTimesLeavesNoPlace_NoNameToEnter_AndScrollsToTheLastRow()
        {
            using var g = new Game();
            // A board already full with 1 to 25 s, all faster than the 25 to 30 s pit.
            for (int i = 0; i < 25; i++) PlayerPrefs.SetFloat("ftime" + i, i + 1);
            PlayerPrefs.SetInt("pitTotal", 1);
            g.Start("Level_Arcade");
            Pit(g);
            ModalWindowControl m = Game.Find<ModalWindowControl>();
            Assert.Equal(100, m.myRank);
            Assert.Equal(25, PlayerPrefs.GetFloat("ftime24"));
            Assert.False(g.Shows("EnterName"));
            GUIControl first = g.Control("1:", "label");
            // Two upward drags scroll the list until row 25 lies within 320 px below where row 1
            // was first drawn.
            g.Run("drag 200 300 200 560", "wait 1", "drag 200 300 200 560", "wait 1");
            Assert.InRange(g.Control("25:", "label").rect.y, first.rect.y, first.rect.y + 320);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void DirtAndDebrisTiltThirtyFiveDegrees()
        {
            using var g = Arcade();
            foreach (Component c in new Component[] { Game.Find<Dirt>(), Game.Find<Debris>() })
                Assert.Equal(325, c.transform.localRotation.eulerAngles.x, 1);
        }

        [Fact]
        public void StopTimerStopsAStartedClock()
        {
            using var g = Arcade();
            PitTimer t = Game.Find<PitTimer>();
            t.startTimer();
            t.stopTimer();
            Assert.False(t.timerState);
        }

        /// <summary>
        /// Averages: (20 + 23) / 2 = 21.5; 92 / 4 = 23; 105 / 5 = 21; only zeros give an empty
        /// string; a single 30.5 at round index 2 gives 30.5.
        /// </summary>
        [Theory]
        [InlineData(new[] { 20f, 23f, 0f, 0f }, 2, "0:21:500")]
        [InlineData(new[] { 20f, 22f, 24f, 26f }, 4, "0:23:000")]
        [InlineData(new[] { 0f, 0f, 0f, 0f }, 1, "")]
        [InlineData(new[] { 30.5f, 0f, 0f, 0f }, 2, "0:30:500")]
        [InlineData(new[] { 20f, 20f, 20f, 20f, 25f }, 5, "0:21:000")]
        public void RoundAverageIsTheSumOverTheRoundsPlayed(float[] times, int rounds, string text)
        {
            using var g = new Game().Start("RoundEnd");
            RoundEndScreen r = Game.Find<RoundEndScreen>();
            r.p2time = times;
            r.roundIndex = rounds;
            // Fed through p2time and roundIndex, both set on the screen just before this call.
            Assert.Equal(text, r.PlayerTimesAverage(1));
        }
    }
}
