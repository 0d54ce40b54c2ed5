/*
 * Map object that workers come to and work at. Init places the work points and drops unused ones.
 * Clicks and hovers from the UI item toggle queueing and show an info panel after a delay.
 * WorkerArrived marks a point as occupied and, once the work can start, starts the animation, the
 * effects and a progress panel. Both WorkFinished overloads tear that state down again and raise
 * workFinished_event. Progress panels of all instances share the static workPanels list, so
 * overlap between them is checked across objects. Init must run before workers arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace TimeManagerEngine
{
	public class BaseMapObject: BaseObject
	{
		#region Fields
		[Header("BaseMapObject Fields")]
		public List<WorkPoint> workPoints;
		public BuildingAnimation workAnim;

		/// <summary>
		/// Set while the pointer hovers and cleared on hover-out, click or hide; Update only counts
		/// the show delay while it is set.
		/// </summary>
		protected bool isNeedShowInfo = false;
		protected bool isInfoShowed = false;
		protected float showInfoDelay = 0.5f; 
		/// <summary>
		/// Reset only on hover-over, so time already counted is kept if the pointer leaves before
		/// the panel appears.
		/// </summary>
		protected float currShowInfoDelay = 0;

		protected EffectBase effect;
		protected Vector3 effectPos = Vector3.zero;

		/// <summary>
		/// This object's progress panel, reused between jobs until WorkFinished destroys it.
		/// </summary>
		private WorkPanel currWorkPanel;
		private bool m_IsInTaskQueue = false;
		private tk2dCamera _camera;

		/// <summary>
		/// Guards SmoothHighlight so a second call is ignored while a pulse is running.
		/// </summary>
		private bool highlightIsInProgress = false;
		#endregion


		#region Properties
		public int neededWorkers { get; set; }

		public event Action workFinished_event;

		public bool IsInTaskQueue { get { return m_IsInTaskQueue; } }

		/// <summary>
		/// With neededWorkers at 0 this is false, so WorkFinished setting it to 0 also blocks a new
		/// start. Example: neededWorkers 2 and one point with isWorkerArrived gives 1 == 2, false;
		/// the second arrival makes it true.
		/// </summary>
		public bool IsAllWorkersArrived { get { return neededWorkers == 0 ? false : workPoints.Count(a => a.isWorkerArrived) == neededWorkers; } }
		#endregion
		
		#region Methods
		public override void Init(ObjectType objType)
		{
			base.Init(objType);
			// Clears the static list shared by every instance, so panels registered by other
			// objects are forgotten too.
			workPanels.Clear();
			// With no authored positions the points keep their scene positions and the camera is
			// looked up later in WorkerArrived.
			if (newWorkPoints.Count == 0) return;

			// Zeroes every point first so that points without a new position stay at zero and are
			// removed below. Example: 4 points and 2 positions leave points 3 and 4 at zero, and
			// both are removed. The loop needs at least as many work points as newWorkPoints
			// entries.
			RevertWorkPoints();
			for (int i = 0; i < newWorkPoints.Count; i++)
			{
				workPoints[i].visualPoint.localPosition = newWorkPoints[i];
			}
			_camera = FindObjectOfType<tk2dCamera>();
			RemoveOtherWorkPoints();
		}

		private void RemoveOtherWorkPoints()
		{
			// Removing inside foreach ends the enumeration, so each call removes one zero point,
			// recurses on the changed list and returns. The recursion depth equals the number of
			// removed points. A point whose new position is exactly zero is removed as well.
			foreach (var point in workPoints)
			{
				if (point.visualPoint.localPosition == Vector3.zero)
				{
					workPoints.Remove(point);
					RemoveOtherWorkPoints();
					return;
				}
			}
		}

		private void RevertWorkPoints()
		{
			foreach (var point in workPoints)
			{
				point.visualPoint.localPosition = Vector3.zero;
			}
		}

		public override WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
		{
			// With several points, they are sorted by squared distance to the worker and the
			// nearest free one is returned, or null if all are taken. A single point is returned
			// even when it is occupied.
			if (workPoints.Count > 1)
				return workPoints.SortBy((a, b) => Vector3.SqrMagnitude(a.visualPoint.position - workerPosition) < Vector3.SqrMagnitude(b.visualPoint.position - workerPosition))
								 .FirstOrDefault(a => a.IsFree);
			else 
				return workPoints[0];
		}

		private void OnEnable()
		{
			// Subscribed here and removed in OnDisable, so re-enabling the object does not stack
			// handlers.
			uiItem.OnClick += HandleOnClick;
			uiItem.OnHoverOver += HandleOnHoverOver;
			uiItem.OnHoverOut += HandleOnHoverOut;
		}

		private void OnDisable()
		{
			uiItem.OnClick -= HandleOnClick;
			uiItem.OnHoverOver -= HandleOnHoverOver;
			uiItem.OnHoverOut -= HandleOnHoverOut;
		}

		protected virtual void HandleOnClick()
		{
			GameLogicManager.I.SelectObject(this);
			isNeedShowInfo = false;
			// Each click flips the queue flag and cancels any pending hover info.
			m_IsInTaskQueue = !m_IsInTaskQueue;
		}

		private void HandleOnHoverOver()
		{
			currShowInfoDelay = 0;
			isNeedShowInfo = true;
		}

		private void HandleOnHoverOut()
		{
			isNeedShowInfo = false;
		}

		protected virtual void Update()
		{
			// The delay only advances while hovering, while the panel manager allows it and while
			// no queued or running action targets this object. Example: at gameDTime 0.1 the panel
			// appears on the fifth qualifying frame (0.5 >= showInfoDelay).
			if (isNeedShowInfo && !isInfoShowed && ActionPanelsManager.I.IsCanShowInfo(this) && !ActionsQueueManager.I.actionsQueue.Any(x => x.target.Equals(this)) && !ActionsQueueManager.I.actionsInProgress.Any(x => x.target.Equals(this)))
			{
				currShowInfoDelay += AppTimer.I.gameDTime;

				if (currShowInfoDelay >= showInfoDelay)
				{
					// Halls show and hide their own panel; every other type uses the shared
					// InfoPanelManager.
					if (ObjectType == ObjectType.Obj_Hall)
						((Hall)this).ShowInfoPanel();
					else 
					    InfoPanelManager.I.ShowInfoPanel(this);

					isInfoShowed = true;
				}
			}
			else
			if (!isNeedShowInfo && isInfoShowed)
			{
				HideInfoPanel();
			}
		}

		private void HideInfoPanel()
		{
			if (ObjectType == ObjectType.Obj_Hall)
				((Hall)this).HideInfoPanel();
			else 
				InfoPanelManager.I.HideInfoPanel();
		    
		    isInfoShowed = false;
			// Also clears the hover request, so Update does not reopen the panel until the next
			// hover-over.
			isNeedShowInfo = false;
		}

		public void WorkerArrived(Unit worker)
		{
			worker.workPoint.isWorkerArrived = true;
			// Tells the worker whether the building animation will end the work: only for
			// Act_Obj_Work, with an animation whose repeatCount is not -1.
			worker.objectToWorkHaveAnimation = worker.currentAction == ActionType.Act_Obj_Work && workAnim != null && workAnim.repeatCount != -1;

			// Plays once the last needed worker arrives; the finish handler unsubscribes itself,
			// so each play subscribes it only once.
			if (workAnim != null && worker.currentAction == ActionType.Act_Obj_Work && IsAllWorkersArrived)
			{
				workAnim.Play();
				workAnim.event_finished += OnWorkAnimFinished;
			}

		    arrivedPoints.Add(worker.workPoint);

		    // Claire starts the work on arrival without waiting for the others; everyone else
		    // waits until all needed workers are in place.
		    if (IsAllWorkersArrived || worker is Claire)
		    {
		        ObjectsManager.I.HandleWorkStarted(this, currentAction_passive);
		        Create_StartWorkEffect();
		        // A progress panel is only shown for actions longer than 1 time unit.
		        if (GameConsts.GetActionTime(worker.currentAction) > 1)
		        {
		            var panelPos = CenterOfPoints(arrivedPoints);
		            panelPos += ActionPanelsManager.I.PanelOffset + new Vector3(0, 50, 0);

		            // Quarry, mine and sawmill ignore the points' centre and place the panel at a
		            // fixed offset from the building.
		            if (IsQuarry)
		            {
		                panelPos = new Vector3(transform.position.x + 70, transform.position.y + 105, panelPos.z);
		            }
		            else if (IsMine)
		            {
		                panelPos = new Vector3(transform.position.x, transform.position.y + 125, panelPos.z);
		            }
		            else if (IsSawmill)
		            {
		                panelPos = new Vector3(transform.position.x + 30, transform.position.y + 120, panelPos.z);
		            }
		            
		            // Moves the panel onto the z plane of the panel container.
		            panelPos.z = ActionPanelsManager.I.panelsContainer.transform.position.z;
		            if (_camera == null) _camera = FindObjectOfType<tk2dCamera>();

		            // Both branches apply the same clamp: x within half the native width, y within
		            // half the native height minus 200. Example: native 1920x1080 keeps x in
		            // [-960, 960] and y in [-340, 340].
		            float a = _camera.TargetResolution.x / _camera.TargetResolution.y;
		            if (a > 1.76 && a < 1.78 && _camera != null)
		            {
		                panelPos.x = Mathf.Clamp(panelPos.x, -_camera.NativeResolution.x / 2f,
		                    _camera.NativeResolution.x / 2f);
		                panelPos.y = Mathf.Clamp(panelPos.y, -_camera.NativeResolution.y / 2f + 200f,
		                    _camera.NativeResolution.y / 2f - 200f);
		            }
		            else
		            {
		                panelPos.x = Mathf.Clamp(panelPos.x, -_camera.NativeResolution.x / 2f,
		                    _camera.NativeResolution.x / 2f);
		                panelPos.y = Mathf.Clamp(panelPos.y, -_camera.NativeResolution.y / 2f + 200f,
		                    _camera.NativeResolution.y / 2f - 200f);
		            }
		            
		            // New panels are registered in the shared list; a reused panel only moves and
		            // is shown again.
		            if (currWorkPanel == null)
		            {
		                currWorkPanel =
		                    Instantiate(ActionPanelsManager.I.workPanel, panelPos, Quaternion.identity).GetComponent<WorkPanel>();
		                workPanels.Add(currWorkPanel);
		            }
		            else
		            {
		                currWorkPanel.transform.position = panelPos;
		                currWorkPanel.gameObject.SetActive(true);
		            }
		            
		            if (worker is Claire)
		            {
		                Debug.Log("Claire workPanel");
		            }

		            worker.currWorkPanel = currWorkPanel;
		            currWorkPanel.gameObject.SetActive(true);
		            // Runs after the panel is positioned, so the new panel is compared against the
		            // panels already on screen.
		            CheckPanelsIntersection();
		        }
		    }
		}

		private void CheckPanelsIntersection()
		{
			if (workPanels.Count < 2)
			    return;
		    // Compares only neighbours in list order. A pair within 200 units whose absolute y
		    // values differ by at most 50 moves the higher (or equal) panel up by that difference
		    // plus 10. Example: y 100 and 80 give a = 20, and the first panel moves to 130.
		    // Because absolute values are compared, y -30 and 30 give a = 0.
		    for (int i = 0; i < workPanels.Count - 1; i++)
		    {
		        if (Vector3.Distance(workPanels[i].transform.position, workPanels[i + 1].transform.position) <= 200)
		        {
		            float a = Mathf.Abs(Mathf.Abs(workPanels[i].transform.position.y) - Mathf.Abs(workPanels[i + 1].transform.position.y));
					
		            if (a > 50)
		                continue;
		            else
		            {
		                if (workPanels[i].transform.position.y >= workPanels[i + 1].transform.position.y)
		                    workPanels[i].transform.position += new Vector3(0, a + 10, 0);
		                else
						    workPanels[i + 1].transform.position += new Vector3(0, a + 10, 0);
		            }
		        }
		    }
		}

		protected virtual void OnWorkAnimFinished(BuildingAnimation obj)
		{
			// Asks every worker assigned to a point to stop, since the animation marks the end of
			// the work.
			workPoints.Where(a => a.CurrentWorker != null).Do(a => a.CurrentWorker.needToStopWork = true);
			workAnim.event_finished -= OnWorkAnimFinished;
		}

		/// <summary>
		/// Ends the job for all workers at once. The panel is removed from the shared list before
		/// it is destroyed, and the arrived points are cleared so the next job starts with an empty
		/// set.
		/// </summary>
		public virtual void WorkFinished(ActionType action)
		{
			neededWorkers = 0;
		    ObjectsManager.I.HandleWorkFinished(this, action);
            uiItem.enabled = true;
		    Create_EndWorkEffect();
			if (currWorkPanel != null)
			{
				currWorkPanel.gameObject.SetActive(false);
				workPanels.Remove(currWorkPanel);
				Destroy(currWorkPanel.gameObject);
				currWorkPanel = null;
			}

			arrivedPoints.Clear();
			if (isInfoShowed)
				HideInfoPanel();
			
			if (workFinished_event != null)
				workFinished_event();
		}
		
		public virtual void WorkFinished(Unit worker, ActionType action)
		{
			// Tears down only when exactly one arrived worker remains and it is this worker, so
			// the job ends with the last one to leave; the event is raised for every worker.
			if (workPoints.Count(a => a.CurrentWorker != null && a.isWorkerArrived) == 1)
			{
				if (workPoints.FirstOrDefault(a => a.CurrentWorker != null && a.isWorkerArrived).CurrentWorker == worker)
				{
				neededWorkers = 0;
                ObjectsManager.I.HandleWorkFinished(this, action);
			    uiItem.enabled = true;
				Create_EndWorkEffect();
				   	
				if (currWorkPanel != null)
				{
					currWorkPanel.gameObject.SetActive(false);
					workPanels.Remove(currWorkPanel);
					Destroy(currWorkPanel.gameObject);
					currWorkPanel = null;
				}
				arrivedPoints.Clear();
				}
			}
			// The WorkPoint setter ignores this while the point's worker is upgrading, and a point
			// that is cleared also loses its arrived flag.
			worker.workPoint.CurrentWorker = null;
			if (isInfoShowed)
				HideInfoPanel();
			
			if (workFinished_event != null)
				workFinished_event();
		}
		
		public void SmoothHighlight(float deltaScale = 0.5f, float time = 0.5f)
		{
			if(highlightIsInProgress)return;
			StartCoroutine(coroutine_SmoothHighlight(deltaScale, time));
		}
		
		/// <summary>
		/// Scales up for the first half of the ticks and back down for the rest, then restores the
		/// start scale exactly. Example: defaults 0.5/0.5 give 50 ticks of 0.01 each. Since the
		/// counter is incremented before the body, ticks 1–24 grow and 25–50 shrink, peaking at
		/// +0.24. If time is below 0.01 there are no ticks, and the loop never runs.
		/// </summary>
		IEnumerator coroutine_SmoothHighlight(float deltaScale, float time)
		{
			highlightIsInProgress = true;
			var startScale = transform.localScale;
			float deltaTime_oneTick = 0.01f;
			int totalTicksCount = (int) (time / deltaTime_oneTick);

			Vector3 deltaScale_oneTick = new Vector3(deltaScale / totalTicksCount,
													deltaScale / totalTicksCount,
													deltaScale / totalTicksCount);

			var passedTicksCount = 0;

			while (passedTicksCount++ < totalTicksCount)
			{
				if (passedTicksCount < totalTicksCount / 2)
					transform.localScale += deltaScale_oneTick;
				else
					transform.localScale -= deltaScale_oneTick;

				yield return new WaitForSeconds(deltaTime_oneTick);
			}

			transform.localScale = startScale;
			highlightIsInProgress = false;
		}

		private void Create_StartWorkEffect()
		{
			// Castles return before effect is cleared, so their stored effect is left as it was.
			if (ObjectType == ObjectType.Obj_Castle) return;
            effect = null;
		    if (ObjectType == ObjectType.Obj_MagicTree || ObjectType == ObjectType.Obj_GardenTree || ObjectType == ObjectType.Obj_DeadTree) return;

		    // A looping effect is shown for build, upgrade, epic builds and removal of obstacles
		    // in the enum range Stone01..Pit03; it sits 40 below the object on z.
		    if ((currentAction_passive == ActionType.Act_Obj_Build) 
		        || (currentAction_passive == ActionType.Act_Obj_Upgrade)
		        || (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Stone01 &&  ObjectType <= ObjectType.Obst_Pit03)
		        || GameConsts.IsEpicBuild(ObjectType))
		    {
		        effectPos = transform.position;
		        effectPos.z -= 40;
		        effect = EffectManager.I.CreateEffect(EffectType.kEffect_BuildingLoop, effectPos, null, true);
            }
		}

		private void Create_EndWorkEffect()
		{
		    // With no looping effect there is no end effect either. The obstacle checks rely on
		    // enum order: Stone01..Wood03 end like a build, while Swamp01..Pit03 explode with
		    // sound.
		    if (effect == null) return;
			if (ObjectType == ObjectType.Obj_Castle) return;
			effect.Stop();
			effect = null;
			effectPos = transform.position;
            effectPos.z -= 40;
			if (currentAction_passive == ActionType.Act_Obj_Build)
			{
				EffectManager.I.CreateEffect(EffectType.kEffect_BuildingEnd, effectPos, null, true);
			}
			else
			//уничтожение препятствий
			if (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Stone01 && ObjectType <= ObjectType.Obst_Wood03)
			{
				EffectManager.I.CreateEffect(EffectType.kEffect_BuildingEnd, effectPos, null, true);
			}
			else 
			if (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obst_Swamp01 && ObjectType <= ObjectType.Obst_Pit03)
			{
				EffectManager.I.CreateEffect(EffectType.kEffect_Explosion, effectPos, null, true);
				AudioManager.I.PlaySound(AudioClipId.sound_explosion);
			}
			else 
			if (currentAction_passive == ActionType.Act_Obj_Upgrade)
			{
				EffectManager.I.CreateEffect(EffectType.kEffect_BuildingLevelUp, effectPos, null, true);
			}
		}
		#endregion


		#region Utils

		/// <summary>
		/// Averages the world positions of the points. It is only called after the arriving
		/// worker's point has been added, so the list holds at least one entry.
		/// </summary>
		private Vector3 CenterOfPoints(List<WorkPoint> points)
		{
			Vector3 center = Vector3.zero;
			float count = 0;
			foreach (var p in points)
			{
				center += p.visualPoint.transform.position;
				count++;
			}

			return center / count;
		}

		/// <summary>
		/// Static, so it holds the panels of every BaseMapObject for the overlap check.
		/// </summary>
		private static List<WorkPanel> workPanels = new List<WorkPanel>();
	    private List<WorkPoint> arrivedPoints = new List<WorkPoint>();

        #endregion
    }
    
    /// <summary>
    /// A spot where one worker stands. It remembers its worker and whether that worker has arrived.
    /// </summary>
    [Serializable]
	public class WorkPoint
	{
		public Transform visualPoint;
		private Unit currentWorker;

		public Unit CurrentWorker
		{
			get
			{
				return currentWorker;
			}
			set
			{
				// A worker doing Act_Obj_Upgrade cannot be replaced or cleared; any other
				// assignment replaces the worker, and clearing it also resets the arrived flag.
				if (currentWorker == null || currentWorker.currentAction != ActionType.Act_Obj_Upgrade) 
				    currentWorker = value;

				if (currentWorker == null)
					isWorkerArrived = false;
			}
		}

		public bool isWorkerArrived;

		public bool IsFree { get { return currentWorker == null; } }
	}
}
