using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс для работы с окном оценки игры.
/// </summary>
public class RateUsPanel : wqWindowCustomClip
{
    [SerializeField] private string _urlAndroid;
    [SerializeField] private string _urlIOS;
    [SerializeField] private string _urlMAC;
    [SerializeField] private string _urlAmazon;
    /// <summary>
    /// Вызывается при нажатии кнопки "сейчас".
    /// </summary>
    public void OnButtonNow_Clicker()
    {
        // Any platform other than Android or iPhone gets the Mac URL.
        Application.OpenURL(Application.platform == RuntimePlatform.Android ? _urlAndroid : Application.platform == RuntimePlatform.IPhonePlayer ? _urlIOS : _urlMAC);
        // The flag is set only by this button. Later and Not now only hide the window.
        PlayerPrefs.SetInt("GameRated",1);
        PlayerPrefs.Save();
        wqSingleWindowManager.Instance.wndManager.HideWnd(this);
    }
    /// <summary>
    /// Вызывается при нажатии кнопки "Позже".
    /// </summary>
    public void OnButtonLater_Clicker()
    {
        wqSingleWindowManager.Instance.wndManager.HideWnd(this);
    }
    /// <summary>
    /// Вызывается при нажатии кнопки "Не сейчас".
    /// </summary>
    public void OnButtonNotNow_Clicker()
    {
        wqSingleWindowManager.Instance.wndManager.HideWnd(this);
    }
}
