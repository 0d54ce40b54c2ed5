/*
 * Creates a player in one Run, sets the maximum level and one Armor trophy, and saves. It then
 * opens a second Run on the same data folder and checks the trophy scene: the saved trophy is
 * shown, its tooltip appears on hover and goes on unhover, and Back returns to the main menu.
 */
using TimeManagerEngine;
using Xunit;

namespace Game.Tests
{
    public class TrophyRoomTests
    {
        [Fact]
        public void TheRoomShowsTheEarnedTrophiesWithTheirTooltipAndBackReturns()
        {
            string folder;
            using (var first = new Run())
            {
                first.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
                Player.I.MaxAvailableLevel = 9;
                Player.I.trophies[(int)TrophyType.Armor] = 1;
                // Saving lets the second Run, opened on this folder, load the trophy.
                Player.I.Save();
                folder = first.DataFolder;
            }
            using (var run = new Run(folder))
            {
                run.Do("click ButtonTrophies", "wait 5");
                Assert.Contains("scene ExtrasTrophy", run.Screen);
                Assert.Contains("Canvas/Trophies/Armor: [image]", run.Screen);
                // Sphere's count was never set, so its entry must be missing.
                Assert.DoesNotContain("Trophies/Sphere", run.Screen);
                Assert.Contains("ButtonBack/Caption: \"Back to the menu\"", run.Screen);

                run.Do("hover Armor");
                Assert.Contains("Tooltip/Header: \"The Armor\"", run.Screen);
                run.Do("unhover Armor");
                Assert.DoesNotContain("Tooltip", run.Screen);

                run.Do("click ButtonBack", "wait 1.5");
                Assert.Contains("scene MainMenu", run.Screen);
            }
        }
    }
}
