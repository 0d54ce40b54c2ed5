/*
 * Ad-profiling window whose OK and Cancel buttons both switch to the TermsOfUsePanel window.
 */
using TimeManagerEngine;
using UnityEngine;

public class AdProfilingPanel : wqWindowCustomClip
{

    public void OnButtonOk_Clicked()
    {
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("TermsOfUsePanel");
    }
    public void OnButtonCancel_Clicked()
    {
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("TermsOfUsePanel");
    }
}
