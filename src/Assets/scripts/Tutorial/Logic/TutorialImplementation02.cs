/*
 * Runs a tutorial whose steps advance on gameplay events as well as clicks. Button handlers
 * subscribe to worker, building-area, production-building, house and object-creation events, and
 * those handlers call Next. Start waits frame by frame for a House, then caches its first worker
 * and a BuildingArea. Four bool flags record which subscriptions were added so OnDestroy removes
 * only those. The counters resourcesPicked, resourcesPicked2 and returnedToHomeCount decide which
 * click or return changes the step.
 */
#region

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

namespace TimeManagerEngine
{
    public class TutorialImplementation02 : TutorialImplementation
    {
        #region Methods
        /// <summary>
        /// The counters are compared against fixed values below, so they must start at zero for
        /// those thresholds to line up.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            cachedWorkerEventAssociated = false;

            resourcesPicked = 0;
            resourcesPicked2 = 0;
            returnedToHomeCount = 0;
        }

        /// <summary>
        /// Runs as a coroutine because the House may not exist on the first frame. It checks once
        /// per frame and caches the worker only after one appears, so handlers that touch
        /// cachedWorker depend on this having finished.
        /// </summary>
        private IEnumerator Start()
        {
            cachedHouse = null;

            while (cachedHouse == null)
            {
                yield return null;

                cachedHouse = FindObjectOfType<House>();
            }

            cachedWorker = cachedHouse.workers[0] as Worker;
            cachedBuildingArea = FindObjectOfType<BuildingArea>();
        }

        /// <summary>
        /// Removes only the handlers whose flag is set, so no event keeps calling into this
        /// destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            if (cachedWorkerEventAssociated && cachedWorker != null)
            {
                cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
                cachedWorker.unitFinishWork_event -= HandleWorkerFinished;
            }

            if (cachedBuildingArea != null && cachedBuildingAreaEventAssociated)
            {
                cachedBuildingArea.workFinished_event -= HandleBuildingAreaWorkFinished;
            }

            if (cachedProductionBuilding != null && productCreatedEventAssociated)
            {
                cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            }

