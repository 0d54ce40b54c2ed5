using UnityEngine;

/// <summary>
/// Класс для работы с GDPR.
/// </summary>
public class GDPRManager : MonoBehaviour
{
    [SerializeField] private string _urlPrivacyPolice;
    [SerializeField] private string _urlTermsOfUse;
    [SerializeField] private GameObject _gdprPanel;

    /// <summary>
    /// Changing this key makes consent stored under the old key unreadable.
    /// </summary>
    private const string CONSENT_GDPR = "Consent GDPR";

    void Start()
    {
    }
    /// <summary>
    /// Открывает политику компании.
    /// </summary>
    public void OpenTermsOfUse()
    {
        Application.OpenURL(_urlTermsOfUse);
    }
    /// <summary>
    /// Открывает полиуитку конфиденциальности.
    /// </summary>
    public void OpenPrivacyPolice()
    {
        Application.OpenURL(_urlPrivacyPolice);
    }
    /// <summary>
    /// Устанавливает параметр GDPR.
    /// </summary>
    public void SetGDPR()
    {
        // The value 1 marks consent and is saved at once, so it persists after a quit.
        PlayerPrefs.SetInt(CONSENT_GDPR, 1);
        PlayerPrefs.Save();
        _gdprPanel.SetActive(false);
    }

    public void ShowPanel()
    {
        _gdprPanel.SetActive(true);
    }
}
