/*
 * A credits window whose OK button switches back to the settings panel.
 */
namespace TimeManagerEngine
{
	public class CreditsPanel : wqWindowCustomClip
	{
		public void OnButtonOk_Clicked()
		{
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);
		}
	}
}
