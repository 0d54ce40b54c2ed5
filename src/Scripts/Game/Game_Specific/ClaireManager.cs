/*
 * Spawns and directs the single Claire unit. After the first frame it listens for resource changes
 * and newly created objects. The first change that leaves a nonzero map amount spawns Claire at
 * the first house in the object list, credits one Claire resource and sends her out once. Later
 * House02 or House03 constructions become her home. SendWorker dispatches her to work objects only
 * while the player holds a map.
 */
using System.Collections;
using TimeManagerEngine;
using UnityEngine;

/// <summary>
/// Класс управляет юнитом Клэрри.
/// </summary>
public class ClaireManager : wqLocalSingletonBehaviour<ClaireManager>
{
    private Claire _claire;
    private House _workerHouse;
    private bool _claireComeOut;
    public Claire Claire => _claire;
    private IEnumerator Start()
    {
        // Event subscription is deferred to the end of the first frame, so none of the handlers
        // here run before then.
        yield return new WaitForEndOfFrame();
        _claireComeOut = false;
        Player.I.event_resourcesAmountChanged += OnResourceAmountChanged;
        GameLogicManager.I.event_afterObjectCreated += OnObjectCreated;
    }
    /// <summary>
    /// Обработчик постройки дома для юнита.
    /// </summary>
    private void OnObjectCreated(BaseObject baseObject)
    {
        if (baseObject.ObjectType == ObjectType.Obj_House02 || baseObject.ObjectType == ObjectType.Obj_House03)
        {
            _workerHouse = baseObject as House;
            if (_claire)
                _claire.objectHouse = _workerHouse;
        }
    }
    public override void OnDestroy()
    {
        Player.I.event_resourcesAmountChanged -= OnResourceAmountChanged;
        // Detaches from GameLogicManager only while it still reports itself initialized.
        if (GameLogicManager.Inited)
            GameLogicManager.I.event_afterObjectCreated -= OnObjectCreated;
        base.OnDestroy();
    }
    /// <summary>
    /// Вызывается при изменении количества ресурсов.
    /// </summary>
    private void OnResourceAmountChanged(ResourcesAmount resourceAmount)
    {
        // Changes are ignored while the map amount is zero. Once it is nonzero, spawning and
        // coming out each take effect only on their first call.
        if (resourceAmount.map == 0)
        {
            return;
        }

        SpawnUnit();
        UnitComeOut();
    }
    /// <summary>
    /// Выводит юнита.
    /// </summary>
    private void UnitComeOut()
    {
        if (_claireComeOut)
        {
            return;
        }
        _claire.gameObject.SetActive(true);
        _claire.ComeOut(_workerHouse);
        _claireComeOut = true;
    }
    /// <summary>
    /// Посылает юнита вырубать и собирать.
    /// </summary>
    public void SendWorker(BaseObject objToWork, ActionType action)
    {
        if (Player.Instance.ResourcesHave.map == 0)
        {
            return;
        }
        _claire.gameObject.SetActive(true);
        _claire.StartRunToWorkObject(objToWork);
    }
    /// <summary>
    /// Спаунит юнита.
    /// </summary>
    private void SpawnUnit()
    {
        if (_claire != null)
        {
            return;
        }
        var g = Instantiate(wqLocalSingletonBehaviour<ObjectsManager>.I.prefab_claire);
        var house = GetHouse();
        // Placed on the house's path point, shifted by the workers' layer offset.
        g.transform.position = house.ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;
        var unitComponent = g.GetComponent<Unit>();
        unitComponent.objectHouse = house;
        unitComponent.unitType = ResourceType.Res_Claire;
        unitComponent.ObjectType = ObjectType.Obj_Claire;
        // Spawned inactive; UnitComeOut or SendWorker activate it later.
        unitComponent.gameObject.SetActive(false);
        unitComponent.isAtHome = false;
        unitComponent.ObjectPathPoint = house.ObjectPathPoint;
        _claire = unitComponent as Claire;
        _workerHouse = house;
        // Claire and her house are assigned before the resource is added, so any re-entrant call
        // to SpawnUnit returns early.
        Player.I.AddResources(new ResourcesAmount
        {
            claire = 1
        }, _workerHouse);
    }
    /// <summary>
    /// Поиск дома для юнита.
    /// </summary>
    private House GetHouse()
    {
        // Returns the first object in list order that counts as a house, or null when there is
        // none.
        foreach (var obj in ObjectsManager.I.objectsList)
        {
            if (GameConsts.IsHouse(obj.ObjectType))
            {
                return obj as House;
            }
        }
        return null;
    }
}
