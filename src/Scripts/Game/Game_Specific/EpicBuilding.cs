/*
 * Scene-side behaviour of an epic building obstacle, paired with EpicBuildingsController. Init
 * stores the obstacle whose sprite gets replaced. CheckForUpgrade moves the building up one stage
 * and swaps its sprite. The collider is re-enabled between stages and disabled at the end, while
 * TakeArtefact awards the current level's trophy and completes the task.
 */
using TimeManagerEngine;
using UnityEngine;
/// <summary>
/// Класс эпического строения.
/// </summary>
public class EpicBuilding : MonoBehaviour
{
    private MeshCollider _meshCollider;
    private bool _compliteTask;
    public bool TaskComplited => _compliteTask;

    private Obstacle _epicBuildObject ;
    private Texture _currentTexture;

    /// <summary>
    /// Инициализация эпического объекта.
    /// </summary>
    public void Init(Obstacle epicBuild)
    {
        _meshCollider = gameObject.GetComponent<MeshCollider>();
        _epicBuildObject = epicBuild;
    }
    /// <summary>
    /// Берет артефакт.
    /// </summary>
    public void TakeArtefact()
    {
        Debug.Log("TakeArtefact");
        wqLocalSingletonBehaviour<TrophyGameManager>.I.TakeTrophy(Player.I.CurrentLevel);
        GetComponent<Collider>().enabled = false;
        _compliteTask = true;
    }
    /// <summary>
    /// Проверяет апгрейд.
    /// </summary>
    public void CheckForUpgrade()
    {
        // Once the top stage is reached, further calls do nothing.
        if(wqLocalSingletonBehaviour<EpicBuildingsController>.Instance.LastSprite)
        {
            return;
        }

        _currentTexture = wqLocalSingletonBehaviour<EpicBuildingsController>.Instance.GetSpriteByLevel();
        // At the final stage without an artefact, the task completes here. With an artefact, the
        // collider keeps its current state for TakeArtefact.
        if (wqLocalSingletonBehaviour<EpicBuildingsController>.Instance.LastSprite)
        {
            _epicBuildObject.spriteObject.SetSprite(_currentTexture.name);
            if(!wqLocalSingletonBehaviour<EpicBuildingsController>.Instance.CurrentEpic.HasArtefact)
            {
                GetComponent<Collider>().enabled = false;
                _compliteTask = true;
            }
        }
        else
        {
            _epicBuildObject.spriteObject.SetSprite(_currentTexture.name);
            ActivateCollider();
        }
    }
    /// <summary>
    /// Активирует коллайдер.
    /// </summary>
    private void ActivateCollider()
    {
        GetComponent<Collider>().enabled = true;
    }
}
