using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Класс работающий с трофеями.
/// </summary>
[CreateAssetMenu(fileName = "Trophy", menuName = "ScriptableObjects/Trophy")]
public class Trophy : ScriptableObject
{
    [SerializeField] private int _level; // Уровень, на котором можно забрать трофей.
    [SerializeField] private bool _taked; // Трофей взят или нет.
    [SerializeField] private TrophyType _trophyType; // Тип трофея.
    [SerializeField] private string _localizationHeader; // Локалиция заголовка.
    [SerializeField] private string _localizationDescription; // Локализация описания.

    public int Level => _level;
    public TrophyType TrophyType => _trophyType;
    public string LocalizationHeader => _localizationHeader;
    public string LocalizationDescription => _localizationDescription;
    public bool Taked { get => _taked; set => _taked = value; }
}

[System.Serializable]
public class TrophyElement
{
    [SerializeField] private UnityEngine.UI.Image _image;
    [SerializeField] private Trophy _trophyInfo;

    public UnityEngine.UI.Image Image => _image;
    public Trophy TrophyInfo => _trophyInfo;
}
/// <summary>
/// Класс для управления трофеями.
/// </summary>
public class TrophyGameManager : wqLocalSingletonBehaviour<TrophyGameManager> 
{
    [SerializeField] private List<Trophy> _trophies;
    /// <summary>
    /// Получает трофей из списка по уровню.
    /// </summary>
    public Trophy GetTrophy(int level)
    {
        // Returns the first trophy with this level, or null when none has it.
        foreach(var trophy in _trophies)
        {
            if(trophy.Level == level)
            {
                return trophy;
            }
        }
        return null;
    }
    /// <summary>
    /// Забирает трофеи указанного уровня.
    /// </summary>
    public void TakeTrophy(int level)
    {
        // Unlike GetTrophy, this marks every trophy with the level, not just the first.
        foreach (var trophy in _trophies)
        {
            if (trophy.Level == level)
            {
                // Taked lives on the asset. The stored state is Player.I.trophies.
                trophy.Taked = true;
                EarnTrophy(trophy.TrophyType);
            }
        }
    }
    /// <summary>
    /// Открывает трофей.
    /// </summary>
    private void EarnTrophy(TrophyType type)
    {
        // The TrophyType value is the array index. 1 means earned, and earning again leaves it at
        // 1.
        if (Player.I.trophies[(int)type] < 1)
        {
            Player.I.trophies[(int)type] = 1;
            Debug.Log("Earn Trophy " + type);
        }
        // The player is saved even when the trophy was already earned.
        Player.I.Save();
    }
}
