/*
 * Shows one short-lived warning panel above a map object (no way, no well, or a list of missing
 * resources) and hides it after two seconds of game time. Each Show method calls HideAll, records
 * the object and then calls ShowPanel. ShowPanel moves the shared panelsContainer above the
 * object, clamps it to the camera's native resolution, turns on the chosen panel and restarts the
 * countdown that Update runs down. IsCanShowInfo lets callers skip the object whose warning is
 * currently up.
 */
using priritor_Kit;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace TimeManagerEngine{
	[ExecuteInEditMode]
	public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
	{
		public GameObject panelsContainer;
		public GameObject noWayPanel;
		public GameObject noWellPanel;
		public GameObject workPanel;
		public NoResourcesPanel [] noResourcesPanels;
		public Vector3 PanelOffset { get { return panelOffset; } }
		public event Action noWayPanelShowed_event;
		public event Action<ResourcesAmount> noResourcesPanelShowed_event;

		private float timeToHide = 2f;
		private float currTimeToHide;

		/// <summary>
		/// False while a hide countdown is running; ShowPanel clears it and Update sets it back
		/// after HideAll.
		/// </summary>
		private bool isAllHidden = true;
		private BaseObject currObj;
		private tk2dCamera _camera;
		private Vector3 pos = Vector3.zero;
		private Vector3 panelOffset = new Vector3(0f, 100f, 0f);
		private List<int> neededResources = new List<int>();
		private int i;

		public bool IsCanShowInfo( BaseMapObject obj )
		{
			// Reference comparison; after HideAll currObj is null, so every object passes.
			return currObj != obj;
		}

		protected override void Awake ()
		{
			_camera = FindObjectOfType<tk2dCamera>();
			base.Awake ();
		}

		private void Update()
		{
			if(!isAllHidden)
			{
				currTimeToHide -= wqGlobalSingletonBehaviour<AppTimer>.Instance.gameDTime;
				if(currTimeToHide <= 0f)
				{
					HideAll();
					isAllHidden = true;
				}
			}
		}

		public void ShowPanel_NoWell( BaseObject obj )
		{
			HideAll();
			// Assigned after HideAll, because HideAll resets currObj to null.
			currObj = obj;
			ShowPanel(obj, noWellPanel);
		}

		public void ShowPanel_NoWay( BaseObject obj )
		{
			HideAll();
			currObj = obj;
			ShowPanel(obj, noWayPanel);

			if (noWayPanelShowed_event != null) {
				noWayPanelShowed_event();
			}
		}

		public void ShowPanel_NotEnoughResources( BaseObject obj, ResourcesAmount resNeed )
		{
			HideAll();
			currObj = obj;
			neededResources.Clear();
			// Collects each resource the player holds less of than resNeed. The four character
			// types are inserted at the front, so a later index among them comes first; the rest
			// are appended in index order.
			for( i = 0; i < (int)ResourceType.Res_MaxIndex; i++ )
			{
				if( Player.Instance.ResourcesHave[i] < resNeed[i] )
				{
					if(i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist)
					{
						neededResources.Insert(0, i);
					}
					else
					{
						neededResources.Add(i);
					}
				}
			}
			
			// The panel array is indexed by the number of missing resources: two missing picks
			// noResourcesPanels[1].
			NoResourcesPanel panel = noResourcesPanels[neededResources.Count - 1];
			panel.SetOrderInLayer();
			for( i = 0; i < neededResources.Count; i++ )
			{
				panel.icon[i].SetIcon((ResourceType)neededResources[i]);
				// Displays the shortfall, not the full need: need 5 and have 2 shows 3.
				panel.textValue[i].text = (resNeed[neededResources[i]] - Player.Instance.ResourcesHave[neededResources[i]]).ToString();
				panel.textValue[i].Commit();
			}

			if (noResourcesPanelShowed_event != null) {
				noResourcesPanelShowed_event(resNeed);
			}

			ShowPanel(obj, panel.gameObject);
		}

		public void ShowPanel( BaseObject obj, GameObject wnd )
		{
			pos = obj.transform.position;
			pos += panelOffset;
			pos.z = panelsContainer.transform.position.z;
			float ratio = _camera.NativeResolution.x / _camera.NativeResolution.y;
			// A band around 16:9. 1920x1080 (1.777) clamps x to ±960 and y to ±140; 2048x1536
			// (1.333) takes the other branch, with x in [-774, 824] and y in ±368.
			if (ratio > 1.76 && ratio < 1.78){
				pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x / 2f, _camera.NativeResolution.x / 2f);
				pos.y = Mathf.Clamp(pos.y, -_camera.NativeResolution.y / 2f + 400f, _camera.NativeResolution.y / 2f - 400f);
			}else{
				pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x / 2f + 250f, _camera.NativeResolution.x / 2f - 200f);
				pos.y = Mathf.Clamp(pos.y, -_camera.NativeResolution.y / 2f + 400f, _camera.NativeResolution.y / 2f - 400f);
			}
			panelsContainer.transform.position = pos;

			wnd.SetActive(true);
			isAllHidden = false;
			currTimeToHide = timeToHide;
		}

		public void HideAll()
		{
			currObj = null;
			noWayPanel.SetActive(false);
			noWellPanel.SetActive(false);
			foreach(NoResourcesPanel panel in noResourcesPanels)
			{
				panel.gameObject.SetActive(false);
			}
		}
	}
}
