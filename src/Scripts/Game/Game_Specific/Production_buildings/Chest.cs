using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс сундука производства.
/// </summary>
public class Chest : ProductionBuilding
{
    [HideInInspector] public EnemyManager.EnemyInfo info;
}
