/*
 * A one-button message dialog whose title, body and OK callback are read from GUIPanelsParams when
 * it is shown.
 */
namespace TimeManagerEngine
{
	public class MessagePanel : wqWindowCustomClip
	{
		[UnityEngine.SerializeField]
		private tk2dTextMesh textTitle;

		[UnityEngine.SerializeField]
		private tk2dTextMesh textBody;

		protected override void OnStartShow()
		{
			textTitle.text = GUIPanelsParams.messageTitle;
			textTitle.Commit();
			textBody.text = GUIPanelsParams.messageBody;
			textBody.Commit();
			base.OnStartShow();
		}

		public void OnButtonClick_Ok()
		{
			// A set callback handles OK by itself; otherwise the panel hides itself through
			// MainMenuManager's window manager.
			if (GUIPanelsParams.OnMessageOk != null)
			{
				GUIPanelsParams.OnMessageOk();
			}
			else
			{
				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
			}
		}
	}
}