            if (cachedHouse != null && houseWasUpgradedEventAssociated)
            {
                cachedHouse.workFinished_event -= HandleHouseWasUpgradedEvent;
            }
        }

        /// <summary>
        /// With fewer than three counted returns, the step hides and the tutorial waits for the
        /// worker to finish its work. From three on, the click advances at once.
        /// </summary>
        private void OnRemoveObstacle_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);

            if (returnedToHomeCount < 3)
            {
                HideCurrent();
                cachedWorker.unitFinishWork_event += HandleWorkerFinished;
                cachedWorkerEventAssociated = true;
            }
            else
            {
                Next();
            }
        }

        private void HandleWorkerFinished()
        {
            Next();
            cachedWorker.unitFinishWork_event -= HandleWorkerFinished;
            cachedWorkerEventAssociated = false;
        }

        /// <summary>
        /// Counts each return of the watched worker. The fourth and sixth returns keep the
        /// subscription and do not advance, so the next return is still heard. Any other count,
        /// such as 1, 2, 3 or 5, unsubscribes and advances unless a product is awaited.
        /// </summary>
        private void HandleWorkerReturnedHome()
        {
            returnedToHomeCount++;

            if (returnedToHomeCount == 4)
            {
                return;
            }

            if (returnedToHomeCount == 6)
            {
                return;
            }

            cachedWorkerEventAssociated = false;
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;

            // When the flag is set, the return is still counted and unsubscribed, but Next is left
            // to WaitForProduct, which clears the flag and advances once a product exists.
            if (!m_IsNeedToWaitForProduct)
            {
                Next();
            }
        }

        private void HandleButtonAndHide(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);

            HideCurrent();
        }

        /// <summary>
        /// The flag stops a second subscription, which would make each return call
        /// HandleWorkerReturnedHome twice.
        /// </summary>
        private void OnResourceChain_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);

            resourcesPicked++;

            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        /// <summary>
        /// Only the third, fifth and seventh picks hide the step. Chain clicks share this counter,
        /// so two chain clicks followed by one button click reach 3 and hide.
        /// </summary>
        private void OnResourceButton_Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);

            resourcesPicked++;
            Debug.Log(resourcesPicked);
            if (resourcesPicked == 3 || resourcesPicked == 5 || resourcesPicked == 7)
            {
                HideCurrent();
            }

            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }
        }

        private void OnWorkerHouse_Clicked(tk2dUIItem btn)
        {
            GameLogicManager.I.event_afterObjectCreated += ObjectCreated;
            HandleButtonAndHide(btn);
        }

        private void WorkerHouseUpgradeFinished()
        {
            Next();
        }

        /// <summary>
        /// Keeps the last BuildingArea in the array of ray hits along the button's forward axis. If
        /// none is hit, the area cached in Start is the one watched.
        /// </summary>
        private void OnSawmill_Clicked(tk2dUIItem btn)
        {
            var raycast = Physics.RaycastAll(btn.transform.position, btn.transform.forward);

            foreach (var hit in raycast)
            {
                var result = hit.transform.GetComponent<BuildingArea>();
                if (result != null)
                {
                    cachedBuildingArea = result;
                }
            }

            HandleButtonAndHide(btn);

            cachedBuildingArea.workFinished_event += HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = true;
        }

        /// <summary>
        /// The first object created afterwards advances only if its type is Obj_Mill01 or
        /// Obj_House02.
        /// </summary>
        private void OnMillClicked(tk2dUIItem btn)
        {
            HandleButtonAndHide(btn);
            GameLogicManager.I.event_afterObjectCreated += ObjectCreated;
            Debug.Log("OnMillClicked");
        }

        /// <summary>
        /// Unsubscribes on the first created object of any type, so an object of another type ends
        /// the wait without advancing.
        /// </summary>
        private void ObjectCreated(BaseObject obj)
        {
            GameLogicManager.I.event_afterObjectCreated -= ObjectCreated;

            if (obj.ObjectType == ObjectType.Obj_Mill01)
            {
                Next();
            }

            if (obj.ObjectType == ObjectType.Obj_House02)
            {
                Next();
            }
        }

        /// <summary>
        /// Does the same lookup as OnSawmill_Clicked, and also clears the product wait so a later
        /// worker return can advance directly.
        /// </summary>
        private void OnBuildingArea_Clicked(tk2dUIItem btn)
        {

            var raycast = Physics.RaycastAll(btn.transform.position, btn.transform.forward);

            foreach (var hit in raycast)
            {
                var result = hit.transform.GetComponent<BuildingArea>();
                if (result != null)
                {
                    cachedBuildingArea = result;
                }
            }

            Debug.Log("ReturnCount " + returnedToHomeCount);

            HandleButtonAndHide(btn);

            cachedBuildingArea.workFinished_event += HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = true;

            m_IsNeedToWaitForProduct = false;
        }

        /// <summary>
        /// Unsubscribes, caches the ProductionBuilding present now, and clears the worker flag so
        /// the next resource click subscribes to returns again. At return counts 1 and 3 it only
        /// advances. At other counts it also listens for the first product, which gates a later
        /// step through the resource check.
        /// </summary>
        private void HandleBuildingAreaWorkFinished()
        {
            cachedBuildingArea.workFinished_event -= HandleBuildingAreaWorkFinished;
            cachedBuildingAreaEventAssociated = false;

            cachedProductionBuilding = FindObjectOfType<ProductionBuilding>();

            cachedWorkerEventAssociated = false;

            if (returnedToHomeCount == 1 || returnedToHomeCount == 3)
            {
                Next();
            }
            else
            {
                cachedProductionBuilding.productCreated_event += ShowNextWhenFarmCollectedAndWoodProduced;
                productCreatedEventAssociated = true;

                Next();
            }

        }

        private void WaitForEndProduction()
        {
            StartCoroutine(WaitForProduct());
        }

        /// <summary>
        /// Advances at once when no ProductionBuilding exists. Otherwise it polls each frame until
        /// product is non-null, and clears the flag before Next.
        /// </summary>
        private IEnumerator WaitForProduct()
        {
            var production = FindObjectOfType<ProductionBuilding>();

            if (production == null)
            {
                m_IsNeedToWaitForProduct = false;
                Next();
                yield break;
            }

            while (production.product == null)
            {
                yield return null;
            }

            m_IsNeedToWaitForProduct = false;

            Next();
        }

        /// <summary>
        /// Has its own counter. The second click hides the step, and advancing then waits until
        /// every worker of the house is home.
        /// </summary>
        private void HandleRes2Clicked(tk2dUIItem btn)
        {
            ObjButton_Clicked(btn);

            resourcesPicked2++;

            if (resourcesPicked2 == 2)
            {
                HideCurrent();
                StartCoroutine(WaitAllWorkersArrive());
            }
        }

        private IEnumerator WaitAllWorkersArrive()
        {
            yield return new WaitForSeconds(1f);

            while (cachedHouse.workers.FirstOrDefault(x => !x.isAtHome))
            {
                yield return null;
            }

            Next();
        }

        private void ShowNextWhenFarmCollectedAndWoodProduced()
        {
            cachedProductionBuilding.productCreated_event -= ShowNextWhenFarmCollectedAndWoodProduced;
            productCreatedEventAssociated = false;

            StartCoroutine(ShowNextWhenFarmCollectedAndWoodProducedCoroutine());
        }

        /// <summary>
        /// Needs food above 3 and wood above 4: 4 food with 5 wood passes, while 3 food or 4 wood
        /// keeps waiting. After advancing it listens for the house's work to finish.
        /// </summary>
        private IEnumerator ShowNextWhenFarmCollectedAndWoodProducedCoroutine()
        {
            while (Player.I.ResourcesHave[ResourceType.Res_Food] <= 3 || Player.I.ResourcesHave[ResourceType.Res_Wood] <= 4)
            {
                yield return null;
            }

            Next();

            cachedHouse.workFinished_event += HandleHouseWasUpgradedEvent;
            houseWasUpgradedEventAssociated = true;
        }

        /// <summary>
        /// Also drops the worker return handler, so returns stop affecting the tutorial after this
        /// step.
        /// </summary>
        private void HandleHouseWasUpgradedEvent()
        {
            cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = false;

            cachedHouse.workFinished_event -= HandleHouseWasUpgradedEvent;
            houseWasUpgradedEventAssociated = false;

            Next();
        }
        #endregion

        #region Fields
        private int resourcesPicked;
        private int resourcesPicked2;

        private House cachedHouse;
        private Worker cachedWorker;
        private BuildingArea cachedBuildingArea;
        private ProductionBuilding cachedProductionBuilding;

        /// <summary>
        /// Set when a worker handler is added. It is checked before adding another and again in
        /// OnDestroy.
        /// </summary>
        private bool cachedWorkerEventAssociated;
        private bool cachedBuildingAreaEventAssociated;
        private bool productCreatedEventAssociated;
        private bool houseWasUpgradedEventAssociated;


        private bool m_IsNeedToWaitForProduct;
        /// <summary>
        /// Incremented on every return heard while subscribed, including returns that do not
        /// advance.
        /// </summary>
        private int returnedToHomeCount;
        #endregion
    }
}
