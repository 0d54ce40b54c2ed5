/*
 * Closing the start message restores a game time scale of 1 on both paths. The window manager
 * hides it when it has containers, otherwise the object is simply deactivated; OnStartHide covers
 * the manager path.
 */
using System;

namespace TimeManagerEngine
{
    public class StartMessage : wqWindowCustomClip
    {
        public void OnButtonOk_Click()
        {
            Action action =
                () =>  wqLocalSingletonBehaviour<GameGUIManager>.I.windowManager.HideWnd(this, true, false);

			// When the manager has no containers, HideWnd is skipped; since OnStartHide then never
			// runs, the time scale is set here instead.
			if(!wqLocalSingletonBehaviour<GameGUIManager>.I.windowManager.isContainersEmpty()) 
				action();
			else
			{
				gameObject.SetActive(false);
				wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1f;
			}
        }

		protected override void OnStartHide()
		{
			base.OnStartHide();
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1f;
		}

    }
}
