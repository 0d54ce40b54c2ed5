using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс сундука производства.
/// </summary>
public class Chest : ProductionBuilding
{
    [HideInInspector] public EnemyManager.EnemyInfo info;

    // Вражеский сундук стоит у первой точки своего пути и отдаёт добычу один раз: когда её забрали, сундука нет
    public override void Init(ObjectType objType)
    {
        ObjectPathPoint = info.path.points[0].point;
        transform.position = ObjectPathPoint.PointPosition;
        base.Init(objType);
        // The handler is attached only once the product exists. Each production event adds another
        // handler.
        productCreated_event += () => product.workFinished_event += OnProductTaken;
    }

    private void OnProductTaken()
    {
        // EnemyManager is told before DeInit tears the chest down.
        wqLocalSingletonBehaviour<EnemyManager>.I.HandleEnemyDestroyed(this);
        DeInit(true);
    }
}
