/*
 * A profile list window. Label slots in playersElements show the player ids, and the matching
 * entry in elementsBorders marks the selected one. Start maps each label's tk2dUIItem to its label
 * so a click can be resolved to an id. Each opening redraws the list and button states. Selecting,
 * deleting through ConfirmPanel, and OK (which saves and hides) all go through Player and the
 * shared window manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PlayersPanel : wqWindowCustomClip
	{
		public List<tk2dTextMesh> playersElements;
		public List<GameObject> elementsBorders;

		[SerializeField]
		private tk2dSpriteButton buttonNew;

		[SerializeField]
		private tk2dSpriteButton buttonDelete;
		
		private Dictionary<tk2dUIItem, tk2dTextMesh> cachedPlayerLabels;

		/// <summary>
		/// Each label needs its own tk2dUIItem. A missing one gives a null key, which
		/// Dictionary.Add rejects.
		/// </summary>
		private void Start()
		{
			this.cachedPlayerLabels = new Dictionary<tk2dUIItem, tk2dTextMesh>();
			foreach (tk2dTextMesh label in this.playersElements)
			{
				this.cachedPlayerLabels.Add(label.GetComponent<tk2dUIItem>(), label);
			}
		}

		protected override void OnStartShow()
		{
			base.OnStartShow();
			this.UpdateList();
			this.UpdateButtons();
		}

		private void UpdateList()
		{
			int i = 0;
			// All slots are hidden first, so slots left over from a longer list disappear after a
			// delete.
			for (i = 0; i < this.playersElements.Count; i++)
			{
				playersElements[i].gameObject.SetActive(false);            
			}
			i = 0;
			// playersElements and elementsBorders are indexed in parallel and need at least as
			// many slots as ids. UpdateButtons stops new profiles at six.
			foreach (string id in Player.Instance.Ids)
			{
				if (i < Player.Instance.Ids.Count)
				{
					this.playersElements[i].gameObject.SetActive(true);
					this.playersElements[i].text = id;
					// For example, with ids A and B and B selected, only border 1 is lit.
					this.elementsBorders[i].SetActive(this.playersElements[i].text.Equals(Player.Instance.SelectedId));
				}
				else
				{
					this.playersElements[i].gameObject.SetActive(false);
				}
				i++;
			}
		}
		private void UpdateButtons()
		{
			// New is disabled at six or more profiles. Delete is disabled at one or fewer, so at
			// least one profile always remains through this panel.
			if (Player.Instance.Ids.Count >= 6)
			{
				this.buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
			}
			else
			{
				this.buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			}
			if (Player.Instance.Ids.Count <= 1)
			{
				this.buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
			}
			else
			{
				this.buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			}
		}

		public void OnPlayerElement_Clicked(tk2dUIItem item)
		{
			// Clicking the selected profile does nothing. The profile count is unchanged here, so
			// only the list is redrawn and not the buttons.
			if (Player.Instance.SelectedId.Equals(this.cachedPlayerLabels[item].text))
			{
				return;
			}
			Player.I.SelectPlayer(this.cachedPlayerLabels[item].text);
			MainMenuManager.I.CheckTrophyButton();
			this.UpdateList();
		}

		public void OnButtonOk_Clicked()
		{
		    Player.Instance.Save();

            wqSingleWindowManager.I.wndManager.HideWnd(this, true);
		}
		public void OnButtonCreate_Clicked()
		{
		    wqSingleWindowManager.I.wndManager.ChangeWndTo("NewPlayerPanel", true);
		}
		public void OnButtonDelete_Clicked()
		{
			// This guard repeats the disabled Delete button, in case the handler is reached with a
			// single profile.
			if (Player.Instance.Ids.Count == 1)
			{
				return;
			}

		    GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_delete_player");
            GUIPanelsParams.confirmBody = string.Format(LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm"), Player.Instance.SelectedId); 

		    GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
		    GUIPanelsParams.OnConfirmNo = OnDeleteConfirm_No;

            wqSingleWindowManager.I.wndManager.ChangeWndTo("ConfirmPanel", true);
		}

	    public void OnDeleteConfirm_Yes()
	    {
            // The panel is switched back first. Then DeletePlayer runs, and the list and buttons
            // are redrawn for the new count.
            wqSingleWindowManager.I.wndManager.ChangeWndTo("PlayersPanel", true);
            Player.I.DeletePlayer();
            UpdateList();
            UpdateButtons();
        }

	    public void OnDeleteConfirm_No()
	    {
            wqSingleWindowManager.I.wndManager.ChangeWndTo("PlayersPanel", true);
        }
	}
}
