/*
 * Production building shown as a buried chest that moves through three visual states. Init starts
 * it in Excavation with production stopped and shows the snow overlay only on snow levels.
 * SetState swaps both the chest sprite and the matching snow sprite. Reaching OpenedChest also
 * counts the TreasureHunter achievement, reports the task and ends production.
 */
using TimeManagerEngine;
using UnityEngine;
/// <summary>
/// Класс производственного сундука.
/// </summary>
public class ChestProduction : ProductionBuilding
{
    public enum ChestState
    {
        Excavation, ClosedChest, OpenedChest,
    }
    [SerializeField][ReadOnly] ChestState _currentState;
    [SerializeField] tk2dBaseSprite _snow;
    public override void Init(ObjectType objType)
    {
        SetState(ChestState.Excavation);
        base.Init(objType);
        // Set after base.Init, so production stays off whatever the base setup did.
        _canProduce = false;
        StopProduction();
        if (ObjectsDataManager.I.IsSnowLevel())
        {
            _snow.gameObject.SetActive(true);
        }
        else
        {
            _snow.gameObject.SetActive(false);
        }
    }
    public ChestState CurrentState => _currentState;
    /// <summary>
    /// Устанавливает состояние для сундука.
    /// </summary>
    public void SetState(ChestState chestState)
    {
        switch (chestState)
        {
            case ChestState.Excavation:
                _currentState = ChestState.Excavation;
                spriteObject.SetSprite(objectsAtlas, "Excavation");
                // Snow sprites are set in every state, even when the overlay object is inactive.
                _snow.SetSprite(objectsAtlas, "snow_excavation");
                break;
            case ChestState.ClosedChest:
                _currentState = ChestState.ClosedChest;
                spriteObject.SetSprite(objectsAtlas, "ClosedChest");
                _snow.SetSprite(objectsAtlas, "snow_closed");
                break;
            case ChestState.OpenedChest:
                _currentState = ChestState.OpenedChest;
                Player.I.CountAchievement(AchievementType.TreasureHunter);
                wqLocalSingletonBehaviour<TaskManager>.I.EarnTask(this);
                OnProductionFinished();
                _canProduce = false;
                StopProduction();
                spriteObject.SetSprite(objectsAtlas, "OpenedChest");
                _snow.SetSprite(objectsAtlas, "snow_opened");
                break;
            default:
                break;
        }
    }
}
