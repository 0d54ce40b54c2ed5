/*
 * A settings window that edits Player sound, music, fullscreen and cursor settings live and can
 * roll them back. OnStartShow snapshots the current values into the cached fields and syncs the
 * buttons and sliders to Player. Slider, toggle and mute handlers write straight to Player. OK
 * saves as is, while Decline writes the snapshot back first and then saves. Both then either hide
 * the window in map or menu scenes or switch back to PausePanel elsewhere.
 */
using System;
using UnityEngine;
using priritor_Kit;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace TimeManagerEngine{
	public class SettingsPanel : wqWindowCustomClip {
		public tk2dSpriteButton soundButton;
		public tk2dSpriteButton musicButton;
		public tk2dUIScrollbar soundSlider;
		public tk2dUIScrollbar musicSlider;
		public tk2dUIToggleButton fullScreenToggle;
		public tk2dUIToggleButton systemCursorToggle;
		public UnityEvent m_ShowCreditsEvent;
		/// <summary>
		/// Snapshot taken in OnStartShow and written back by OnButtonDecline_Clicked.
		/// </summary>
		int soundVolumeCachedValue;
		int musicVolumeCachedValue;
		bool fullscreenCachedValue;
		bool systemCursorCachedValue;		
		
		protected override void OnStartShow ()
		{
			base.OnStartShow ();

			// On iPhone and Android the fullscreen and cursor toggles are hidden and their cached
			// values are not refreshed.
			if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
			{
				fullScreenToggle.gameObject.SetActive( false );
				systemCursorToggle.gameObject.SetActive( false );
			}
			else
			{
				fullscreenCachedValue = Player.Instance.Fullscreen;
				fullScreenToggle.IsOn = fullscreenCachedValue;
				systemCursorCachedValue = Player.Instance.SystemCursor;
				systemCursorToggle.IsOn = systemCursorCachedValue;
			}
			
			soundVolumeCachedValue = Player.Instance.SoundVolume;
			musicVolumeCachedValue = Player.Instance.MusicVolume;
			
			UpdateIcons(true);
			UpdateIcons(false);
			UpdateScrollbars(true);
			UpdateScrollbars(false);
		}

		public void OnSliderSound_ValueChanged( tk2dUIScrollbar soundScrollbar ) {
			// Maps the slider's 0..1 value to a 0..100 integer, truncating: 0.456 becomes 45.
			Player.Instance.SoundVolume = (int)(soundScrollbar.Value * 100f );
			UpdateIcons(true);
		}
		
		public void OnSliderMusic_ValueChanged( tk2dUIScrollbar musicScrollbar ) {
			Player.Instance.MusicVolume = (int)(musicScrollbar.Value * 100f );
			UpdateIcons(false);
		}
		
		public void OnToggleFullscreen_Toggle( tk2dUIToggleButton fullscreenToggleButton ) {
			Player.Instance.Fullscreen = fullscreenToggleButton.IsOn;
		}
		
		public void OnToggleSystemCursor_Changed( tk2dUIToggleButton systemCursorToggleButton )
		{
			Player.Instance.SystemCursor = systemCursorToggleButton.IsOn;

			if( Player.Instance.SystemCursor ){
				// A null texture restores the system cursor; otherwise the project cursor texture
				// is applied with its hotspot at the top-left corner.
				Cursor.SetCursor( null, Vector2.zero, CursorMode.Auto );
			}else{
				Cursor.SetCursor( ProjectSettings.I.cursorTexture, Vector2.zero, CursorMode.Auto );
			}
		}
		
		public void OnButtonSound_Clicked() {
			// Muting only flips the flag; the stored volume is kept, and the slider is re-synced
			// from it.
			Player.Instance.IsMuteSound = !Player.Instance.IsMuteSound;
			UpdateIcons(true);
			UpdateScrollbars(true);
		}
		
		public void OnButtonMusic_Clicked() {
			Player.Instance.IsMuteMusic = !Player.Instance.IsMuteMusic;
			UpdateIcons(false);
			UpdateScrollbars(false);
		}
		
		public void OnButtonDecline_Clicked() {
			Player.Instance.SoundVolume = soundVolumeCachedValue;
			Player.Instance.MusicVolume = musicVolumeCachedValue;
			Player.Instance.Fullscreen = fullscreenCachedValue;
			// The cursor setting is restored through the toggle, not by writing Player directly.
			systemCursorToggle.IsOn = systemCursorCachedValue;
			Player.Instance.Save();

			// Scenes whose name contains MetaMap or equals MainMenu simply hide the window; any
			// other scene swaps it for PausePanel.
			if( Application.loadedLevelName.Contains("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
			{
				wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
			}
			else
			{
				wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("PausePanel", true, true, true);
			}
		}
		
		public void OnButtonOk_Clicked() {
			Player.Instance.Save();

			if( Application.loadedLevelName.Contains("MetaMap") || Application.loadedLevelName.Equals("MainMenu"))
			{
				wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
			}
			else
			{
				wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("PausePanel", true, true, true);
			}
		}
		
		public void OnButtonCredits_Clicked() {			
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this, true, false);
			// The window is hidden before the credits event listeners run.
			m_ShowCreditsEvent.Invoke();

		}
		
		public void OnButtonTOU_Clicked() {
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("TermsOfUsePanel", true, true, true);
		}
		
		public void OnButtonMode_Clicked() {
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("ModePanel", true, true, true);
		}
		
		private void UpdateScrollbars( bool Sound )
		{
			if (Sound){
				soundSlider.Value = (float)Player.Instance.SoundVolume / 100f;
			}else{
				musicSlider.Value = (float)Player.Instance.MusicVolume / 100f;
			}
		}
		
		private void UpdateIcons( bool Sound )
		{
			if (Sound){
				// A muted channel shows its button in the disabled state, otherwise normal.
				soundButton.ButtonState = (Player.Instance.IsMuteSound) ? tk2dSpriteButton.eButtonState.disabled : tk2dSpriteButton.eButtonState.normal;
			}else{
				musicButton.ButtonState = (Player.Instance.IsMuteMusic) ? tk2dSpriteButton.eButtonState.disabled : tk2dSpriteButton.eButtonState.normal;
			}
		}
	}
}
