/*
 * Empty building plot. additionalInfo_1 picks which building it offers, an offset for placing that
 * building, and the icon sprite and its position.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
	public class BuildingArea : BaseMapObject
	{
		public tk2dBaseSprite icon;
		public ObjectType objToBuild;

		public Vector3 BuildingOffset { get { return buildingOffset; } }
		private Vector3 buildingOffset;

		public override void Init(ObjectType objType)
		{
		    // The child named Snow must exist; it is shown only on snow levels, and this is set
		    // before base initialisation runs.
		    transform.Find("Snow").gameObject.SetActive(ObjectsDataManager.I.IsSnowLevel());

			base.Init(objType);
			// Only the values 0 to 7 are handled. Any other value leaves objToBuild as serialized,
			// the offset at zero and the icon as it was.
			if (additionalInfo_1 == 0)
			{
				objToBuild = ObjectType.Obj_Quarry01;
				// Exposed through BuildingOffset for placing the building relative to this plot.
				buildingOffset = new Vector3(-60, -60, 0);
				icon.SetSprite("symbol_stone_1");
				icon.transform.localPosition = new Vector3(2.5f, 6f, -0.1f);
			}
			else
			if (additionalInfo_1 == 1)
			{
				objToBuild = ObjectType.Obj_Mill01;
				buildingOffset = new Vector3(-40, 0, 0);
				icon.SetSprite("symbol_eat_1");
				icon.transform.localPosition = new Vector3(2.5f, 6f, -0.1f);
			}
			else
			if (additionalInfo_1 == 2)
			{
				objToBuild = ObjectType.Obj_House01;
				buildingOffset = Vector3.zero;
				icon.SetSprite("symbol_builder_1");
				icon.transform.localPosition = new Vector3(16f, -7f, -0.1f);
			}
			else
			if (additionalInfo_1 == 3)
			{
				objToBuild = ObjectType.Obj_Mine01;
				buildingOffset = new Vector3(50, 30, 0);
				icon.SetSprite("symbol_cristall_1");
				icon.transform.localPosition = new Vector3(2.5f, 6f, -0.1f);
			}
			else
			if (additionalInfo_1 == 4)
			{
				objToBuild = ObjectType.Obj_WizardHouse01;
				buildingOffset = Vector3.zero;
				icon.SetSprite("symbol_mage_1");
				icon.transform.localPosition = new Vector3(21f, 6f, -0.1f);
			}
			else
			if (additionalInfo_1 == 5)
			{
				objToBuild = ObjectType.Obj_FiremanHouse01;
				buildingOffset = new Vector3(-40, 20, 0);
				icon.SetSprite("symbol_firefighter_1");
				icon.transform.localPosition = new Vector3(21f, 6f, -0.1f);
			}
			else
			if (additionalInfo_1 == 6)
			{
				objToBuild = ObjectType.Obj_Sawmill01;
				buildingOffset = Vector3.zero;
				icon.SetSprite("symbol_wood_1");
				icon.transform.localPosition = new Vector3(2.5f, 6f, -0.1f);
			}
			else
			if (additionalInfo_1 == 7)
			{
				objToBuild = ObjectType.Obj_HumoristHouse01;
				buildingOffset = Vector3.zero;
				icon.SetSprite("symbol_humorist_1");
				icon.transform.localPosition = new Vector3(21f, 6f, -0.1f);
			}
		}
	}
}
