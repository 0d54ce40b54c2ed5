using Xunit;

namespace Game.Tests
{
    public class ComicsTests
    {
        [Fact]
        public void TheOpeningComicsPlaysItsMusicScrollsItsPanelsAndLeadsToTheMapOnce()
        {
            using (var run = new Run())
            {
                run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk", "click ButtonPlay", "wait 6");
                Assert.Contains("scene Comics_new01", run.Screen);
                Assert.Contains("play music_comics", run.Output);
                Assert.Contains("Panel1/Text: \"Long ago the valley was a thriving land.\"", run.Screen);

                run.Do("click ButtonNext", "wait 1", "click ButtonNext", "wait 1");
                Assert.Contains("scene Comics_new01", run.Screen);
                run.Do("click ButtonNext", "wait 6");
                Assert.Contains("scene MetaMap", run.Screen);
                Assert.Equal(1, Player.I.comicsShowed[0]);
            }
        }
    }
}
