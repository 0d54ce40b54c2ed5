/*
 * Controls the main menu scene. Start hides desktop-only buttons on mobile, sets the trophy
 * buttons and cursor, plays the menu music and starts a fade-in from black. The fade-in also makes
 * sure a profile is selected. Button handlers either open a panel through windowManager or fade to
 * black and load the Loader scene after storing the destination in Player.I.NextScene. The quit
 * dialog is set up through the static GUIPanelsParams fields, and its yes and no callbacks close
 * it.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
    {
        public wqWindowManager windowManager;
        [SerializeField] private Animation bottomPanelAnim;
        [SerializeField] private tk2dSprite shadowScene;
        [SerializeField] private GameObject exitButton;
        [SerializeField] private GameObject trophyButton;
        [SerializeField] private GameObject welcomeLabel;
		[SerializeField] private GameObject profilesButton;
		[SerializeField] private GameObject gameNameText;
		[SerializeField] private GameObject _trophyButton;

        private void Start()
        {
			// On Android and iOS the exit button, welcome label and profiles button are hidden. On
			// those platforms FadeIn creates a profile without asking.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				exitButton.SetActive(false);
				welcomeLabel.SetActive(false);
				profilesButton.SetActive(false);
			}
			// With no profiles yet, _trophyButton keeps its scene state until NewPlayerPanel adds
			// one and calls CheckTrophyButton.
			if (Player.I.Ids.Count > 0)
			{
				CheckTrophyButton();
			}
            StartCoroutine(FadeIn());

            wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_main_menu);
            // trophyButton is a separate object from _trophyButton. This one is hidden only by the
            // project setting, while the other follows level progress.
            if (!wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                trophyButton.SetActive(false);
            }
            // A null texture hands the cursor back to the operating system. Otherwise the
            // configured texture is used, with its hotspot at the top-left corner.
            if (Player.Instance.SystemCursor) 
			{
				Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
			}
			 
			else
			{
				Cursor.SetCursor(wqGlobalSingletonBehaviour<ProjectSettings>.I.cursorTexture, Vector2.zero, CursorMode.Auto);
			}
			// gameNameText is optional. An unassigned reference tests false through Unity's
			// object-to-bool conversion.
			if (gameNameText) {
				gameNameText.SetActive (wqGlobalSingletonBehaviour<ProjectSettings>.I.showLocalizedGameName);
			}
			
        }

		public void CheckTrophyButton()
		{
			// Shown only from level 9 on. For example, MaxAvailableLevel 8 hides it and 9 shows
			// it. NewPlayerPanel and PlayersPanel call this again after changing profiles.
			_trophyButton.SetActive((Player.I.MaxAvailableLevel >= 9));
		}

        public void OpenPlayerPanel()
        {
            windowManager.ShowWnd("PlayersPanel", true);
        }

        public void OpenExtrasPanel()
        {
            windowManager.ShowWnd("ExtrasPanel", true);
        }

        public void OpenExtrasArtScene()
        {
            OpenExtraScene(ExtraType.ConceptArts);
        }

        public void OpenExtrasMusicScene()
        {
            OpenExtraScene(ExtraType.Musics);
        }

        public void OpenExtrasTrophyScene()
        {
            OpenExtraScene(ExtraType.Trophy);
        }

        public void OpenExtrasGuideScene()
        {
            OpenExtraScene(ExtraType.Guides);
        }

        void OpenExtraScene(ExtraType extraType)
        {
			StartCoroutine(ExtrasFadeOut(extraType));
        }

        public void OpenAchievementsPanel()
        {
            windowManager.ShowWnd("AchievementsPanel", true);
        }

        public void OpenSettingsPanel()
        {
            windowManager.ShowWnd("SettingsPanel", true);
        }

        public void MoveToMap()
        {
            // Panels are hidden before the fade so none stays drawn over the black overlay.
            windowManager.HideAll(true);
            StartCoroutine(FadeOut(0));
        }

        /// <summary>
        /// PlayersPanel writes the same confirm fields for its delete dialog, so they hold
        /// whichever dialog was set up last. All four are assigned before switching to
        /// ConfirmPanel.
        /// </summary>
        public void OnButtonQuit_Click()
        {
            GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
            GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");
            GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
            GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;
            windowManager.ChangeWndTo("ConfirmPanel", true);
        }

        void OnQuitConfirmYes_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel");
		    // Save runs before Quit so player data is written before the application closes. In
		    // the editor, Quit does nothing.
		    Player.Instance.Save();
            Application.Quit();
        }

        void OnQuitConfirmNo_Clicked()
        {
            windowManager.HideWnd("ConfirmPanel");
        }

        IEnumerator FadeIn()
        {
            Color shadowColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
            shadowScene.color = shadowColor;
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_show");

            // Alpha starts at 1 and drops by 1.5 per second. At 60 fps it drops about 0.025 per
            // frame and reaches 0 after about 40 frames, or about 0.67 s. The final zero alpha is
            // never assigned, but the overlay is deactivated right after.
            while (shadowColor.a > 0.0f)
            {
                shadowScene.color = shadowColor;
                shadowColor.a = Mathf.Max(0.0f, shadowColor.a - 1.5f * Time.deltaTime);
                yield return 0;
            }

            shadowScene.gameObject.SetActive(false);
			// check selected player
			if (String.IsNullOrEmpty(Player.Instance.SelectedId)) {
				// Mobile has no profiles button, so a profile named Player is added directly.
				// Desktop asks for a name instead.
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
					Player.I.AddPlayer ("Player");
				} 
				else {
					windowManager.ShowWnd ("NewPlayerPanel", true);
				}
			}


        }

		enum ExtraType {
			ConceptArts,
			Musics,
			Guides,
			Trophy
		}
			
		IEnumerator ExtrasFadeOut(ExtraType extraType)
		{
			// Alpha rises by 2 per second, so the screen is black after about 0.5 s. Only then is
			// the scene chosen and loaded.
			Color shadowColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");

			while (shadowColor.a < 1.0f)
			{
				shadowScene.color = shadowColor;
				shadowColor.a = Mathf.Min(1.0f, shadowColor.a + 2.0f * Time.deltaTime);
				yield return 0;
			}

			// Only the Trophy case also sets LastScene to MainMenu. The other extras set only
			// NextScene.
			switch (extraType) {
				case ExtraType.ConceptArts:
						Player.I.NextScene = "ExtrasArt";
					break;
				case ExtraType.Guides:
						Player.I.NextScene = "ExtrasGuide";
					break;
				case ExtraType.Musics:
						Player.I.NextScene = "ExtrasMusic";
					break;
				case ExtraType.Trophy:
						Player.I.NextScene = "ExtrasTrophy";
						Player.I.LastScene = "MainMenu";
					break;
			}
			Application.LoadLevel("Loader");
		}

        IEnumerator FadeOut(int mode)
        {
            Color shadowColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");

            while (shadowColor.a < 1.0f)
            {
                shadowScene.color = shadowColor;
                shadowColor.a = Mathf.Min(1.0f, shadowColor.a + 2.0f * Time.deltaTime);
                yield return 0;
            }
            
			// The first comic plays once, for a profile whose highest unlocked level is still 1.
			// Its comicsShowed[0] flag is set to 1 and saved, so later visits go straight to
			// MetaMap.
			if(Player.I.MaxAvailableLevel == 1 && Player.I.comicsShowed[0] == 0){
				Player.I.NextScene = "Comics_new01";
				Player.I.comicsShowed[0] = 1;
				Player.I.Save ();
			}
			else{
				Player.I.NextScene = "MetaMap";
			}
			Application.LoadLevel("Loader");
		}
    }
}
