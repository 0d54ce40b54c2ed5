/*
 * Trophy icon in the trophy window. It hides itself unless its trophy is taken, and it asks
 * TrophyManager to show or hide the tooltip on pointer enter and exit.
 */
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Класс для работы с собранными трофеями.
/// </summary>
public class TrophyInfo : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private Trophy _trophyInfo; // Информация о трофее.
    private Image _trophyImage; // Изображение трофея.
    public Trophy TrophyData => _trophyInfo;
    private void Start()
    {
        _trophyImage = GetComponent<Image>();
        // Taked is synced from save data in TrophyManager.Awake, which Unity runs before any Start
        // in the loaded scene.
        if(!_trophyInfo.Taked)
        {
            gameObject.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        wqLocalSingletonBehaviour<TrophyManager>.I.ShowTooltip(_trophyInfo,transform.localPosition);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        wqLocalSingletonBehaviour<TrophyManager>.I.HideTooltip();
    }
}
