/*
 * An info popup listing what an action needs and what it gives. Show localizes the three labels
 * and shows the first resource with a positive give amount. It lists needed resources with
 * character types first, coloured by whether the player holds enough, then places the title and
 * groups for whichever groups are visible. While shown, it subscribes to Player's resource-change
 * event so that UpdatePanel can rerun Show with the stored arguments. Hide and OnDestroy remove
 * that subscription.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine{
	public class InfoPanel : MonoBehaviour 
	{
		public tk2dTextMesh textTitle, textNeed, textGive;
		public GameObject needGroup, giveGroup;
		public GameIconView [] needIcons;
		public tk2dTextMesh [] needValues;
		public GameIconView giveIcons;
		public tk2dTextMesh giveValues;
		public Color enoughColor;
		public Color notEnoughColor;
		
		int counter, i;
		string titleLabel, needLabel, giveLabel;
		ResourcesAmount need, give;
		Vector3 textPos = Vector3.zero;
		List<int> resIndexes = new List<int>();

		/// <summary>
		/// Guards SetOrderInLayer, whose += would add another 3 on each call.
		/// </summary>
		bool _sorted = false;

		/// <summary>
		/// Raises the sorting order of every text and icon by 3, once, so they render above
		/// lower-ordered sprites in the same layer.
		/// </summary>
		void SetOrderInLayer() {
			textTitle.SortingOrder += 3;
			textNeed.SortingOrder += 3;
			textGive.SortingOrder += 3;

			giveValues.SortingOrder += 3;
			giveIcons.iconSprite.SortingOrder += 3;

			foreach( var i in needIcons.ToList() ) {
				i.iconSprite.SortingOrder += 3;
			}

			foreach( var i in needValues.ToList() ) {
				i.SortingOrder += 3;
			}

			_sorted = true;
		}

		public void Show( string titleLabel, string needLabel, string giveLabel, ResourcesAmount need, ResourcesAmount give )
		{
			if( !_sorted ) {
				SetOrderInLayer();
			}

			// Stored so UpdatePanel can redraw with the same arguments.
			this.titleLabel = titleLabel; 
			this.needLabel = needLabel; 
			this.giveLabel = giveLabel;

			this.need = need;
			this.give = give;

			textTitle.text = LocalizationManager.GetLocalizedString(titleLabel);
			textTitle.Commit();
			textNeed.text = LocalizationManager.GetLocalizedString(needLabel);
			textNeed.Commit();
			textGive.text = LocalizationManager.GetLocalizedString(giveLabel);
			textGive.Commit();
			counter = 0;
			// Only the first resource index with a positive give amount is shown; the loop breaks
			// after it.
			for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{			
				if ( give[i] > 0) 
				{
					counter++;
					giveIcons.SetIcon((ResourceType)i);
					giveValues.text = give[i].ToString();
					giveValues.Commit();
					break;
				}
			}
			if (counter == 0)
			{
				giveGroup.SetActive(false);
			}
			else
			{
				giveGroup.SetActive(true);					
			}
			
			resIndexes.Clear();
			for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++) 
			{			
				if (need[i] > 0) 
				{
					// Character-type resources go to the front; the others keep index order.
					if( i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman
					   || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist)
					{
						resIndexes.Insert( 0, i ); 
					}
					else
					{ 
						resIndexes.Add( i ); 
					}
				}
			}
			if (resIndexes.Count > 0)
			{
				for (i = 0; i < resIndexes.Count; i ++) 
				{
					needIcons [i].SetIcon ((ResourceType)resIndexes [i]);
					needValues [i].text = need[resIndexes[i]].ToString ();
					needValues[i].Commit();
					// An equal amount counts as enough: need 5 with 5 held takes enoughColor.
					if (need [resIndexes [i]] <= Player.I.ResourcesHave [resIndexes [i]]){
						needValues[i].color = enoughColor;
					}else{
						needValues[i].color = notEnoughColor;
					}
				}
				needGroup.SetActive(true);
			}
			else
			{
				needGroup.SetActive(false);
			}
			
			// Vertical layout depends on the visible groups. With no groups the title sits at 6.
			// With one group the title is at 28 and the group at -16. With both, the title is at
			// 51, need at 6 and give at -55.
			if(!needGroup.activeSelf && !giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 6f;
				textTitle.transform.localPosition = textPos;
			}
			else if(needGroup.activeSelf && !giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 28f;
				textTitle.transform.localPosition = textPos;
				textPos = needGroup.transform.localPosition;
				textPos.y = -16f;
				needGroup.transform.localPosition = textPos;
			}
			else if(!needGroup.activeSelf && giveGroup.activeSelf)
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 28f;
				textTitle.transform.localPosition = textPos;
				textPos = giveGroup.transform.localPosition;
				textPos.y = -16f;
				giveGroup.transform.localPosition = textPos;
			}
			else
			{
				textPos = textTitle.transform.localPosition;
				textPos.y = 51f;
				textTitle.transform.localPosition = textPos;
				textPos = needGroup.transform.localPosition;
				textPos.y = 6f;
				needGroup.transform.localPosition = textPos;
				textPos = giveGroup.transform.localPosition;
				textPos.y = -55f;
				giveGroup.transform.localPosition = textPos;
			}

			gameObject.SetActive(true);

			// The flag stops repeated Show calls, including those from UpdatePanel, from adding
			// the handler twice.
			if (!resourcesChangedEventHandlerAssigned) {
				Player.I.event_resourcesAmountChanged += UpdatePanel;
				resourcesChangedEventHandlerAssigned = true;
			}
			
		}

		bool resourcesChangedEventHandlerAssigned = false;

		public void Hide()
		{
			if (resourcesChangedEventHandlerAssigned) {
				Player.I.event_resourcesAmountChanged -= UpdatePanel;
				resourcesChangedEventHandlerAssigned = false;
			}

			gameObject.SetActive(false);
		}

		void OnDestroy() {
			if (resourcesChangedEventHandlerAssigned) {
				Player.I.event_resourcesAmountChanged -= UpdatePanel;
			}
		}

		/// <summary>
		/// The event argument is ignored; the panel is rebuilt from the stored arguments, so the
		/// need colours follow the player's current resources.
		/// </summary>
		private void UpdatePanel(ResourcesAmount ra = null) {
			Debug.Log("UpdateInfoPanel");
			Show(titleLabel,needLabel,giveLabel,need,give);
		}
	}	
}
