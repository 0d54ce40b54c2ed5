using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test drives a full run through a comics scene. comicsShowed[0] marks the opening comics
    /// and comicsShowed[1] the one after level 12; each is set to 1 once shown.
    /// </summary>
    public class ComicsTests
    {
        [Fact]
        public void TheOpeningComicsPlaysItsMusicScrollsItsPanelsAndLeadsToTheMapOnce()
        {
            using (var run = new Run())
            {
                // A new profile has not seen the opening comics, so its first Play leads to
                // Comics_new01 and not to the map.
                run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk", "click ButtonPlay", "wait 6");
                Assert.Contains("scene Comics_new01", run.Screen);
                Assert.Contains("play music_comics", run.Output);
                Assert.Contains("Panel1/Text: \"Long ago the valley was a thriving land.\"", run.Screen);

                // Two Next clicks keep the comics scene; only the third leads on to MetaMap.
                run.Do("click ButtonNext", "wait 1", "click ButtonNext", "wait 1");
                Assert.Contains("scene Comics_new01", run.Screen);
                run.Do("click ButtonNext", "wait 6");
                Assert.Contains("scene MetaMap", run.Screen);
                Assert.Equal(1, Player.I.comicsShowed[0]);
            }
        }

        [Fact]
        public void FinishingLevelTwelveShowsItsComicsOnceWhosePagesLeadToTheNextLevel()
        {
            string folder;
            using (var first = new Run())
            {
                first.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
                // With the opening comics marked seen, Play goes to the map. The profile is saved
                // so that the second Run loads level 12 from the data folder.
                Player.I.comicsShowed[0] = 1;
                Player.I.MaxAvailableLevel = 12;
                Player.I.CurrentLevel = 12;
                Player.I.Save();
                folder = first.DataFolder;
            }
            using (var run = new Run(folder))
            {
                run.Do("click ButtonPlay", "wait 5", "click ButtonPlay", "wait 9", "click StartPanel/ButtonOk", "wait 2", "click StartMessage/ButtonOk");
                Object.FindObjectOfType<TaskManager>().Edt_ForceWin();
                // Continue after winning level 12 leads to Comics_new02 before level 13. The
                // comics counts as seen as soon as it shows.
                run.Do("wait 6", "click ButtonContinue", "wait 6");
                Assert.Contains("scene Comics_new02", run.Screen);
                Assert.Contains("Canvas/Page1/Text: \"The valley is green again.\"", run.Screen);
                Assert.Equal(1, Player.I.comicsShowed[1]);

                run.Do("click ButtonNext", "wait 1.5");
                Assert.DoesNotContain("Page1", run.Screen);
                Assert.Contains("Canvas/Page2/Text", run.Screen);
                // The last page leads to the game scene with the current level moved on to 13.
                run.Do("click ButtonNext", "wait 12");
                Assert.Contains("scene Game_temp", run.Screen);
                Assert.Equal(13, Player.I.CurrentLevel);
            }
        }
    }
}
