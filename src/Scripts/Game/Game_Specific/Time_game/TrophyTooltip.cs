using TimeManagerEngine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Подсказка трофея: заголовок и описание.
/// </summary>
public class TrophyTooltip : MonoBehaviour
{
    [SerializeField] private Text _header; // Заголовок.
    [SerializeField] private Text _description; // Описание.

    /// <summary>
    /// Показывает локализованные заголовок и описание трофея.
    /// </summary>
    public void SetTooltipText(string headerKey, string descriptionKey)
    {
        _header.text = LocalizationManager.GetLocalizedString(headerKey);
        _description.text = LocalizationManager.GetLocalizedString(descriptionKey);
    }
}
