/*
 * A dialog for creating a player profile from a text field. Each time it opens, it clears the
 * field. It disables Cancel when no profile exists and remembers that as the first launch. OK
 * trims the name and rejects an empty or already used name through MessagePanel, whose OK reopens
 * this dialog. Otherwise it adds the profile and then closes on first launch or returns to
 * PlayersPanel.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
	public class NewPlayerPanel : wqWindowCustomClip
	{
		[SerializeField]
		private tk2dSpriteButton cancelButton;

		[SerializeField]
		private tk2dUITextInput nameInput;

		private bool isFirstLaunch;

        protected override void Awake()
        {
            base.Awake();
            nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
        }

		protected override void OnStartShow()
		{
			nameInput.Text = "";
            
            // With zero profiles, Cancel stays disabled because PlayersPanel would have nothing to
            // list.
            if (Player.Instance.Ids.Count <= 0)
			{
				this.cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
				this.isFirstLaunch = true;
			}
			else
			{
				this.cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
				this.isFirstLaunch = false;
			}
			base.OnStartShow();
		}
        
		public void OnButtonOk_Clicked()
		{

            // Trimming means a name of spaces only counts as empty, and " Bob " is checked and
            // stored as "Bob".
            string playerName = this.nameInput.Text.Trim();
            
			if (!string.IsNullOrEmpty(playerName))
			{
				if (Player.Instance.Ids.Contains(playerName))
				{
                    GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                    GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_exist");
                    GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;

                    MainMenuManager.Instance.windowManager.ChangeWndTo("MessagePanel", true);
                    return;
				}

				Player.I.AddPlayer(playerName);
			}
            else
            {
                GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
                GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");
                GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;

                MainMenuManager.Instance.windowManager.ChangeWndTo("MessagePanel", true);
                return;
            }
			// On first launch the dialog just closes, leaving the main menu. The flag is reset so
			// a later opening is judged again in OnStartShow.
			if (this.isFirstLaunch)
			{
				MainMenuManager.Instance.windowManager.HideWnd(this);
				this.isFirstLaunch = false;
			}
			else
			{
				MainMenuManager.Instance.windowManager.ChangeWndTo("PlayersPanel", true);
			}
			
			// The trophy button is refreshed after the profile list changes.
			MainMenuManager.I.CheckTrophyButton();
			
		}
        
		public void OnButtonCancel_Clicked()
		{
			MainMenuManager.Instance.windowManager.ChangeWndTo("PlayersPanel", true);
		}

        public void OnMessageOk_Clicked()
        {
            MainMenuManager.Instance.windowManager.ChangeWndTo("NewPlayerPanel", true);
        }
	}
}
