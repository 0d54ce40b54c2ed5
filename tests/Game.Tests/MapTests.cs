using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests
    {
        [Fact]
        public void PlayGoesThroughTheLoaderAndTheFirstTimeTheComicsToTheMapWhereOnlyLevelOneIsOpen()
        {
            string folder;
            using (var run = new Run())
            {
                run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk", "click ButtonPlay", "wait 1.5");
                Assert.Contains("scene Loader", run.Screen);
                Assert.Matches(@"ProgressBar: 0\.[1-8]", run.Screen);
                run.Do("wait 3");
                Assert.Contains("scene Comics_new01", run.Screen);
                run.Do("click ButtonNext", "wait 1", "click ButtonNext", "wait 1", "click ButtonNext", "wait 6");
                Assert.Contains("scene MetaMap", run.Screen);
                Assert.Contains("Levels/Level01/Flag: [flag]", run.Screen);
                Assert.Contains("Levels/Level02: [spot_1]", run.Screen);
                run.Do("click Level02");
                Assert.DoesNotContain("Level02/Flag", run.Screen);
                Assert.Equal(1, Player.I.CurrentLevel);
                folder = run.DataFolder;
            }
            using (var run = new Run(folder))
            {
                run.Do("click ButtonPlay", "wait 4.5");
                Assert.Contains("scene MetaMap", run.Screen);
            }
        }

        [Fact]
        public void TheMapShowsTheStarsMakesAClickedOpenLevelCurrentAndPlaysItThroughTheLoader()
        {
            using (var run = new Run())
            {
                run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
                Player.I.MaxAvailableLevel = 2;
                Player.I.CurrentLevel = 2;
                Player.I.levelStars[0] = 2;
                run.Do("click ButtonPlay", "wait 4.5");
                Assert.Contains("Levels/Level01: [spot_4]", run.Screen);
                Assert.Contains("Levels/Level02/Flag: [flag]", run.Screen);

                run.Do("click Level01");
                string screen = run.Screen;
                Assert.Contains("Levels/Level01/Flag: [flag]", screen);
                Assert.Contains("Levels/Level01/Stars/Star2: [star]", screen);
                Assert.DoesNotContain("Star3", screen);
                Assert.Contains("Levels/Level02: [spot_2]", screen);

                run.Do("click ButtonPlay", "wait 1");
                Assert.Contains("scene Loader", run.Screen);
                run.Do("wait 6");
                Assert.Contains("scene Game_temp", run.Screen);
                Assert.Equal(1, Player.I.CurrentLevel);
            }
        }

        [Fact]
        public void AfterTheLastShippedLevelItStaysCurrentOnTheMapAndPlayReplaysIt()
        {
            using (var run = Run.Level(20))
            {
                Object.FindObjectOfType<TaskManager>().Edt_ForceWin();
                run.Do("wait 6", "click ButtonContinue", "wait 7");
                Assert.Contains("Levels/Level20/Flag: [flag]", run.Screen);
                run.Do("click ButtonPlay", "wait 9");
                Assert.Contains("GUI/TimerPanel/Level: \"Level 20\"", run.Screen);
                Assert.Equal(20, Player.I.MaxAvailableLevel);
            }
        }
    }
}
