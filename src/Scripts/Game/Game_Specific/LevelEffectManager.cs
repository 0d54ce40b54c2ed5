/*
 * Spawns one ambient effect prefab for the current level at Start. The level number selects one of
 * four inspector lists, and a random prefab from that list is instantiated and activated.
 */
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;
/// <summary>
/// Класс управляющий эффектом каждого уровня.
/// </summary>
public class LevelEffectManager : wqLocalSingletonBehaviour<LevelEffectManager>
{
    [SerializeField] private List<GameObject> _effect1;
    [SerializeField] private List<GameObject> _effect2;
    [SerializeField] private List<GameObject> _effect3;
    [SerializeField] private List<GameObject> _effect4;

    private GameObject _currentEffect;

    private void Start()
    {
        InitLevelEffect();
    }

    /// <summary>
    /// Инициализирует эффект уровня.
    /// </summary>
    public void InitLevelEffect()
    {
        // Levels up to 12 use list 1, 13 to 24 list 2, 25 to 37 list 3 and 38 to 52 list 4. Levels
        // 53 and 54 reuse list 3, 55 to 57 list 2, and 58 to 60 list 1. For level 30, list 3 is
        // chosen, and Random.Range(0, Count) picks an index from 0 to Count minus 1, because the
        // integer overload excludes the upper bound.
        if (Player.I.CurrentLevel <= 12)
        {
            var numb = Random.Range(0, _effect1.Count);
            _currentEffect = Instantiate(_effect1[numb]);
        }
        else if (Player.I.CurrentLevel <= 24)
        {
            var numb = Random.Range(0, _effect2.Count);
            _currentEffect = Instantiate(_effect2[numb]);
        }
        else if (Player.I.CurrentLevel <= 37)
        {
            var numb = Random.Range(0, _effect3.Count);
            _currentEffect = Instantiate(_effect3[numb]);
        }
        else if (Player.I.CurrentLevel <= 52)
        {
            var numb = Random.Range(0, _effect4.Count);
            _currentEffect = Instantiate(_effect4[numb]);
        }
        else if (Player.I.CurrentLevel == 53 || Player.I.CurrentLevel == 54)
        {
            var numb = Random.Range(0, _effect3.Count);
            _currentEffect = Instantiate(_effect3[numb]);
        }
        else if (Player.I.CurrentLevel == 55 || Player.I.CurrentLevel == 56 || Player.I.CurrentLevel == 57)
        {
            var numb = Random.Range(0, _effect2.Count);
            _currentEffect = Instantiate(_effect2[numb]);
        }
        else if (Player.I.CurrentLevel == 58 || Player.I.CurrentLevel == 59 || Player.I.CurrentLevel == 60)
        {
            var numb = Random.Range(0, _effect1.Count);
            _currentEffect = Instantiate(_effect1[numb]);
        }
        _currentEffect.SetActive(true);
    }
}
