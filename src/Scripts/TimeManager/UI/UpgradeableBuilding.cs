/*
 * On start, shows an upgrade icon on the building only when GameLogicManager reports upgrade as
 * its available action. It then follows the player's resource-change event to switch the icon
 * between the enough and not-enough sprites, and drops that handler on destroy.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class UpgradeableBuilding : MonoBehaviour
	{
		[SerializeField]
		private tk2dSprite upgradeableIcon;

		private BaseBuilding curBuilding;

		// Use this for initialization
		void Start()
		{
			curBuilding = GetComponent<BaseBuilding>();

			if (curBuilding == null)
			{
				return;
			}

			if (wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(curBuilding, false) != ActionType.Act_Obj_Upgrade)
			{
				upgradeableIcon.gameObject.SetActive(false);
			}
			else
			{
				upgradeableIcon.gameObject.SetActive(true);

				// Calling UpdateIcon right away makes the icon match current resources before any
				// change event arrives.
				Player.I.event_resourcesAmountChanged += UpdateIcon;
				UpdateIcon(Player.I.ResourcesHave);
			}
		}

		private void UpdateIcon(ResourcesAmount amount)
		{
			upgradeableIcon.SetSprite(wqLocalSingletonBehaviour<GameLogicManager>.I.CheckIfActionCanBeDone(ActionType.Act_Obj_Upgrade, curBuilding)
				? "building_enough_resources_to_upgrade"
				: "building_not_enough_resources_to_upgrade");
		}

		private void OnDestroy()
		{
			if (Player.I != null)
			{
				Player.I.event_resourcesAmountChanged -= UpdateIcon;
			}
		}
	}
}
