/*
 * A yes/no dialog whose title, body and button callbacks come from the static GUIPanelsParams, so
 * callers set them before showing it.
 */
namespace TimeManagerEngine
{
	public class ConfirmPanel : wqWindowCustomClip
	{
		[UnityEngine.SerializeField]
		private tk2dTextMesh textTitle;

		[UnityEngine.SerializeField]
		private tk2dTextMesh textBody;

		protected override void OnStartShow()
		{
			// The text is filled before the base show starts.
			textTitle.text = GUIPanelsParams.confirmTitle;
			textTitle.Commit();
			textBody.text = GUIPanelsParams.confirmBody;
			textBody.Commit();
			base.OnStartShow();
		}

		public void OnButtonClick_Yes()
		{
			// When a callback is set, the panel does not hide itself here; without one it closes
			// through MainMenuManager's window manager.
			if (GUIPanelsParams.OnConfirmYes != null)
			{
				GUIPanelsParams.OnConfirmYes();
			}
			else
			{
				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
			}
		}

		public void OnButtonClick_No()
		{
			if (GUIPanelsParams.OnConfirmNo != null)
			{
				GUIPanelsParams.OnConfirmNo();
			}
			else
			{
				wqLocalSingletonBehaviour<MainMenuManager>.Instance.windowManager.HideWnd(this, true, false);
			}
		}
	}
}
