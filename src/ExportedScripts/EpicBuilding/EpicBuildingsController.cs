/*
 * Tracks the build progress of one epic building chosen from the EpicBuildingList asset. Init must
 * run first: it selects the entry for an object type and sets the top level to the texture count
 * minus one. Each GetSpriteByLevel call then advances one level and returns that stage's texture,
 * raising LastSprite on reaching the top. EpicBuilding reads these values to swap sprites and
 * toggle its collider.
 */
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;
/// <summary>
/// Контроллер эпических строений.
/// </summary>
public class EpicBuildingsController : wqLocalSingletonBehaviour<EpicBuildingsController>
{
    [SerializeField] private EpicBuildingList _epicBuildingList;

    private EpicBuildingCopy _currentEpic;
    private List<Texture> _currentEpicTextures;
    private int _currentLevel;
    private int _maxLevel;
    private bool _lastSprite;
    private bool _artefactTaked;
    private static EpicBuildingsController _instance;

    public bool ArtefactTaked { get => _artefactTaked; set => _artefactTaked = value; }

    public int CurrentLevel => _currentLevel;
    public int GetCurrentLevel()
    {
        return _currentLevel;
    }
    public EpicBuildingList EpicBuildingList => _epicBuildingList;
    public bool LastSprite => _lastSprite;
    public EpicBuildingCopy CurrentEpic=>_currentEpic;
    /// <summary>
    /// Получает спрайт по уровню.
    /// </summary>
    public Texture GetSpriteByLevel()
    {
        // The level advances before indexing, so with four textures the calls return indices 1, 2
        // and 3, and the third call sets LastSprite.
        _currentLevel++;
        if (_currentLevel == _maxLevel)
        {
            _lastSprite = true;
        }
        return _currentEpicTextures[_currentLevel];
    }
    /// <summary>
    /// Проверяет последний уровень.
    /// </summary>
    public bool CheckForLastLevel()
    {
        return GetCurrentLevel() == _maxLevel;
    }
    /// <summary>
    /// Инициализирует эпичное строение.
    /// </summary>
    public void Init(ObjectType objectType)
    {
        foreach(var epic in _epicBuildingList.EpicBuildings)
        {
            // The loop does not break, so if several entries share the type, the last one wins.
            if(epic.ObjectType == objectType)
            {
                _currentEpic = epic;
                _currentEpicTextures = _currentEpic.Sprites;
            }
        }
        _maxLevel = _currentEpicTextures.Count -1;
    }
}
