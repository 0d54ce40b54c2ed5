using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Отвечает за работу с окном юзер соглашения.
/// </summary>
public class TermsOfUsePanel : wqWindowCustomClip
{

    /// <summary>
    /// Вызывается при нажатии на кнопку "Политика конфиденциальности".
    /// </summary>
    public void OnButtonPrivatePolice_Clicked()
    {
        Application.OpenURL("http://studio.example/pp/");
    }
    /// <summary>
    /// Вызывается при нажатии на кнопку "Пользовательское соглашение".
    /// </summary>
    public void OnButtonTermsOfUse_Clicked()
    {
        Application.OpenURL("https://studio.example/tos");
    }
    /// <summary>
    /// Вызывается при нажатии на кнопку "Отмена".
    /// </summary>
    public void OnButtonDisable_Clicked()
    {
        // Cancel leads to the ad-profiling panel, and both of its buttons lead back here.
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("AdProfilingPanel");
    }
    /// <summary>
    /// Вызывается при нажатии на кнопку "Удалить мои данные".
    /// </summary>
    public void OnButtonDelete_Clicked()
    {
        // The delete panel only offers a way back to this panel.
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("DeleteDataPanel");
    }
    public void OnButtonOk_Clicked()
    {
        // OK leaves the terms and ad-profiling loop for the settings panel.
        wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel");
    }
}
