/*
 * Tests the main menu's windows: volume, mute, fullscreen and cursor settings, the mode, credits,
 * terms, extras, achievements, and the trophy and publisher buttons. WithPlayer makes one profile,
 * so the menu is free of the new-player panel. Tests read both the screen text and the command
 * output, where sound calls are logged with their volumes. Some tests set Player or
 * ProjectSettings fields directly and reload MainMenu to see the effect. Tests of saved settings
 * end one Run and start another on its data folder.
 */
using System.IO;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MainMenuWindowsTests
    {
        /// <summary>
        /// A data folder is passed in only by the publisher test, so that its files sit beside it.
        /// </summary>
        private static Run WithPlayer(string dataFolder = null)
        {
            var run = new Run(dataFolder);
            run.Do("type NameInput Anna", "click NewPlayerPanel/ButtonOk");
            return run;
        }

        [Fact]
        public void SettingsSlidersSetTheVolumesAndTheMuteButtonsSilenceAndGiveThemBack()
        {
            using (var run = WithPlayer())
            {
                run.Do("click ButtonSettings");
                Assert.Contains("Windows/SettingsPanel/SliderMusic: 1.00", run.Screen);
                // The slider at 0.5 plays the menu music at 0.40, so music volume is scaled to 0.8
                // of the slider. Full volume gives 0.80, as the decline test shows.
                Assert.Contains("volume music_main_menu 0.40", run.Do("slide SliderMusic 0.5"));
                run.Do("slide SliderSound 0.3");
                // The sound slider at 0.3 plays the click at 0.30, unscaled.
                Assert.Contains("play sound_btn_click volume 0.30", run.Do("click ButtonMode", "click ModePanel/ButtonOk"));

                // Muting music sets its volume to 0. Muting sound drops its slider to 0, and both
                // icons show as disabled.
                Assert.Contains("volume music_main_menu 0.00", run.Do("click ButtonMusic"));
                run.Do("click ButtonSound");
                Assert.Contains("ButtonSound/Icon: [icon_sound] disabled", run.Screen);
                Assert.Contains("ButtonMusic/Icon: [icon_music] disabled", run.Screen);
                Assert.Contains("SliderSound: 0.00", run.Screen);
                // The click on the unmute button still plays at 0.00, the volume in force before
                // the unmute took effect.
                Assert.Contains("play sound_btn_click volume 0.00", run.Do("click ButtonSound"));

                // Unmuting gives back the volumes held before muting: 0.40 for music and a sound
                // slider of 0.30.
                Assert.Contains("volume music_main_menu 0.40", run.Do("click ButtonMusic"));
                // With carriage returns removed, a line break right after the icon shows that no
                // "disabled" follows it.
                Assert.Contains("ButtonSound/Icon: [icon_sound]\n", run.Screen.Replace("\r", ""));
                Assert.Contains("SliderSound: 0.30", run.Screen);
                Assert.Contains("SliderMusic: 0.50", run.Screen);
            }
        }

        [Fact]
        public void SettingsOkKeepsTheVolumesFullscreenAndCursorAcrossANewStart()
        {
            string folder;
            using (var run = WithPlayer())
            {
                // The menu starts in fullscreen with a custom cursor texture.
                Assert.True(Screen.fullScreen);
                Assert.NotNull(Cursor.texture);
                run.Do("click ButtonSettings", "slide SliderMusic 0.5", "slide SliderSound 0.3");
                run.Do("click ToggleFullscreen");
                Assert.False(Screen.fullScreen);
                // The system cursor toggle clears the custom texture, and a second click restores
                // the texture named cursor. The third click leaves the system cursor on when the
                // settings are saved.
                run.Do("click ToggleSystemCursor");
                Assert.Null(Cursor.texture);
                run.Do("click ToggleSystemCursor");
                Assert.Equal("cursor", Cursor.texture.name);
                run.Do("click ToggleSystemCursor", "click SettingsPanel/ButtonOk");
                Assert.DoesNotContain("SettingsPanel", run.Screen);
                folder = run.DataFolder;
            }
            // Fullscreen is set back before the new start, so the false read afterwards can only
            // come from the saved settings.
            Screen.fullScreen = true;
            using (var run = new Run(folder))
            {
                Assert.Contains("volume music_main_menu 0.40", run.Output);
                Assert.False(Screen.fullScreen);
                Assert.Null(Cursor.texture);
                run.Do("click ButtonSettings");
                Assert.Contains("SliderSound: 0.30", run.Screen);
                Assert.Contains("ToggleFullscreen/Off: [checkbox_off]", run.Screen);
                Assert.Contains("ToggleSystemCursor/On: [checkbox_on]", run.Screen);
            }
        }

        [Fact]
        public void SettingsDeclinePutsBackWhatWasThereWhenTheWindowOpened()
        {
            using (var run = WithPlayer())
            {
                run.Do("click ButtonSettings", "slide SliderMusic 0.5", "click ButtonSound", "click ToggleFullscreen", "click ToggleSystemCursor");
                // Decline restores every value as it was when the window opened: music goes from
                // 0.40 back to 0.80, sound is unmuted, and fullscreen and the custom cursor
                // return.
                string output = run.Do("click ButtonDecline");
                Assert.Contains("volume music_main_menu 0.80", output);
                Assert.True(Screen.fullScreen);
                Assert.Equal("cursor", Cursor.texture.name);
                Assert.DoesNotContain("SettingsPanel", run.Screen);

                run.Do("click ButtonSettings");
                Assert.Contains("SliderSound: 1.00", run.Screen);
                Assert.Contains("SliderMusic: 1.00", run.Screen);
                Assert.Contains("ToggleSystemCursor/Off: [checkbox_off]", run.Screen);
            }
        }

        [Fact]
        public void SettingsDeclineAfterAMuteKeepsItMutedAndUnmuteGivesBackTheVolumeItHad()
        {
            using (var run = WithPlayer())
            {
                // The saved state is music at 0.5 and muted.
                run.Do("click ButtonSettings", "slide SliderMusic 0.5", "click ButtonMusic", "click SettingsPanel/ButtonOk");
                // Moving the slider to 0.7 and then declining must leave the saved mute as it was.
                run.Do("click ButtonSettings", "slide SliderMusic 0.7", "click ButtonDecline", "click ButtonSettings");
                Assert.Contains("ButtonMusic/Icon: [icon_music] disabled", run.Screen);
                Assert.Contains("SliderMusic: 0.00", run.Screen);
                // Unmuting gives 0.40, from the 0.5 saved before the mute, not from the declined
                // 0.7.
                Assert.Contains("volume music_main_menu 0.40", run.Do("click ButtonMusic"));
            }
        }

        [Fact]
        public void ModeTogglesAreOneChoiceThatSettingsOkKeeps()
        {
            string folder;
            using (var run = WithPlayer())
            {
                // The mode window opens in place of the settings window.
                run.Do("click ButtonSettings", "click ButtonMode");
                Assert.DoesNotContain("SettingsPanel", run.Screen);
                Assert.Contains("ToggleNormal/On: [checkbox_on]", run.Screen);
                Assert.Contains("ToggleRelax/Off: [checkbox_off]", run.Screen);
                run.Do("click ToggleRelax");
                Assert.Contains("ToggleNormal/Off: [checkbox_off]", run.Screen);
                Assert.Contains("ToggleRelax/On: [checkbox_on]", run.Screen);
                // Clicking the toggle that is already on leaves it on.
                run.Do("click ToggleRelax");
                Assert.Contains("ToggleRelax/On: [checkbox_on]", run.Screen);

                // Mode OK returns to settings, and the choice is saved through the settings OK
                // that follows.
                run.Do("click ModePanel/ButtonOk");
                Assert.DoesNotContain("ModePanel", run.Screen);
                Assert.Contains("SettingsPanel/Title", run.Screen);
                run.Do("click SettingsPanel/ButtonOk");
                folder = run.DataFolder;
            }
            using (var run = new Run(folder))
            {
                run.Do("click ButtonSettings", "click ButtonMode");
                Assert.Contains("ToggleRelax/On: [checkbox_on]", run.Screen);
                Assert.Contains("ToggleNormal/Off: [checkbox_off]", run.Screen);
            }
        }

        [Fact]
        public void CreditsOpenFromSettingsAndOkReturns()
        {
            using (var run = WithPlayer())
            {
                // Credits replace the settings window, and OK brings settings back.
                run.Do("click ButtonSettings", "click ButtonCredits");
                Assert.Contains("Windows/CreditsPanel/Title: \"Credits\"", run.Screen);
                Assert.DoesNotContain("SettingsPanel", run.Screen);
                run.Do("click CreditsPanel/ButtonOk");
                Assert.DoesNotContain("CreditsPanel", run.Screen);
                Assert.Contains("SettingsPanel/Title", run.Screen);
            }
        }

        [Fact]
        public void TermsOpenTheirAddressesAndTheirWindowsReturn()
        {
            using (var run = WithPlayer())
            {
                // The privacy and terms buttons each log an OpenURL call, which is checked in the
                // command output.
                run.Do("click ButtonSettings", "click ButtonTerms");
                Assert.Contains("TermsOfUsePanel/Title: \"Terms of use\"", run.Screen);
                Assert.Contains("OpenURL http://studio.example/pp/", run.Do("click ButtonPrivacy"));
                Assert.Contains("OpenURL https://studio.example/tos", run.Do("click TermsOfUsePanel/ButtonTerms"));

                // Disable opens ad profiling in place of the terms window, and both its OK and its
                // Cancel return there.
                run.Do("click ButtonDisable");
                Assert.Contains("AdProfilingPanel/Title: \"Ad profiling\"", run.Screen);
                Assert.DoesNotContain("TermsOfUsePanel", run.Screen);
                run.Do("click AdProfilingPanel/ButtonOk");
                Assert.Contains("TermsOfUsePanel/Title", run.Screen);
                run.Do("click ButtonDisable", "click AdProfilingPanel/ButtonCancel");
                Assert.Contains("TermsOfUsePanel/Title", run.Screen);
                Assert.DoesNotContain("AdProfilingPanel", run.Screen);

                // Delete opens its own window in place of the terms window, and Cancel returns.
                run.Do("click TermsOfUsePanel/ButtonDelete");
                Assert.Contains("DeleteDataPanel/Title: \"Delete my data\"", run.Screen);
                Assert.DoesNotContain("TermsOfUsePanel", run.Screen);
                run.Do("click DeleteDataPanel/ButtonCancel");
                Assert.Contains("TermsOfUsePanel/Title", run.Screen);

                run.Do("click TermsOfUsePanel/ButtonOk");
                Assert.DoesNotContain("TermsOfUsePanel", run.Screen);
                Assert.Contains("SettingsPanel/Title", run.Screen);
            }
        }

        [Fact]
        public void ExtrasOpensAndCancelCloses()
        {
            using (var run = WithPlayer())
            {
                // Extras opens as a window within the MainMenu scene, and Cancel leaves the scene
                // unchanged.
                run.Do("click ButtonExtras");
                Assert.Contains("Windows/ExtrasPanel/ButtonArt/Caption: \"Concept art\"", run.Screen);
                run.Do("click ExtrasPanel/ButtonCancel");
                Assert.DoesNotContain("ExtrasPanel", run.Screen);
                Assert.Equal("MainMenu", Application.loadedLevelName);
            }
        }

        [Theory]
        [InlineData("ButtonArt", "ExtrasArt")]
        [InlineData("ButtonMusic", "ExtrasMusic")]
        [InlineData("ButtonGuide", "ExtrasGuide")]
        public void ExtrasButtonsFadeTheMenuOutAndGoThroughTheLoaderToTheirScene(string button, string scene)
        {
            using (var run = WithPlayer())
            {
                // Each extras button shows a shadow over the menu, reaches the Loader scene within
                // 1 s and its own scene within 5 s more. StartsWith works because the scene line
                // comes first in the screen text.
                run.Do("click ButtonExtras", "click ExtrasPanel/" + button);
                Assert.Contains("ShadowScene: [shadow]", run.Screen);
                run.Do("wait 1");
                Assert.Contains("scene Loader", run.Screen);
                run.Do("wait 4");
                Assert.StartsWith("scene " + scene, run.Screen);
            }
        }

        [Fact]
        public void AMusicExtrasTrackButtonPlaysItsTrack()
        {
            using (var run = WithPlayer())
            {
                // After 5 s in the music extras scene, a track button logs the playing of its
                // track.
                run.Do("click ButtonExtras", "click ExtrasPanel/ButtonMusic", "wait 5");
                Assert.Contains("play music_01 volume", run.Do("click Tracks/ButtonTrack1"));
            }
        }

        [Fact]
        public void TheExtrasTrophyButtonLeavesThroughTheLoaderForTheTrophyRoom()
        {
            using (var run = WithPlayer())
            {
                // Only the Loader stage is checked here: Player records the trophy scene as next
                // and MainMenu as last.
                run.Do("click ButtonExtras", "click ExtrasPanel/ButtonTrophy", "wait 1");
                Assert.Contains("scene Loader", run.Screen);
                Assert.Equal("ExtrasTrophy", Player.I.NextScene);
                Assert.Equal("MainMenu", Player.I.LastScene);
            }
        }

        [Fact]
        public void AchievementsShowWhichAreEarnedAndPressingOneDescribesIt()
        {
            using (var run = WithPlayer())
            {
                // One achievement is marked as earned before the panel opens.
                Player.I.achievements[(int)AchievementType.Hunter] = 1;
                run.Do("click ButtonAchievements");
                string screen = run.Screen.Replace("\r", "");
                Assert.Contains("Achievements/Hunter: [hunter]\n", screen);
                Assert.Contains("Achievements/FathersDaughter: [fathers_daughter_dis]\n", screen);
                // Splitting on "_dis]" gives one more piece than it has matches. With N enum
                // values and one earned, N - 1 achievements must show a disabled sprite.
                Assert.Equal(System.Enum.GetValues(typeof(AchievementType)).Length - 1, screen.Split("_dis]").Length - 1);
                Assert.DoesNotContain("Description/Panel", screen);

                // Pressing an achievement shows its description, and releasing hides it.
                run.Do("press Achievements/Hunter");
                Assert.Contains("Description/Panel/Title: \"Hunter\"", run.Screen);
                Assert.Contains("Description/Panel/Body: \"Wake a sleepyhead.\"", run.Screen);
                run.Do("release Achievements/Hunter");
                Assert.DoesNotContain("Description/Panel", run.Screen);

                run.Do("click AchievementsPanel/ButtonOk");
                Assert.DoesNotContain("AchievementsPanel", run.Screen);
            }
        }

        [Fact]
        public void TheTrophyButtonShowsFromLevelNineAndOnlyWhenTrophiesAreEnabled()
        {
            string folder;
            using (var run = WithPlayer())
            {
                // A new profile lacks the button. Level 9 is saved, and a new Run on that folder
                // shows it.
                Assert.DoesNotContain("ButtonTrophies", run.Screen);
                Player.I.MaxAvailableLevel = 9;
                Player.I.Save();
                folder = run.DataFolder;
            }
            using (var run = new Run(folder))
            {
                Assert.Contains("ButtonTrophies/Caption: \"Trophies\"", run.Screen);
                // The button follows the selected profile: a new profile hides it, and selecting
                // the first profile again shows it.
                run.Do("click ButtonPlayers", "click ButtonCreate", "type NameInput Bob", "click NewPlayerPanel/ButtonOk");
                Assert.DoesNotContain("ButtonTrophies", run.Screen);
                run.Do("click Player1", "click PlayersPanel/ButtonOk");
                Assert.Contains("ButtonTrophies/Caption: \"Trophies\"", run.Screen);

                // With trophies disabled and the menu reloaded, no profile shows the button.
                ProjectSettings.I.isTrophiesEnabled = false;
                Application.LoadLevel("MainMenu");
                run.Do("wait 1");
                Assert.DoesNotContain("ButtonTrophies", run.Screen);
                run.Do("click ButtonPlayers", "click Player2", "click Player1", "click PlayersPanel/ButtonOk");
                Assert.DoesNotContain("ButtonTrophies", run.Screen);
            }
        }

        /// <summary>The publisher's files, beside the data folder as the code reads them (dataPath/../fsdata).</summary>
        private static string WithPublisherFiles()
        {
            // A unique temporary root keeps runs apart. fsdata sits beside the returned data
            // folder, which this method does not create.
            string root = Path.Combine(Path.GetTempPath(), "program-test-" + System.Guid.NewGuid().ToString("N"));
            string fsdata = Path.Combine(root, "fsdata");
            Directory.CreateDirectory(fsdata);
            // The shortcut file supplies the address that the button opens.
            File.WriteAllText(Path.Combine(fsdata, "website.url"), "[InternetShortcut]\r\nURL=https://publisher.example/games\r\n");
            string logo = Path.Combine(Application.streamingAssetsPath, "Localization", "game_logo.png");
            // Both logo files are copies of the game logo, so the button has a picture to load.
            File.Copy(logo, Path.Combine(fsdata, "logo_na.png"));
            File.Copy(logo, Path.Combine(fsdata, "logo_a.png"));
            return Path.Combine(root, "data");
        }

        [Fact]
        public void ThePublisherButtonHidesInAPlainBuildAndOpensItsAddressInThePublishersBuild()
        {
            using (var run = WithPlayer(WithPublisherFiles()))
            {
                // In a plain build the button is inactive, so the click reports no active object.
                Assert.Contains("no active object MPCbutton", run.Do("click MPCbutton"));

                // Setting the build flag and reloading the menu brings up the button with a loaded
                // texture. One click then logs exactly one OpenURL to the shortcut's address.
                ProjectSettings.I.isIXVOTRA_build = true;
                Application.LoadLevel("MainMenu");
                run.Do("wait 1");
                GameObject button = Host.GameHost.Find("MPCbutton");
                Assert.NotNull(button);
                Texture picture = button.GetComponent<MeshRenderer>().material.mainTexture;
                Assert.NotNull(picture);
                Assert.True(picture.width > 0);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.Do("click MPCbutton"), "OpenURL https://publisher.example/games"));
            }
        }
    }
}
