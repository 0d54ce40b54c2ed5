/*
 * A settings panel with normal and relax toggles that stay mutually exclusive and mirror
 * Player.Instance.CurrentMode.
 */
namespace TimeManagerEngine
{
	public class ModePanel : wqWindowCustomClip
	{
		public tk2dUIToggleButton normalMode;

		public tk2dUIToggleButton relaxMode;

		public void OnMode_Toggle(tk2dUIToggleButton toggle)
		{
			// Both on means the player just switched the other mode on, so that toggle's mode
			// wins; switching the active toggle off leaves the mode unchanged, and the resync
			// below turns it back on.
			if (normalMode.IsOn && relaxMode.IsOn)
			{
				Player.Instance.CurrentMode = (toggle == normalMode) ? GameMode.Normal : (int)AppModes.free;
			}
			normalMode.IsOn = Player.Instance.CurrentMode == GameMode.Normal;
			relaxMode.IsOn = Player.Instance.CurrentMode == (int)AppModes.free;
		}

		protected override void OnStartShow()
		{
			normalMode.IsOn = Player.Instance.CurrentMode == GameMode.Normal;
			relaxMode.IsOn = Player.Instance.CurrentMode == (int)AppModes.free;
			base.OnStartShow();
		}

		public void OnButtonOk_Clicked()
		{
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
		}
	}
}
