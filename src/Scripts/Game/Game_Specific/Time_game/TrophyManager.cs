/*
 * Runs the trophy window scene. Awake labels the back button for the scene the player came from
 * and marks each listed trophy as taken when the player's trophy slot equals 1. Start plays the
 * FadeOut animation and sets the tooltip offset. Icons call ShowTooltip and HideTooltip, and
 * BackOnPreviousScene fades, waits, then loads the previous scene.
 */
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс для управления окном трофеев.
/// </summary>
public class TrophyManager : wqLocalSingletonBehaviour<TrophyManager>
{
    [SerializeField] private List<TrophyInfo> _trophies;
    [SerializeField] private Animator _fading;
    [SerializeField] private LocalizationItem _backButton;
    [SerializeField] private string _mapString;
    [SerializeField] private string _menuString;
    [SerializeField] private TrophyTooltip _trophyTooltip;
    private Vector3 _tooltipOffset;
    /// <summary>
    /// Инициализирует трофеи.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if(Player.I.LastScene == "MainMenu")
        {
            _backButton.stringId = _menuString;
        }
        else
        {
            _backButton.stringId = _mapString;
        }
        CheckTrophies();
    }

    private void Start()
    {
       _fading.Play("FadeOut");
       _tooltipOffset = new Vector3(300, -50,0);
    }
    /// <summary>
    /// Проверяет трофей.
    /// </summary>
    private void CheckTrophies()
    {
        foreach(var trophy in _trophies)
        {
            // Writes into the shared Trophy assets, so TrophyInfo icons read these flags in their
            // Start.
            trophy.TrophyData.Taked = Player.I.trophies[(int)trophy.TrophyData.TrophyType] == 1;
        }
    }
    /// <summary>
    /// Отображение окна трофея.
    /// </summary>
    public void ShowTooltip(Trophy trophy, Vector3 position)
    {
        Debug.Log(position);
        _trophyTooltip.gameObject.SetActive(true);
        // Icons right of centre get the tooltip shifted left and up, and all others right and
        // down. An icon at (200, 100) puts it at (-100, 150), and one at (-200, 100) puts it at
        // (100, 50).
        if (position.x > 0)
        {
            _trophyTooltip.transform.localPosition = position - _tooltipOffset;
        }
        else
        {
            _trophyTooltip.transform.localPosition = position + _tooltipOffset;
        }
  
        _trophyTooltip.SetTooltipText(trophy.LocalizationHeader, trophy.LocalizationDescription);
    }
    /// <summary>
    /// Прячет подсказку.
    /// </summary>
    public void HideTooltip()
    {
        _trophyTooltip.gameObject.SetActive(false);
    }

    /// <summary>
    /// Выход в предыдущую сцену.
    /// </summary>
    public void BackOnPreviousScene()
    {
        StartCoroutine(SwitchScene());
    }
    /// <summary>
    /// Переключение сцены.
    /// </summary>
    private IEnumerator SwitchScene()
    {
        _fading.Play("FadeIn");
        // The one-second wait gives the FadeIn animation time to play before the scene changes.
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(Player.I.LastScene);
    }
}
