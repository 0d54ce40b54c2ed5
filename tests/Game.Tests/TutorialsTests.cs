using System.IO;
using System.Text.RegularExpressions;
using Host;
using TimeManagerEngine;
using Xunit;
using static Game.Tests.Run;

namespace Game.Tests
{
    // The tutorials (Prefabs.Tutorials, on levels 2, 3, 7 to 10, 12 and 13), the tutorial button, and the hints in play:
    // the info panel of a hovered object, the upgrade icon, the highlighting of what can be done, the S key's picture.
    public class TutorialsTests
    {
        /// <summary>
        /// Path prefix of the level 3 tutorial's steps on the screen.
        /// </summary>
        private const string Tutorial03 = "Managers/TutorialsManager/Tutorial03(Clone)/";

        /// <summary>
        /// The blocker exists only while a tutorial holds the interface.
        /// </summary>
        private static bool Blocked { get { return GameHost.Find("GUI/UIBlocker") != null; } }

        /// <summary>
        /// Substring count. It hides Run.Count, which counts whole lines.
        /// </summary>
        private static int Count(string text, string part)
        {
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        // Level 3: food at (-100, 80) (Obstacle#1) and (100, -120) (#2), wood; one worker.
        [Fact]
        public void TheLevelsTutorialStartsWithTheClockItsButtonsPassTheClickOnAndItEndsWhenItsStepsAreDone()
        {
            using (var run = Level(3, true))
            {
                Assert.Contains(Tutorial03 + "Step1/Tip: \"Click the food: your worker goes for it.\"", run.Screen);
                Assert.True(Blocked);
                Assert.True(TimerPanel.I.PauseTimer);
                // A click on a covered button is reported as covered and does not pause the game.
                Assert.Contains("ButtonPause is covered by GUI/UIBlocker", run.Do("click ButtonPause"));

                run.Do("click Step1/ButtonFood", "wait 1");
                Assert.Contains(Tutorial03 + "Step2/Tip", run.Screen);
                Assert.DoesNotContain("Step1", run.Screen);
                Assert.Contains("Worker(Clone)/Model", run.Screen);
                // Between steps game time stands still, even though the worker has set out.
                Assert.Equal(0f, AppTimer.I.gameTimeScale);

                run.Do("click Step2/ButtonFood");
                // Both food carry a checkmark during step 2; after step 3 only one is left.
                Assert.Equal(2, Count(run.Screen, "Checkmark(Clone): [checkmark]"));
                run.Do("click Step3/ButtonFood");
                Assert.Equal(1, Count(run.Screen, "Checkmark(Clone): [checkmark]"));
                Assert.DoesNotContain("Tutorial03(Clone)", run.Screen);
                Assert.False(Blocked);
                Assert.False(TimerPanel.I.PauseTimer);
                // After the last step the blocker, the paused timer and the stopped time are all
                // undone.
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
            }
        }

        [Fact]
        public void TheTutorialButtonAsksThenTurnsTheTutorialOffOrOnAgainWithTheLevelAndTheChoiceIsKept()
        {
            // The choice made in the first run must survive a new start on the same folder.
            string folder;
            using (var run = Level(3, true))
            {
                run.Do("click ButtonTutorial");
                Assert.Contains("ConfirmPanel/Body: \"Turn the tutorial off?\"", run.Screen);
                run.Do("click ButtonYes", "wait 1");
                Assert.DoesNotContain("Tutorial03(Clone)", run.Screen);
                Assert.Contains("GUI/ButtonTutorial/Caption: \"Tutorial on\"", run.Screen);
                Assert.False(Blocked);
                Assert.False(TimerPanel.I.PauseTimer);
                folder = run.DataFolder;
            }
            using (var run = new Run(folder))
            {
                Assert.False(Player.I.TutorialEnabled);
                run.Do("click ButtonPlay", "wait 5", "click ButtonPlay", "wait 9", "click StartPanel/ButtonOk", "wait 2",
                    "click StartMessage/ButtonOk", "click ButtonTutorial");
                Assert.Contains("ConfirmPanel/Body: \"Turn the tutorial on? The level starts again.\"", run.Screen);
                // Turning the tutorial on starts the level again, so its start panel and message
                // are clicked through once more.
                run.Do("click ButtonYes", "wait 3", "click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk");
                Assert.Contains(Tutorial03 + "Step1/Tip", run.Screen);
                Assert.Contains("GUI/ButtonTutorial/Caption: \"Tutorial off\"", run.Screen);
            }
        }

        // Level 1: food (Obstacle#1, #2), the stone (#3: a worker and 1 food to clear; gives 1 stone); no food at first.
        [Fact]
        public void AnObjectHoveredForHalfASecondShowsWhatItNeedsInRedWhenTooLittleFollowsTheResourcesAndHides()
        {
            using (var run = Level(1, true))
            {
                // 0.3 s is under the half second, so no panel yet; the next 0.3 s passes it.
                run.Do("hover Obstacle(Clone)#3", "wait 0.3");
                Assert.DoesNotContain("InfoPanel", run.Screen);
                run.Do("wait 0.3");
                string screen = run.Screen;
                Assert.Contains("InfoPanels/InfoPanel2/Title: \"Stones\"", screen);
                Assert.Contains("InfoPanel2/Need/Icon2: [resurses_food_1]", screen);
                Assert.Contains("InfoPanel2/Give/Value: \"1\"", screen);
                // Red because the stone needs 1 food and the level starts with none.
                Assert.Contains("InfoPanel2/Need/Value2: \"1\" #FF0000", screen);

                run.Do("click Obstacle(Clone)#1", "wait 12");
                Assert.Contains("GUI/ResourcesPanel/Food: \"3\"", run.Screen);
                // With "\r" stripped, a line ending right after the value means no colour, so the
                // value is no longer red once 3 food are in.
                Assert.Contains("InfoPanel2/Need/Value2: \"1\"\n", run.Screen.Replace("\r", ""));
                run.Do("unhover Obstacle(Clone)#2"); // the stone, now that the first food is gone
                Assert.DoesNotContain("InfoPanel", run.Screen);
            }
        }

        // Level 1: the level is started again while the first food's info panel shows; the new start still loads the level.
        [Fact]
        public void AnInfoPanelShownWhenTheLevelIsLeftLeavesTheNextStartWhole()
        {
            using (var run = Level(1, false))
            {
                // Restart is pressed while the hovered food's panel is shown.
                run.Do("hover Obstacle(Clone)#1", "wait 1", "click ButtonPause", "click ButtonRestart", "click ButtonYes", "wait 3");
                Assert.Contains("ObjectsManager/Obstacle(Clone): [res_food]", run.Screen);
            }
        }

        // Level 9: the house may grow to a big house (5 food, 10 wood, 5 stone); 7 wood at first, wood (Obstacle#4) gives 3.
        [Fact]
        public void TheUpgradeIconSaysWhetherThereIsEnoughForTheUpgradeAsTheResourcesChange()
        {
            using (var run = Level(9, false))
            {
                Assert.Contains("House01(Clone)/UpgradeIcon: [building_not_enough_resources_to_upgrade]", run.Screen);
                run.Do("click Obstacle(Clone)#4", "wait 16");
                // 7 wood at first plus 3 gives the 10 the upgrade needs.
                Assert.Contains("GUI/ResourcesPanel/Wood: \"10\"", run.Screen);
                Assert.Contains("House01(Clone)/UpgradeIcon: [building_enough_resources_to_upgrade]", run.Screen);
            }
        }

        // Level 1: only the two food can be taken now (the stone needs food, the wood lies behind it, the house place
        // needs 5 wood). The highlighter looks every 15 seconds from the level's start; a pulse lasts 3.6 seconds.
        [Fact]
        public void EveryFifteenSecondsWhatCanBeDoneIsHighlighted()
        {
            using (var run = Level(1, true))
            {
                int most = 0, unlit = 0, others = 0;
                // 30 polls of 0.5 s span 15 s from the level's start, which holds at least one
                // highlight. A 3.6 s pulse leaves unlit polls too.
                for (int i = 0; i < 30; i++)
                {
                    run.Do("wait 0.5");
                    string screen = run.Screen;
                    int food = Count(screen, "highlightElement: [res_food]");
                    most = System.Math.Max(most, food);
                    unlit += food == 0 ? 1 : 0;
                    others += Count(screen, "highlightElement") - food;
                }
                // Both food were lit at the same moment.
                Assert.Equal(2, most);
                Assert.True(unlit > 0);
                // Nothing but the two food is ever highlighted.
                Assert.Equal(0, others);
            }
        }

        [Fact]
        public void TheSKeyHidesTheInterfaceWritesAPictureOfTheLevelAndShowsTheInterfaceAgain()
        {
            using (var run = Level(1, true))
            {
                run.Do("key S");
                Assert.DoesNotContain("GUI/", run.Screen);
                Assert.Contains("ObjectsManager/House01(Clone): [house01]", run.Screen);
                // After a second the interface is back.
                run.Do("wait 1");
                Assert.Contains("GUI/ResourcesPanel/Food", run.Screen);
                // The picture is written into the run's data folder as 1.png.
                byte[] png = File.ReadAllBytes(Path.Combine(run.DataFolder, "1.png"));
                // A PNG file begins with byte 0x89 followed by 'P'.
                Assert.Equal(0x89, png[0]);
                Assert.Equal((byte)'P', png[1]);
            }
        }
    }
}
