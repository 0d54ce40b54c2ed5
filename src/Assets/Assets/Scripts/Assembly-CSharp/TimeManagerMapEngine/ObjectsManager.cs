/*
 * Builds and tracks the map's objects from level data. LoadData turns each record into an instance
 * of the prefab chosen by GetPrefab, parented under this transform. It sets the object's ID, extra
 * info, spawn and work points and its PathGraph point, initializes it, and files it in objectsList
 * plus per-kind collections. The path queries ask PathGraph for routes from houses to a target, so
 * callers can tell whether enough workers can reach it. HandleWorkFinished applies a finished
 * action by removing, restoring, upgrading or replacing objects. PathGraph points must be loaded
 * before LoadData, or every object's path point comes back null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
    /// <summary>
    /// Holds inspector-assigned prefab references and the runtime collections of spawned map
    /// objects. objectsList is the master list, and housesList, waterColumnsList, beehivesList,
    /// beesList and hallsList index subsets of it by kind.
    /// </summary>
    public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
    {
        //Структуры для загрузки данных из JSON файлов уровня
        [HideInInspector] public List<BaseObject> objectsList = new List<BaseObject>();    
        
        //Префабы объектов        
        public GameObject prefab_baseObject;
        public GameObject prefab_worker;
        
        //Ресурсы
        public GameObject prefab_claire;
        public GameObject prefab_fireman;
        public GameObject prefab_wizard;
        public GameObject prefab_humorist;

        //Дома
        public List<GameObject> prefabs_houses;
        /// <summary>
        /// Like prefabs_houses, these three lists are indexed by offset from Obj_WizardHouse01,
        /// Obj_FiremanHouse01 and Obj_HumoristHouse01 respectively.
        /// </summary>
        public List<GameObject> prefabs_wizardHouses;
        public List<GameObject> prefabs_firemanHouses;
        public List<GameObject> prefabs_humoristHouses; 

        //Ратуша
        public GameObject prefab_hall;

        //Производства
        public List<GameObject> prefabs_mills;
        public List<GameObject> prefabs_sawmills;
        public List<GameObject> prefabs_quarries;
        public List<GameObject> prefabs_mines;
        /// <summary>
        /// Shared prefab for every obstacle or resource type that GetPrefab does not match earlier
        /// with a dedicated prefab.
        /// </summary>
        public GameObject prefab_obstacle;
        /// <summary>
        /// Spawned for Obj_BuildingPlace, including the empty plot left behind when a building is
        /// demolished.
        /// </summary>
        public GameObject prefab_buildingArea;
        public GameObject prefab_farm;
        public GameObject prefab_deadTree;

        public GameObject prefab_gardenTree;
        public GameObject prefab_stoneHeadge;
        public GameObject prefab_waterColumn;

        public GameObject prefab_magicTree;
        public GameObject prefab_bees;
        public GameObject prefab_beehives;
        public GameObject prefab_fishnet;
        public GameObject prefab_tower;
        public GameObject prefab_wharf;
        public GameObject prefab_waterlily;
        public GameObject prefab_portal;
        public GameObject prefab_altar;
        public GameObject prefab_castle;
        public GameObject prefab_kraken;
        public GameObject prefab_statue;
        public GameObject prefab_cableway;
        public GameObject prefab_fern;

        public GameObject prefab_key;
        public GameObject prefab_crown;
        public GameObject prefab_aircraft;

        public GameObject prefab_gremlin;

        /// <summary>
        /// Used for kObject_Enemy_Chest; the typed chests below are chosen by their own Obj_Chest_*
        /// types.
        /// </summary>
        public GameObject prefab_chest;
        public GameObject prefab_sleepyhead;
        public GameObject prefab_troll;

        public GameObject prefab_chest_artifact;
        public GameObject prefab_chest_wood;
        public GameObject prefab_chest_stone;
        public GameObject prefab_chest_gem;
        public GameObject prefab_chest_food;
        
        public List<Fireman> firemans;
        public List<House> housesList = new List<House>();
        public List<WaterColumn> waterColumnsList = new List<WaterColumn>();
        /// <summary>
        /// Keyed by additionalInfo_2, which pairs a hive with the bees obstacle that carries the
        /// same value. When two hives share a key, the first one loaded is kept.
        /// </summary>
        public Dictionary<int, Beehives> beehivesList = new Dictionary<int, Beehives>();
        /// <summary>
        /// Keyed like beehivesList; building the hive with the matching key looks up these bees in
        /// order to hide and remove them.
        /// </summary>
        public Dictionary<int, Bees> beesList = new Dictionary<int, Bees>();
        public List<BaseMapObject> hallsList;

        public wqCustomClip clip_fog_alpha;
        public wqCustomClip clip_fog_scale;
        


        /// <summary>
        /// Tears down every tracked object. Each one is de-initialized with no delay (false, 0f)
        /// and destroyed immediately, and then every collection is emptied. objectsList is cleared
        /// only after the loop, so the iteration itself is not disturbed by the destruction.
        /// </summary>
        public void ClearAll()
        {
            foreach (var obj in objectsList)
            {
                obj.DeInit(false, 0f);
                DestroyImmediate(obj.gameObject);
            }
            
            objectsList.Clear();
            housesList.Clear();
            waterColumnsList.Clear();
            beehivesList.Clear();
            beesList.Clear();
            firemans.Clear();
            hallsList.Clear();
        }

        /// <summary>
        /// De-initializes each house in place; the houses stay in housesList and objectsList and
        /// are not destroyed.
        /// </summary>
        public void DeInitHouses()
        {
            foreach (var house in housesList)
            {
                house.DeInit(false, 0f);
            }
        }

        /// <summary>
        /// Call after PathGraph.LoadData, because each record's object_pointId is resolved against
        /// the graph's loaded points.
        /// </summary>
        public void LoadData(List<LDObject> objects)
        {
            Vector3 objPos = Vector3.zero;
            BaseObject curObj;
            
            foreach (var curObjData in objects)
            {
                //Создание игрового объекта
                objPos.x = curObjData.pos_x;
                objPos.y = curObjData.pos_y;
                // Adds a tiny depth offset proportional to height, so overlapping sprites sort by
                // y. For example, y=100 adds 0.0001 and y=200 adds 0.0002, placing the higher
                // object farther along z.
                objPos.z = transform.position.z + objPos .y * 0.000001f;                
                // The normalized type is written back into the record and used for both the prefab
                // choice and Init.
                curObjData.type = GameConsts.UpdateObjType(curObjData.type);
                GameObject prefab = GetPrefab((ObjectType) curObjData.type);
                // GetPrefab falls back to prefab_baseObject, so a null here means that the
                // matching prefab field or list entry is unassigned in the inspector.
                if (prefab == null)
                {
                    Debug.LogError($"No Prefab for {(ObjectType) curObjData.type}");
                }
                
                GameObject obj = Instantiate(prefab, objPos, Quaternion.identity);
                obj.transform.parent = transform;
                
                //Создание логического объекта и его инициализация
                curObj = obj.GetComponent<BaseObject>();
                curObj.ObjectID = curObjData.id;                
                curObj.additionalInfo_1 = curObjData.additionalInfo_1;
                curObj.additionalInfo_2 = curObjData.additionalInfo_2;

                // A record with no spawn point gets Vector3.zero.
                if (curObjData.spawnPoint != null)
                {
                    curObj.spawnPoint = new Vector3(curObjData.spawnPoint.x, curObjData.spawnPoint.y, curObjData.spawnPoint.z);
                }
                else
                {
                    curObj.spawnPoint = Vector3.zero;
                }

                // Work points are appended in record order through AddWorkPoint; a null list adds
                // none.
                if (curObjData.workPoints != null)
                {
                    foreach (var wPointsSerialized in curObjData.workPoints)
                    {
                        curObj.AddWorkPoint(new Vector3(wPointsSerialized.x, wPointsSerialized.y, wPointsSerialized.z));
                    }  
                }                
                
                // Resolves the graph point by ID; an unknown ID leaves ObjectPathPoint null, which
                // CalculatePath cannot route from.
                curObj.ObjectPathPoint = PathGraph.I.GetPathPointById(curObjData.object_pointId);

                // Init runs only after the ID, extra info, spawn point, work points and path point
                // are all assigned.
                curObj.Init((ObjectType)curObjData.type);
                
                //Добавление инициализированного объекта в списки
                objectsList.Add(curObj);                
                // All four house kinds share housesList. Passing null to InitWorkers means there
                // is no previous house to take workers from, unlike the upgrade path, which passes
                // the replaced house.
                if (curObj.IsHouse || curObj.IsFiremanHouse || curObj.IsWizardHouse || curObj.IsHumoristHouse)
                {
                    housesList.Add((curObj as House));
                    (curObj as House).InitWorkers(null);
                }

                if (curObj.IsWaterColumn)
                {
                    waterColumnsList.Add((curObj as WaterColumn));
                }

                // Duplicate keys are skipped rather than thrown, so the first hive or bees loaded
                // with a given additionalInfo_2 wins.
                if (curObj.IsBeeHives && !beehivesList.ContainsKey(curObj.additionalInfo_2))
                {
                    beehivesList.Add(curObj.additionalInfo_2, curObj as Beehives);
                }

                if (curObj.IsObst_Bees && !beesList.ContainsKey(curObj.additionalInfo_2))
                {
                    beesList.Add(curObj.additionalInfo_2, curObj as Bees);
                }

                if (curObj.IsHall)
                {
                    hallsList.Add(curObj as BaseMapObject);
                }
            }
        }

        //Вспомогательный метод для генерации игровых объектов
        public GameObject GetPrefab(ObjectType objType)
        {
            // Checks run in order and the first match returns. Fern, sleepyhead and troll are
            // tested before the generic obstacle or resource branch, so they get their own prefab
            // even if they also count as obstacles. Any type that no check matches gets
            // prefab_baseObject.
            if (GameConsts.IsHall(objType))
            {
                return prefab_hall;
            }

            if (GameConsts.IsHouse(objType))
            {
                // The index is the distance from the first house type. A type beyond the list's
                // length throws out of range rather than falling back.
                return prefabs_houses[(int) objType - (int) ObjectType.Obj_House01];
            }

            if (GameConsts.IsWizardHouse(objType))
            {
                return prefabs_wizardHouses[(int) objType - (int) ObjectType.Obj_WizardHouse01];
            }

            if (GameConsts.IsFiremanHouse(objType))
            {
                return prefabs_firemanHouses[(int) objType - (int) ObjectType.Obj_FiremanHouse01];
            }

            if (GameConsts.IsHumoristHouse(objType))
            {
                return prefabs_humoristHouses[(int) objType - (int) ObjectType.Obj_HumoristHouse01];
            }

            // A production type that is none of the four kinds is not resolved here and falls
            // through to the later checks.
            if (GameConsts.IsProductionBuilding(objType))
            {
                if (GameConsts.IsMill(objType))
                {
                    return prefabs_mills[(int) objType - (int) ObjectType.Obj_Mill01];
                }

                if (GameConsts.IsSawmill(objType))
                {
                    return prefabs_sawmills[(int) objType - (int) ObjectType.Obj_Sawmill01];
                }

                if (GameConsts.IsQuarry(objType))
                {
                    return prefabs_quarries[(int) objType - (int) ObjectType.Obj_Quarry01];
                }
                
                if (GameConsts.IsMine(objType))
                {
                    return prefabs_mines[(int) objType - (int) ObjectType.Obj_Mine01];
                }
            }

            if (GameConsts.IsFarm(objType))
            {
                return prefab_farm;
            }

            if (GameConsts.IsKraken(objType))
            {
                return prefab_kraken;
            }

            if (GameConsts.IsObst_Fern(objType))
            {
                return prefab_fern;
            }

            if (GameConsts.IsObst_Sleepyhead(objType))
            {
                return prefab_sleepyhead;
            }

            if (GameConsts.IsObst_Troll(objType))
            {
                return prefab_troll;
            }

            if (GameConsts.IsObstacle(objType) || GameConsts.IsResource(objType))
            {
                return prefab_obstacle;
            }

            if (objType == ObjectType.Obj_BuildingPlace)
            {
                return prefab_buildingArea;
            }
            
            if (GameConsts.IsDeadTree(objType))
            {
                return prefab_deadTree;
            }
            
            if (GameConsts.IsGardenTree(objType))
            {
                return prefab_gardenTree;
            }
            
            if (GameConsts.IsStoneheadge(objType))
            {
                return prefab_stoneHeadge;
            }
            
            if (GameConsts.IsWaterColumn(objType))
            {
                return prefab_waterColumn;
            }
            
            if (GameConsts.IsMagicTree(objType))
            {
                return prefab_magicTree;
            }
            
            if (GameConsts.IsObst_Bees(objType))
            {
                return prefab_bees;
            }
            
            if (GameConsts.IsBeeHives(objType))
            {
                return prefab_beehives;
            }
            
            if (GameConsts.IsFishNet(objType))
            {
                return prefab_fishnet;
            }
            
            if (GameConsts.IsTower(objType))
            {
                return prefab_tower;
            }
            
            if (GameConsts.IsCastle(objType))
            {
                return prefab_castle;
            }
            
            if (GameConsts.IsWharf(objType))
            {
                return prefab_wharf;
            }
            
            if (GameConsts.IsWaterlily(objType))
            {
                return prefab_waterlily;
            }
            
            if (GameConsts.IsPortal(objType))
            {
                return prefab_portal;
            }
            
            if (GameConsts.IsCableway(objType))
            {
                return prefab_cableway;
            }
            
            if (GameConsts.IsAltar(objType))
            {
                return prefab_altar;
            }
            
            if (GameConsts.IsKey(objType))
            {
                return prefab_key;
            }
            
            if (GameConsts.IsCrown(objType))
            {
                return prefab_crown;
            }
            
            if (GameConsts.IsStatue(objType))
            {
                return prefab_statue;
            }
            
            if (GameConsts.IsAircraft(objType))
            {
                return prefab_aircraft;
            }
            
            if (objType == ObjectType.kObject_Enemy_Gremlin)
            {
                return prefab_gremlin;
            }
            
            if(objType == ObjectType.kObject_Enemy_Chest)
            {
                return prefab_chest;
            }

            if(objType == ObjectType.Obj_Chest_Artifact)
            {
                return prefab_chest_artifact;
            }

            if(objType == ObjectType.Obj_Chest_Food)
            {
                return prefab_chest_food;
            }

            if(objType == ObjectType.Obj_Chest_Gem)
            {
                return prefab_chest_gem;
            }

            if(objType == ObjectType.Obj_Chest_Stone)
            {
                return prefab_chest_stone;
            }

            if(objType == ObjectType.Obj_Chest_Wood)
            {
                return prefab_chest_wood;
            }

            return prefab_baseObject;
        }

        /// <summary>
        /// Maps each reachable house to its path. PathInfo does not override equality, so each
        /// freshly built path is a distinct key. Passing null for houses searches every house in
        /// housesList.
        /// </summary>
        private Dictionary<PathInfo, House> GetHousesWithPathesTo(BaseObject target, List<House> houses,
            bool ignoreObstacles = false)
        {
            var rez = new Dictionary<PathInfo, House>();
            if (houses == null)
            {
                houses = housesList;
            }

            foreach (var house in houses)
            {
                PathInfo foundedPath = null;
                // A target that is itself one of the houses gets a one-point path, so no graph
                // search is run.
                if (house == target) //если дом, который работает на производстве, запрошен на выполнение работы
                {
                    ///PathInfo будет пустым - добавляем в него стартовую точку и длину 1, чтоб работник юзал - пограничного
                    foundedPath = new PathInfo();
                    foundedPath.Add(target.ObjectPathPoint);
                    foundedPath.length = 1;
                }
                else
                {
                    foundedPath = PathGraph.I.CalculatePath(house.ObjectPathPoint, target.ObjectPathPoint, ignoreObstacles);
                }
                // CalculatePath returns the PNT_NO_WAY length when no route exists, so unreachable
                // houses are left out of the result.
                if (!Mathf.Approximately(foundedPath.length, PathPointToFind.PNT_NO_WAY))
                {
                    rez.Add(foundedPath, house);
                }
            }
            return rez;
        }
        
        /// <summary>
        /// Gathers reachable houses for each requested worker type and merges them into one
        /// dictionary. A house is considered only when its workerType is in the list.
        /// </summary>
        public Dictionary<PathInfo, House> GetPathesToPerformAction(BaseObject objToWork, List<ResourceType> neededHouseTypes, bool ignoreObstacles)
        {
            var rez = new Dictionary<PathInfo, House>();
            foreach (var curHouseType in neededHouseTypes)
            {
                var housesByType = housesList.Where(a => a.workerType == curHouseType).ToList();
                GetHousesWithPathesTo(objToWork, housesByType, ignoreObstacles).Do(a =>
                {
                    rez.Add(a.Key, a.Value);
                });
            }

            return rez;
        }

        /// <summary>
        /// Sums workersCount by worker type over every house that can reach the object by a path
        /// avoiding obstacles, then checks that total against the requirement. For example, if 2
        /// workers of a type are needed and two reachable houses of that type have 1 each, the
        /// total is 2.
        /// </summary>
        public bool PathExists(BaseObject objToWork, ResourcesAmount workersAmount)
        {
            var houses = GetPathesToPerformAction(objToWork, workersAmount.WorkersTypes, false);
            var workers = new ResourcesAmount();
            houses.Values.Do(a =>
            {
                workers[a.workerType] += a.workersCount;
            });
            
            return workers.IsEnoughWorkers(workersAmount);
        }
        
        /// <summary>
        /// Applies the result of a completed action to the object. Several independent if-blocks
        /// may fire for the same action; Act_Res_Take, for example, runs both the removal block and
        /// the reward block.
        /// </summary>
        public void HandleWorkFinished(BaseMapObject obj, ActionType action)
        {
            ResourcesAmount rewAmount = GameLogicManager.I.GetReward(action, obj);
            
            // Exploring a ruin marks the artefact as taken globally, passes it to the object's
            // EpicBuilding component and announces the object's removal. The obstacle stays in
            // objectsList.
            if (action == ActionType.Act_Explore_Ruin && obj is Obstacle)
            {
                var epicBuilding = ((Obstacle)obj).GetComponent<EpicBuilding>();
                EpicBuildingsController.Instance.ArtefactTaked = true;
                epicBuilding.TakeArtefact();
                GameLogicManager.I.BeforeObjectDestroyed(obj);
            }
            
            // Excavation moves a chest to the closed state, and opening it moves it to the opened
            // state. Both casts assume that obj is a ChestProduction.
            if(action == ActionType.Act_Chest_Excavation)
            {                
                (obj as ChestProduction).SetState(ChestProduction.ChestState.ClosedChest);
            }

            if(action == ActionType.Act_Chest_Open)
            {
                (obj as ChestProduction).SetState(ChestProduction.ChestState.OpenedChest);
            }

            // Taking resources from the hall moves the action's amount, with workers zeroed by
            // ResetWorkers, out of the hall side via DecreaseResources and adds it to the player.
            // No reward amount is kept in this case.
            if (obj.IsHall && action == ActionType.Act_Res_Take)
            {
                Player.I.DecreaseResources(GameLogicManager.I.GetResourcesAmountForAction(action, obj).ResetWorkers(), obj);
                Player.I.AddResources(GameLogicManager.I.GetResourcesAmountForAction(action, obj).ResetWorkers());
                rewAmount = null;
            }
            else
            {
                rewAmount = GameLogicManager.I.GetReward(action, obj);
            }

            // For non-hall objects, BeforeObjectDestroyed is called first. Keys, crowns and epic
            // buildings then stay in objectsList and are not de-initialized. Ferns are removed and
            // de-initialized immediately. Any other object leaves objectsList only if DeInit with
            // a 0.1 delay returns true.
            if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
            {
                if (!obj.IsHall)
                {
                    GameLogicManager.I.BeforeObjectDestroyed(obj);
                    if (!obj.IsFern && !GameConsts.IsKey(obj.ObjectType) && !GameConsts.IsCrown(obj.ObjectType) && !GameConsts.IsEpicBuild(obj.ObjectType))
                    {
                        if (obj.DeInit(true, 0.1f))
                        {
                            objectsList.Remove(obj);
                        }
                    }
                    else if (obj.IsFern)
                    {
                        objectsList.Remove(obj);
                        obj.DeInit(true, 0.0f);
                    }
                }
            }

            // Resource taken from a non-hall object is cast to Obstacle. Its creator decides the
            // reward: an altar-made object uses the altar reward for its own type, and a
            // garden-tree product uses its own type's Res_Take reward. Any other creator's
            // Res_Product reward is used otherwise, and Obj_None keeps the earlier value.
            if (action == ActionType.Act_Res_Take && !obj.IsHall)
            {
                if (((Obstacle)obj).creator != ObjectType.Obj_None)
                {
                    if (((Obstacle)obj).creator == ObjectType.Obj_Altar)
                    {
                        rewAmount = ObjectsDataManager.I.GetAltarReward(obj.ObjectType);
                    }
                    else if (((Obstacle)obj).creator == ObjectType.Obj_GardenTree)
                    {
                        rewAmount = ObjectsDataManager.I.GetReward(obj.ObjectType, ActionType.Act_Res_Take);
                    }
                    else
                    {
                        rewAmount =
                            ObjectsDataManager.I.GetReward(((Obstacle)obj).creator, ActionType.Act_Res_Product);
                    }
                }
            }

            // Demolition removes the object from housesList and objectsList and de-initializes it.
            // CreateBuilding then puts a building place at the same position, with the same ID and
            // path point.
            if (action == ActionType.Act_Obj_Demolish)
            {
                Debug.Log("demolish item");
                GameLogicManager.I.BeforeObjectDestroyed(obj);
                if (obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse)
                {
                    housesList.Remove(obj as House);
                }
                objectsList.Remove(obj);
                obj.DeInit(true, 0f);
                CreateBuilding(obj, ObjectType.Obj_BuildingPlace);
            }

            // Farms and garden trees are upgraded in place, and a garden tree gets 2 to 5 trees
            // because the integer Random.Range excludes its upper bound. Every other object is
            // replaced by its GetUpgradeType successor, created at the same spot.
            if (action == ActionType.Act_Obj_Upgrade)
            {
                BaseMapObject newObj = null;
                if (obj.IsFarm)
                {
                    newObj = obj;
                    (obj as Farm).Restore();
                }
                else if (obj.IsGardenTree)
                {
                    newObj = obj;
                    (obj as GardenTree).treeNum = Random.Range(2, 6);
                    (obj as GardenTree).SetState(GardenTree.State.tree);
                }
                else
                {
                    ObjectType objType = GameConsts.GetUpgradeType(obj.ObjectType);
                
                    //Удаляем объект, который улучшаем
                    obj.DeInit(true, 0f);
                    objectsList.Remove(obj);
                    newObj = CreateBuilding(obj, objType);
                    // Flags are read from the old object after DeInit. A new house inherits the
                    // old one's workers before the old house leaves housesList.
                    if (obj.IsHouse || obj.IsFiremanHouse || obj.IsWizardHouse || obj.IsHumoristHouse)
                    {
                        (newObj as House).InitWorkers(obj as House);
                        housesList.Remove(obj as House);
                    }
                    else if (obj.IsMill || obj.IsMine || obj.IsSawmill || obj.IsQuarry)
                    {
                        (newObj as ProductionBuilding).spawnPoint = obj.spawnPoint;
                        (newObj as ProductionBuilding).product = (obj as ProductionBuilding).product;
                        if ((newObj as ProductionBuilding).product != null)
                        {
                            (newObj as ProductionBuilding).product.transform.parent = newObj.transform;
                        }
                    }
                }
                // For in-place upgrades newObj is the same object, so AfterObjectCreated also runs
                // for objects that were only restored.
                GameLogicManager.I.AfterObjectCreated(newObj);  
            }

            // Restorable objects are rebuilt in place. Anything else is assumed to be a
            // BuildingArea and is replaced by its objToBuild type.
            if (action == ActionType.Act_Obj_Build)
            {
                BaseMapObject newObj = null;
                if (obj.IsDeadTree)
                {
                    (obj as DeadTree).Restore();
                    newObj = obj;
                }
                else if (obj.IsGardenTree)
                {
                    (obj as GardenTree).SetState(GardenTree.State.sprout);
                    newObj = obj;
                }
                else if (obj.IsStoneheadge)
                {
                    (obj as Stoneheadge).Restore();
                    newObj = obj;
                }
                else if (obj.IsMagicTree)
                {
                    (obj as MagicTree).Restore();
                    newObj = obj;
                }
                else if (obj.IsWaterColumn)
                {
                    (obj as WaterColumn).Restore();
                    newObj = obj;
                }
                else if(obj.IsBeeHives)
                {
                    (obj as Beehives).Restore();
                    newObj = obj;
                    // Restoring a hive removes the bees sharing its additionalInfo_2. They are
                    // hidden, then de-initialized over 1 second, and they leave objectsList only
                    // if DeInit returns true.
                    if (beesList.ContainsKey(obj.additionalInfo_2))
                    {
                        beesList[obj.additionalInfo_2].HideBees();
                        if (beesList[obj.additionalInfo_2].DeInit(true, 1.0f))
                        {
                            objectsList.Remove(beesList[obj.additionalInfo_2]);
                        }
                    }
                }
                else if(obj.IsFishNet)
                {
                    (obj as FishNet).Restore();
                    newObj = obj;
                }
                else if(obj.IsTower)
                {
                    (obj as Tower).Restore();
                    newObj = obj;
                }
                else if(obj.IsWharf)
                {
                    (obj as Wharf).Restore();
                    newObj = obj;
                }
                else if(obj.IsPortal)
                {
                    (obj as Portal).Activate();
                    newObj = obj;
                }
                else if(obj.IsCableway)
                {
                    (obj as Cableway).Restore();
                    newObj = obj;
                }
                else if(obj.IsAltar)
                {
                    (obj as Altar).Restore();
                    newObj = obj;
                }
                else if(obj.IsStatue)
                {
                    (obj as Statue).Restore();
                    newObj = obj;
                }
                else
                {
                    // The new building appears at the plot position plus BuildingOffset and copies
                    // the plot's spawn point. If it is a house, no reward amount is kept.
                    ObjectType objType = (obj as BuildingArea).objToBuild;
                    Vector3 buildingOffset = (obj as BuildingArea).BuildingOffset;
                
                    //Удаляем объект, который улучшаем
                    obj.DeInit(true, 0f);
                    objectsList.Remove(obj);
                    newObj = CreateBuilding(obj, objType, buildingOffset);
                    newObj.spawnPoint = obj.spawnPoint;
                    if (newObj.IsHouse || newObj.IsFiremanHouse || newObj.IsWizardHouse || newObj.IsHumoristHouse)
                    {
                        (newObj as House).InitWorkers(obj as House);
                        rewAmount = null;
                    }
                }
                GameLogicManager.I.AfterObjectCreated(newObj);  
            }
            
            // Finishing work on a farm only calls InitFarm; other objects need nothing here.
            if (action == ActionType.Act_Obj_Work)
            {
                if (obj.IsFarm)
                {
                    (obj as Farm).InitFarm();
                }
            }
        }
        
        public void HandleWorkStarted(BaseMapObject obj, ActionType action)
        {
            if (action == ActionType.Act_Obj_Upgrade || action == ActionType.Act_Obj_Build)
            {
                if (obj.IsDeadTree)
                {
                }
                else if (obj.IsFarm)
                {
                }
            }
        }

        /// <summary>
        /// Creates a replacement at the old object's position with the old ID and path point, so
        /// GetObjectById and path queries resolve to the new object. It adds the replacement to
        /// objectsList, and to housesList for house types. It does not remove the old object;
        /// callers do that.
        /// </summary>
        private BaseMapObject CreateBuilding (BaseObject insteadOf, ObjectType objType)
        {
            GameObject houseObj = Instantiate(GetPrefab(objType), insteadOf.transform.position, Quaternion.identity);
            houseObj.transform.parent = transform;
            BaseObject newObj = houseObj.GetComponent<BaseObject>(); 
            newObj.ObjectID = insteadOf.ObjectID;
            newObj.ObjectPathPoint = insteadOf.ObjectPathPoint;
            newObj.Init(objType);
            objectsList.Add(newObj);  
            if (GameConsts.IsHouse(objType) || GameConsts.IsFiremanHouse(objType) || GameConsts.IsWizardHouse(objType) || GameConsts.IsHumoristHouse(objType))
            {
                housesList.Add(newObj as House);
            }
            return newObj as BaseMapObject;
        }
        
        /// <summary>
        /// Same as the overload above, but offsets the position. For example, an offset of (0, 20,
        /// 0) places the building 20 units above the old object.
        /// </summary>
        private BaseMapObject CreateBuilding (BaseObject insteadOf, ObjectType objType, Vector3 buildingOffset)
        {
            GameObject houseObj = Instantiate(GetPrefab(objType), insteadOf.transform.position + buildingOffset, Quaternion.identity);
            houseObj.transform.parent = transform;
            BaseObject newObj = houseObj.GetComponent<BaseObject>(); 
            newObj.ObjectID = insteadOf.ObjectID;
            newObj.ObjectPathPoint = insteadOf.ObjectPathPoint;
            newObj.Init(objType);
            objectsList.Add(newObj);   
            if (GameConsts.IsHouse(objType)|| GameConsts.IsFiremanHouse(objType) || GameConsts.IsWizardHouse(objType) || GameConsts.IsHumoristHouse(objType))
            {
                housesList.Add(newObj as House);
            }
            return newObj as BaseMapObject;
        }

        /// <summary>
        /// Clicking the background clears the current selection.
        /// </summary>
        private void OnBGColliderClicked()
        {
            GameLogicManager.I.ResetSelectedObject();
        }
        
        /// <summary>
        /// Linear scan; returns the first object with the ID, or null if there is none.
        /// </summary>
        public BaseObject GetObjectById(int id)
        {
            return objectsList.FirstOrDefault(a => a.ObjectID == id);
        }
        
    }
}
