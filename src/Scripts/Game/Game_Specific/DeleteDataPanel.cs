using TimeManagerEngine;

public class DeleteDataPanel : wqWindowCustomClip
{
    public void OnButtonCancel_Clicked()
    {
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("TermsOfUsePanel");
    }
}
