/*
 * Manages a house that supplies units of one kind, chosen by the house variant. Init credits the
 * player with level units of that kind, and DeInit takes the same amount back. InitWorkers fills
 * workers up to level, reusing units from a previous house when one is given and creating the rest
 * hidden at home. SendWorker dispatches the first free unit to a job and HandleWorkerReturnedHome
 * marks it home again; both refresh the at-home animation and the icon row.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class House : BaseBuilding
    {
        #region Properties

        public bool haveFreeWorkers => freeWorkersCount > 0;

        /// <summary>
        /// Capacity comes from level, not workers.Count: with level 3 and one unit not free, this
        /// gives 2.
        /// </summary>
        public int freeWorkersCount => level - workers.Count(a => !a.IsFree);

        public int workersCount => level;

        public int workersAtHomeCount => workers.Count(a => a.isAtHome);

        #endregion

        #region Fields

        [Header("House Fields")] 
        public List<Unit> workers = new List<Unit>();

        public BuildingAnimation anim_workerAtHome;

        public ResourceType workerType;

        public tk2dBaseSprite[] iconUnit;

        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            if(anim_workerAtHome != null)
            {
                anim_workerAtHome.Play();
            }

            ResourcesAmount resourcesAmount = new ResourcesAmount();

            // workerType is set only here, so Init must run before InitWorkers, which copies it
            // into every unit. A house that matches none of the four checks credits nothing.
            if(IsHouse)
            {
                resourcesAmount.worker = level;
                workerType = ResourceType.Res_Worker;
            }
            else if(IsFiremanHouse)
            {
                resourcesAmount.fireman = level;
                workerType = ResourceType.Res_Fireman;
            }
            else if(IsWizardHouse)
            {
                resourcesAmount.wizard = level;
                workerType = ResourceType.Res_Wizard;
            }
            else if(IsHumoristHouse)
            {
                resourcesAmount.humorist = level;
                workerType = ResourceType.Res_Humorist;
            }

            Player.I.AddResources(resourcesAmount);
        }

        /// <summary>
        /// If fromHouse holds 2 units and level is 3, both units are pointed at this house and
        /// retyped, and one new unit is created. If fromHouse already has level or more units, none
        /// are created.
        /// </summary>
        public void InitWorkers(House fromHouse = null)
        {
            workers = new List<Unit>();

            if(fromHouse != null)
            {
                workers.AddRange(fromHouse.workers);
            }

            for(int i = 0; i < workers.Count; i++) //already were workers
            {
                workers[i].objectHouse = this;
                workers[i].unitType = workerType;
            }

            for(int i = workers.Count; i < level; i++)
            {
                GameObject prefab = ObjectsManager.I.prefab_worker;

                if(IsWizardHouse)
                {
                    prefab = ObjectsManager.I.prefab_wizard;
                }
                else if(IsFiremanHouse)
                {
                    prefab = ObjectsManager.I.prefab_fireman;
                }
                else if(IsHumoristHouse)
                {
                    prefab = ObjectsManager.I.prefab_humorist;
                }

                GameObject go = Instantiate(prefab);

                // New units sit on this house's path point, shifted by WorkersLayer, and start
                // inactive and at home until they are sent out.
                go.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;

                Unit unit = go.GetComponent<Unit>();
                unit.objectHouse = this;
                unit.unitType = workerType;

                workers.Add(unit);
                unit.gameObject.SetActive(false);

                unit.isAtHome = true;
                unit.ObjectPathPoint = ObjectPathPoint;
            }
        }

        /// <summary>
        /// Subtracts the same per-kind amount that Init added, so level must not change between the
        /// two calls for the totals to balance.
        /// </summary>
        public override bool DeInit(bool destroy = false, float destroyDelay = 0f)
        {
            ResourcesAmount resourcesAmount = new ResourcesAmount();

            if(IsHouse)
            {
                resourcesAmount.worker = level;
            }
            else if(IsFiremanHouse)
            {
                resourcesAmount.fireman = level;
            }
            else if(IsWizardHouse)
            {
                resourcesAmount.wizard = level;
            }
            else if(IsHumoristHouse)
            {
                resourcesAmount.humorist = level;
            }

            Player.I.DecreaseResources(resourcesAmount);

            return base.DeInit(destroy, destroyDelay);
        }

        public Unit SendWorker(BaseObject objToWork, ActionType action)
        {
            // Takes the first free unit in list order and expects one to exist, so check
            // haveFreeWorkers before calling.
            Unit unit = workers.FirstOrDefault(a => a.IsFree);

            // A unit with no path point, or one hidden at home, is put back on this house's path
            // point before it starts running.
            if(unit.ObjectPathPoint == null || !unit.gameObject.activeSelf)
            {
                unit.ObjectPathPoint = ObjectPathPoint;
            }
            unit.gameObject.SetActive(true);
            unit.currentAction = action;
            unit.StartRunToWorkObject(objToWork);
            unit.isAtHome = false;

            // The at-home animation stops once no free units remain, and HandleWorkerReturnedHome
            // restarts it.
            if(anim_workerAtHome != null && freeWorkersCount == 0)
            {
                anim_workerAtHome.Stop();
            }

            UpdateUnitIcons();

            return unit;
        }

        public void HandleWorkerReturnedHome(Unit worker)
        {
            if(anim_workerAtHome != null)
            {
                anim_workerAtHome.Play();
            }

            worker.isAtHome = true;

            UpdateUnitIcons();
        }

        private void UpdateUnitIcons()
        {
            // Shows the first N icons, where N is the number of units at home: with 4 icons and 2
            // units at home, icons 0 and 1 show and icons 2 and 3 hide.
            for(int i = 0; i < iconUnit.Length; i++)
            {
                if(i < workersAtHomeCount)
                {
                    iconUnit[i].GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    iconUnit[i].GetComponent<Renderer>().enabled = false;
                }
            }
        }
    }
}
