/*
 * Tests the level interface on level 1: the start panel, the start message, timer progress and
 * stars, the task list, the finish panel, the pause window with its confirmations, and relax mode.
 * LevelOne makes a profile, marks the opening comics as seen and goes from the menu through the
 * map into the level. Begin then dismisses the two opening windows so that the clock runs.
 * Progress pulls the timer's value out of the screen text, so tests can compare it across waits.
 */
using System.Text.RegularExpressions;
using Host;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelGuiTests
    {
        // Level 1 (Levels/level_01.txt): food at Obstacle(Clone)#1 and #2, then the stone; tasks: gather 5 food, clear
        // 1 stone (its removal costs 1 food); star times 60, 90, 120 s. The opening comics counts as seen, so that Play
        // leads to the map.
        private static Run LevelOne(params string[] before)
        {
            // The commands in before run on the main menu once the profile exists, so settings
            // such as relax mode take effect in the level.
            var run = new Run();
            run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
            // The comics flag has to be set before Play is clicked. Otherwise Play would lead to
            // the comics instead of the map.
            Player.I.comicsShowed[0] = 1;
            run.Do(before);
            // The first Play reaches the map after 4.5 s. The second Play opens level 1, which has
            // loaded after 9 s.
            run.Do("click ButtonPlay", "wait 4.5", "click ButtonPlay", "wait 9");
            return run;
        }

        private static void Begin(Run run)
        {
            run.Do("click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk");
        }

        private static string Progress(Run run)
        {
            // Returns the matched text, for example "TimerPanel/Progress: 0.95", or an empty
            // string when no timer is on screen.
            return Regex.Match(run.Screen, @"TimerPanel/Progress: [\d.]+").Value;
        }

        [Fact]
        public void StartPanelShowsTheLevelItsOkSlidesThePanelsInAndStartMessageStartsTheClock()
        {
            using (var run = LevelOne())
            {
                string screen = run.Screen;
                Assert.Contains("Windows/StartPanel/Title: \"Level 1\"", screen);
                Assert.Contains("Windows/StartPanel/Text: \"A new village starts here.", screen);
                Assert.Contains("StartPanel/Tasks/Task1/Text: \"Gather food (5)\"", screen);
                Assert.Contains("StartPanel/Tasks/Task2/Text: \"Clear the stones (1)\"", screen);
                Assert.DoesNotContain("StartPanel/Tasks/Task3", screen);

                // OK starts the slide-in animations of the bottom panel and the timer panel.
                run.Do("click StartPanel/ButtonOk");
                Assert.True(GameHost.Find("GUI/BottomPanel").GetComponent<Animation>().isPlaying);
                Assert.True(GameHost.Find("GUI/TimerPanel").GetComponent<Animation>().isPlaying);
                Assert.DoesNotContain("StartPanel", run.Screen);
                run.Do("wait 5");
                Assert.Contains("Windows/StartMessage/Text: \"Complete the goals as fast as you can!\"", run.Screen);
                // Progress stays at 1.00 while the start message is still open.
                Assert.Equal("TimerPanel/Progress: 1.00", Progress(run));

                run.Do("click StartMessage/ButtonOk", "wait 6");
                Assert.DoesNotContain("StartMessage", run.Screen);
                // 6 s of the 120 s limit gives 1 - 6/120 = 0.95. The 0.94 to 0.97 range leaves
                // room for frame timing.
                Assert.Matches(@"Progress: 0\.9[4-7]", Progress(run));
            }
        }

        [Fact]
        public void TasksTickOffTheFinishPanelShowsTheStarsTheyAreSavedAndContinueOpensTheNextLevel()
        {
            string folder;
            using (var run = LevelOne())
            {
                Begin(run);
                // The single worker fetches the two food piles one after the other. After 12 s the
                // first load has brought 3 food, which leaves 2 to gather.
                run.Do("click Obstacle(Clone)#1", "click Obstacle(Clone)#2", "wait 12");
                Assert.Contains("Tasks/Task1/Text: \"Gather food (2)\"", run.Screen);
                // By 24 s the second load has arrived, Task1 completes, and its sound plays.
                Assert.Contains("play sound_task_completed", run.Do("wait 12"));
                Assert.DoesNotContain("Tasks/Task1", run.Screen);
                Assert.Contains("Tasks/Task2/Text: \"Clear the stones (1)\"", run.Screen);

                // With both food piles gone, Obstacle #1 is now the stone. Clearing it ends the
                // level at about 44 s, under the 60 s star time, so all three stars remain.
                string output = run.Do("click Obstacle(Clone)#1", "wait 20");
                Assert.Contains("play sound_firework", output);
                Assert.Contains("play sound_mission_completed", output);
                string screen = run.Screen;
                Assert.DoesNotContain("Tasks/Task2", screen);
                Assert.Contains("Windows/FinishPanel/Star3: [finish_star]", screen);
                Assert.Contains("FinishPanel/ButtonsExpert/ButtonContinue", screen);

                // Continue leads back to the map, where level 2 now carries its flag.
                run.Do("click ButtonContinue", "wait 7");
                Assert.Contains("scene MetaMap", run.Screen);
                Assert.Contains("Levels/Level01: [spot_5]", run.Screen);
                Assert.Contains("Levels/Level02/Flag: [flag]", run.Screen);
                folder = run.DataFolder;
            }
            // A new Run on the same data folder shows that the map progress was saved.
            using (var run = new Run(folder))
            {
                run.Do("click ButtonPlay", "wait 4.5");
                Assert.Contains("Levels/Level01: [spot_5]", run.Screen);
                Assert.Contains("Levels/Level02/Flag: [flag]", run.Screen);
            }
        }

        [Fact]
        public void StarsAreLostAtTheStarTimesTheFinishShowsWhatIsLeftRestartPlaysAgainAndRelaxModeHidesTheTimer()
        {
            using (var run = LevelOne())
            {
                Begin(run);
                run.Do("click Obstacle(Clone)#1", "click Obstacle(Clone)#2");
                // The timer counts 0.2 s for each wait of 0.2 s, which ends at a frame: 7 frames of 1/30 s.
                Assert.Contains("play sound_clocking", run.Do("wait 72"));
                Assert.DoesNotContain("TimerPanel/Star1", run.Screen);
                Assert.Contains("TimerPanel/Star2", run.Screen);
                // 36 s more make 108 s in all, past 90, so the second star goes.
                run.Do("wait 36");
                Assert.DoesNotContain("TimerPanel/Star2", run.Screen);

                // Finishing now leaves one star and the normal set of buttons, which includes
                // Restart.
                run.Do("click Obstacle(Clone)#1", "wait 20");
                string screen = run.Screen;
                Assert.Contains("Windows/FinishPanel/Star1", screen);
                Assert.DoesNotContain("Windows/FinishPanel/Star2", screen);
                Assert.Contains("FinishPanel/ButtonsNormal/ButtonRestart", screen);

                // Restart reloads the game scene at the start panel, with the timer stars back.
                run.Do("click ButtonRestart", "wait 3");
                Assert.Contains("scene Game_temp", run.Screen);
                Assert.Contains("Windows/StartPanel/Title: \"Level 1\"", run.Screen);
                Assert.Contains("TimerPanel/Star1", run.Screen);
            }
            // Relax mode is chosen in the main menu settings before the level opens. The resources
            // panel still shows, but no timer panel does.
            using (var run = LevelOne("click ButtonSettings", "click ButtonMode", "click ToggleRelax", "click ModePanel/ButtonOk",
                "click SettingsPanel/ButtonOk"))
            {
                Begin(run);
                Assert.Contains("GUI/ResourcesPanel/Food", run.Screen);
                Assert.DoesNotContain("TimerPanel", run.Screen);
            }
        }

        [Fact]
        public void PauseStopsTimeContinueResumesSettingsReturnsAndRestartMapAndMenuAskFirst()
        {
            using (var run = LevelOne())
            {
                Begin(run);
                // The progress read at the moment of pausing must not change over 5 s of waiting.
                run.Do("wait 3", "click ButtonPause");
                string paused = Progress(run);
                run.Do("wait 5");
                Assert.Equal(paused, Progress(run));
                Assert.Contains("Windows/PausePanel/Title: \"Pause\"", run.Screen);
                run.Do("click PausePanel/ButtonContinue", "wait 3");
                Assert.NotEqual(paused, Progress(run));
                Assert.DoesNotContain("PausePanel", run.Screen);

                // Settings opened from the pause window return to the pause window on OK.
                run.Do("click ButtonPause", "click PausePanel/ButtonSettings");
                Assert.Contains("Windows/SettingsPanel/SliderMusic", run.Screen);
                run.Do("click SettingsPanel/ButtonOk");
                Assert.Contains("Windows/PausePanel/Title", run.Screen);

                // Restart asks first. No goes back to the pause window, and Yes reloads the level
                // at its start panel.
                run.Do("click ButtonRestart");
                Assert.Contains("ConfirmPanel/Body: \"Start the level again? What you have done here will be lost.\"", run.Screen);
                run.Do("click ButtonNo");
                Assert.Contains("Windows/PausePanel/Title", run.Screen);
                run.Do("click ButtonRestart", "click ButtonYes", "wait 2");
                Assert.Contains("Windows/StartPanel/Title", run.Screen);

                Begin(run);
                run.Do("click ButtonPause", "click ButtonMap");
                Assert.Contains("ConfirmPanel/Body: \"Leave the level for the map?", run.Screen);
                run.Do("click ButtonYes", "wait 7");
                Assert.Contains("scene MetaMap", run.Screen);

                // From the map, Play and 9 s enter the level again so the main-menu route can be
                // tried.
                run.Do("click ButtonPlay", "wait 9");
                Begin(run);
                run.Do("click ButtonPause", "click ButtonMenu");
                Assert.Contains("ConfirmPanel/Body: \"Leave the level for the main menu?", run.Screen);
                run.Do("click ButtonYes", "wait 7");
                Assert.Contains("scene MainMenu", run.Screen);
            }
        }
    }
}
