namespace TimeManagerEngine
{
	public class ModePanel : wqWindowCustomClip
	{
		public tk2dUIToggleButton normalMode;

		public tk2dUIToggleButton relaxMode;

		public void OnMode_Toggle(tk2dUIToggleButton toggle)
		{
			if (normalMode.IsOn && relaxMode.IsOn)
			{
				Player.Instance.CurrentMode = (toggle == normalMode) ? 0 : 1;
			}
			normalMode.IsOn = Player.Instance.CurrentMode == 0;
			relaxMode.IsOn = Player.Instance.CurrentMode == 1;
		}

		protected override void OnStartShow()
		{
			normalMode.IsOn = Player.Instance.CurrentMode == 0;
			relaxMode.IsOn = Player.Instance.CurrentMode == 1;
			base.OnStartShow();
		}

		public void OnButtonOk_Clicked()
		{
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
		}
	}
}
