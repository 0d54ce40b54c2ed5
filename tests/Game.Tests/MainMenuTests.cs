/*
 * Tests how the main menu handles profiles: the state on a first start, windows blocking clicks,
 * and creating, checking, selecting, deleting and keeping profiles, plus quitting. WithPlayers
 * creates each given name in turn. It opens the create panel from the players panel whenever the
 * panel is not already open, as it is on a first start. Tests that check saved data keep the run's
 * data folder and start a second Run on it.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests
    {
        private static Run WithPlayers(params string[] names)
        {
            var run = new Run();
            foreach (string name in names)
            {
                // On a first start the new-player panel is already open. For later names it has to
                // be opened through the players panel.
                if (!run.Screen.Contains("NewPlayerPanel/Title"))
                    run.Do("click ButtonPlayers", "click ButtonCreate");
                run.Do("type NameInput " + name, "click NewPlayerPanel/ButtonOk", "click PlayersPanel/ButtonOk");
            }
            return run;
        }

        [Fact]
        public void FirstStartShowsTheMenuPlaysItsMusicAndAsksForAName()
        {
            using (var run = new Run())
            {
                Assert.Contains("play music_main_menu", run.Output);
                Assert.Contains("scene MainMenu", run.Screen);
                Assert.Contains("Windows/NewPlayerPanel/NameInput/Text: \"Type your name here\"", run.Screen);
                Assert.Contains("Windows/NewPlayerPanel/ButtonCancel: disabled", run.Screen);
            }
        }

        [Fact]
        public void TheWindowShownCoversTheMenuFromClicks()
        {
            using (var run = new Run())
            {
                // A click on a menu button that lies under an open window is reported as covered
                // and does nothing.
                Assert.Contains("ButtonQuit is covered by Windows/NewPlayerPanel", run.Do("click ButtonQuit"));
                Assert.DoesNotContain("ConfirmPanel", run.Screen);
                Assert.Contains("NewPlayerPanel/Title", run.Screen);
            }
        }

        [Fact]
        public void AProfileIsMadeSelectedAndGreeted()
        {
            using (var run = new Run())
            {
                // The name is typed with spaces around it, and the greeting shows it trimmed.
                run.Do("type NameInput  Anna ", "click NewPlayerPanel/ButtonOk");
                Assert.Contains("Menu/WelcomeLabel: \"Welcome, Anna\"", run.Screen);
                Assert.DoesNotContain("NewPlayerPanel/Title", run.Screen);
            }
        }

        [Theory]
        [InlineData("", "Please enter a name.")]
        [InlineData("Anna", "A player with this name already exists.")]
        public void AnEmptyOrTakenNameShowsItsErrorAndOkReturnsToThePanel(string name, string error)
        {
            // Each case runs once one profile exists: the empty name fails the first check, and
            // the repeated name fails the second.
            using (var run = WithPlayers("Anna"))
            {
                run.Do("click ButtonPlayers", "click ButtonCreate", "type NameInput " + name, "click NewPlayerPanel/ButtonOk");
                Assert.Contains("Windows/MessagePanel/Body: \"" + error + "\"", run.Screen);
                run.Do("click MessagePanel/ButtonOk");
                Assert.Contains("NewPlayerPanel/Title", run.Screen);
                Assert.DoesNotContain("MessagePanel", run.Screen);
            }
        }

        [Fact]
        public void ThePlayersPanelListsSelectsAndDeletesAfterConfirming()
        {
            using (var run = WithPlayers("Anna", "Bob"))
            {
                // The last profile created is the selected one.
                run.Do("click ButtonPlayers");
                Assert.Contains("Player2: \"Bob\"", run.Screen);
                Assert.Contains("Player2/Selected", run.Screen);
                run.Do("click Player1");
                Assert.Contains("Player1/Selected", run.Screen);
                Assert.Contains("\"Welcome, Anna\"", run.Screen);

                // Delete asks first. No keeps the list, and Yes removes the selected profile,
                // after which the next one moves up to Player1.
                run.Do("click ButtonDelete");
                Assert.Contains("\"Do you really want to delete the player Anna?\"", run.Screen);
                run.Do("click ButtonNo");
                Assert.Contains("Player1: \"Anna\"", run.Screen);

                run.Do("click ButtonDelete", "click ButtonYes");
                Assert.Contains("Player1: \"Bob\"", run.Screen);
                Assert.DoesNotContain("Anna", run.Screen);
                run.Do("click PlayersPanel/ButtonOk");
                Assert.DoesNotContain("PlayersPanel", run.Screen);
            }
        }

        [Fact]
        public void ProfilesAndTheSelectedOneAreThereAfterANewStart()
        {
            string folder;
            using (var run = WithPlayers("Anna", "Bob"))
            {
                // The first profile is selected before OK, so the new start shows that the
                // selection itself was saved.
                run.Do("click ButtonPlayers", "click Player1", "click PlayersPanel/ButtonOk");
                folder = run.DataFolder;
            }
            using (var run = new Run(folder))
            {
                Assert.Contains("\"Welcome, Anna\"", run.Screen);
                Assert.DoesNotContain("NewPlayerPanel", run.Screen);
                run.Do("click ButtonPlayers");
                Assert.Contains("Player2: \"Bob\"", run.Screen);
            }
        }

        [Fact]
        public void QuitAsksNoReturnsYesSavesAndEnds()
        {
            using (var run = WithPlayers("Anna"))
            {
                // The saved file is removed first, so finding the name in it afterwards shows that
                // quitting wrote it.
                File.Delete(Path.Combine(run.DataFolder, "players.json"));
                run.Do("click ButtonQuit");
                Assert.Contains("\"Do you really want to quit the game?\"", run.Screen);
                run.Do("click ButtonNo");
                Assert.DoesNotContain("ConfirmPanel", run.Screen);
                Assert.False(run.Host.Ended);

                // Yes ends the host.
                run.Do("click ButtonQuit", "click ButtonYes");
                Assert.True(run.Host.Ended);
                Assert.Contains("Anna", File.ReadAllText(Path.Combine(run.DataFolder, "players.json")));
            }
        }
    }
}
