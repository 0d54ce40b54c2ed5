/*
 * Drives the in-level HUD and scene changes. Start disables any pinch-zoom camera, hooks
 * FinishLevel to task completion and fades in from black before opening StartPanel. FinishLevel
 * records progress, pauses game time and waits for effects and a fireworks effect before opening
 * the finish window. The MoveTo methods hide all windows and run IE_FadeOut. IE_FadeOut hides the
 * HUD panels, fades to black, then either reloads the scene or stores a target in Player.NextScene
 * and loads Loader. While the component is enabled, the tutorial button follows Player's tutorial
 * event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine{
	public class GameGUIManager:wqLocalSingletonBehaviour<GameGUIManager> {
		
		[SerializeField]
		private Animation bottomPanelAnim = null;
		[SerializeField]
		private Animation resourcesPanelAnim = null;
		[SerializeField]
		private Animation timerPanelAnim = null;
		[SerializeField]
		private tk2dSprite shadowScene = null;
		[SerializeField]
		private GameObject uiBlocker = null;
		[SerializeField]
		private GameObject changeTutorialEnabledButton = null;
		[SerializeField]
		private tk2dTextMesh changeTutorialEnabledLabel = null;
		
		public wqWindowManager windowManager;

		private void Start()
		{
			priritor_Kit.PinchToZoomCamera2DTK zoomCamera = FindObjectOfType<priritor_Kit.PinchToZoomCamera2DTK>();
			if(zoomCamera != null)
			{
				zoomCamera.enabled = false;
			}
			TaskManager.I.event_tasksCompleted += FinishLevel;
			StartCoroutine(IE_FadeIn());
		}

		private void OnEnable()
		{
			UpdateChangeTutorialButton ();
			Player.I.event_tutorial_enabled_changed += UpdateChangeTutorialButton;
		}

		private void OnDisable()
		{
			Player.I.event_tutorial_enabled_changed -= UpdateChangeTutorialButton;
		}

		private void UpdateChangeTutorialButton()
		{
			changeTutorialEnabledLabel.text = Player.I.TutorialEnabled ? LocalizationManager.GetLocalizedString ("game_btn_disable_tutorial") : LocalizationManager.GetLocalizedString ("game_btn_enable_tutorial");
			// The button only appears when tutorials exist for the current level.
			changeTutorialEnabledButton.SetActive (TutorialsManager.I.HasImplementationForLevel (Player.I.CurrentLevel));
		}

		public void OpenPausePanel()
		{
			windowManager.ShowWnd("PausePanel", true,false,true);
			// A gameTimeScale of 0 stops game time while the window is open.
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 0;
		}

		public void OpenFinishPanel()
		{
			windowManager.ShowWnd("FinishPanel", true,false,true);
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 0;
		}

		public void MoveToGame(bool isRestart = true)
		{
			windowManager.HideAll(true);
			StartCoroutine(IE_FadeOut(0, isRestart));
		}
		
		public void MoveToMetaMap()
		{
			windowManager.HideAll(true);
			StartCoroutine(IE_FadeOut(1));
		}

		public void MoveToMainMenu()
		{	
			windowManager.HideAll(true);
			StartCoroutine(IE_FadeOut(2));
		}

		public void ShowGamePanel()
		{
			StartCoroutine(IE_ShowingGamePanels());
		}

		public void FinishLevel(){
			// Unsubscribes first, so the handler runs once per subscription made in Start.
			TaskManager.I.event_tasksCompleted -= FinishLevel;
			// Keeps the best star count, indexed by CurrentLevel - 1. Stored 2 and current 3 gives
			// 3; stored 3 and current 1 stays 3.
			Player.Instance.levelStars[Player.Instance.CurrentLevel - 1] = Mathf.Max(Player.Instance.levelStars[Player.Instance.CurrentLevel - 1], Player.Instance.currStarsAmount);
			Player.Instance.MaxAvailableLevel = Player.Instance.CurrentLevel + 1;
			Player.Instance.Save();
			AudioManager.I.PlaySound(AudioClipId.sound_mission_completed, 3f);
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 0;
			UIBlockerSetActive (true);
			changeTutorialEnabledButton.SetActive (false);
			StartCoroutine (IE_FinishLevel ());
		}

		IEnumerator IE_ShowingGamePanels()
		{
			bottomPanelAnim.Play("bottom_panel_show");
			resourcesPanelAnim.Play("resource_panel_show");
			timerPanelAnim.Play("timer_panel_show");
			// Blocks input during the 0.9 s of panel animations, until StartMessage is shown.
			UIBlockerSetActive (true);

			yield return new WaitForSeconds(0.9f);
			GameGUIManager.I.windowManager.ShowWnd("StartMessage", true,false,false);

			UIBlockerSetActive (false);
		}

		public void UIBlockerSetActive( bool val )
		{
			uiBlocker.gameObject.SetActive (val);
		}

		IEnumerator IE_FinishLevel()
		{
			// Polls every 0.1 s until the effect manager allows finishing, then waits for the
			// level-finish effect to stop playing.
			while ( !EffectManager.I.CanFinishLevel () ) 
			{
				yield return new WaitForSeconds(0.1f);
			}

			EffectBase eff = EffectManager.I.CreateEffect (EffectType.kEffect_LevelFinish, true);
			AudioManager.I.PlaySound (AudioClipId.sound_firework, 1f);

			while (eff.IsPlaying)
			{
				yield return 0;
			}

			OpenFinishPanel ();
		}

		IEnumerator IE_FadeIn()
		{
			Color col = new Color(0f, 0f, 0f, 1f);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			while(col.a > 0f)
			{
				shadowScene.color = col;
				// Alpha falls by 1.5 per second, so the fade-in lasts about 0.67 s.
				col.a = Mathf.Max(0f, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}
			
			shadowScene.gameObject.SetActive(false);
			
			windowManager.ShowWnd("StartPanel", true, false, true);
		}
		
		IEnumerator IE_FadeOut(int mode, bool isRestart = true)
		{
			// StartCoroutine runs this code before the first yield immediately. So the level is
			// read before anything the caller does later in the same frame, such as
			// LevelDataManager.NextLevel after MoveToGame in FinishPanel.
			int prevLevel = Player.I.CurrentLevel;
			Color col = new Color(0f, 0f, 0f, 0f);
			shadowScene.gameObject.SetActive(true);
			bottomPanelAnim.Play("bottom_panel_hide");
			resourcesPanelAnim.Play("resource_panel_hide");
			timerPanelAnim.Play("timer_panel_hide");
			while(col.a < 1f)
			{
				shadowScene.color = col;
				// Alpha rises by 2 per second, about 0.5 s to full black.
				col.a = Mathf.Min(1f, col.a + 2f * Time.deltaTime);
				yield return 0;
			}
			
			if(mode == 0)
			{
				if(isRestart)
				{
					// A restart reloads the current scene directly and skips Loader.
					Application.LoadLevel(Application.loadedLevel);
					yield break;
				}

				// After certain levels a comic scene is chosen once, and its comicsShowed flag is
				// set so later passes go to MetaMap. After level 24 with comicsShowed[2] == 0, the
				// next scene is Comics_new03.
				if(!isRestart && Player.I.comicsShowed[1] == 0 && prevLevel == 12)
				{
					Player.I.NextScene = "Comics_new02";
					Player.I.comicsShowed[1] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[2] == 0 && prevLevel == 24)
				{
					Player.I.NextScene = "Comics_new03";
					Player.I.comicsShowed[2] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[3] == 0 && prevLevel == 37)
				{
					Player.I.NextScene = "Comics_new04";
					Player.I.comicsShowed[3] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[4] == 0 && prevLevel == 49)
				{
					Player.I.NextScene = "Comics_new05";
					Player.I.comicsShowed[4] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[5] == 0 && prevLevel == 50)
				{
					Player.I.NextScene = "Comics_new06";
					Player.I.comicsShowed[5] = 1;
				}
				else if(!isRestart && Player.I.comicsShowed[6] == 0 && prevLevel == 60)
				{
					Player.I.NextScene = "Comics_new08";
					Player.I.comicsShowed[6] = 1;
				}
				else
				{
					if (prevLevel >= 50){
						Player.I.NextScene = "MetaMap";
					}else{
						Player.I.NextScene = "MetaMap";
					}
				}
				
				Player.I.Save();
			}
			else if(mode == 1)
			{
				if(prevLevel > 50){
					Player.I.NextScene = "MetaMap";
				}else{
					Player.I.NextScene = "MetaMap";
				}
			}
			else
			{
				Player.I.NextScene = "MainMenu";
			}
			
			// Every non-restart path ends here, with the target left in Player.NextScene.
			Application.LoadLevel("Loader");
		}
		
		private void OnChangeTutorialEnabledButton_clicked()
		{
			// Callbacks and texts are put into the static GUIPanelsParams before ConfirmPanel
			// opens. Yes flips TutorialEnabled; both answers hide the panel.
			GUIPanelsParams.OnConfirmYes = () => {
				Player.I.TutorialEnabled = !Player.I.TutorialEnabled;
				windowManager.HideWnd("ConfirmPanel", true, false);
			};
			
			GUIPanelsParams.OnConfirmNo = () => {
				windowManager.HideWnd("ConfirmPanel", true, false);
			};

			if (Player.I.TutorialEnabled) {
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString ("tutorial_txt_disable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString ("tutorial_dlg_disable_tutorial");
			} else {
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString ("tutorial_txt_enable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString ("tutorial_dlg_enable_tutorial");
			}
			
			windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}
	}
}
