using System.Collections.Generic;

using UnityEngine;

namespace TimeManagerEngine
{
	public class ResourcesAmount
	{
		int[] resources = new int[12];
		int i;

		public ResourcesAmount()
		{
			Clear();
		}

		public ResourcesAmount(ResourcesAmount clone) : this()
		{
			for(i = 0; i < 12; i++)
			{
				resources[i] = clone[i];
			}
		}

		public bool haveResources
		{
			get { return food != 0 || gem != 0 || stone != 0 || wood != 0 || map != 0; }
		}

		public bool haveWorkers
		{
			get { return worker != 0 || wizard != 0 || fireman != 0 || humorist != 0 || claire != 0; }
		}

		public int this[int type]
		{
			get { return resources[type]; }
			set { resources[type] = value; }
		}

		public int this[ResourceType type]
		{
			get { return resources[(int)type]; }
			set { resources[(int)type] = value; }
		}

		public void Clear()
		{
			for(i = 0; i < 12; i++)
			{
				resources[i] = 0;
			}
		}

		// Методы для проверки на возпожность "Сделать"
		public bool IsEnoughResources(ResourcesAmount resourcesToDecrease, bool ignoreWorkers = false)
		{
			for(i = 0; i < 12; i++)
			{
				if(resources[i] < resourcesToDecrease[i])
				{
					if(ignoreWorkers && (i == 5 || i == 7 || i == 6 || i == 8 || i == 11))
					{
						continue;
					}
					else
					{
						return false;
					}
				}
			}

			return true;
		}

		//Методы для проверки на возможность сделать с учетом количество рабочих
		public bool IsEnoughWorkers(ResourcesAmount target)
		{
			return (
				worker >= target.worker && 
				fireman >= target.fireman && 
				wizard >= target.wizard && 
				humorist >= target.humorist &&
				claire >= target.claire
			);
		}

		public void AddResources(ResourcesAmount resourcesToAdd)
		{
			for(i = 0; i < 12; i++)
			{
				resources[i] = resources[i] + resourcesToAdd[i];
			}
		}

		public bool DecreaseResources(ResourcesAmount resourcesToDecrease, bool forced = false)
		{
			if(IsEnoughResources(resourcesToDecrease) || forced)
			{
				for(i = 0; i < 12; i++)
				{
					resources[i] = resources[i] - resourcesToDecrease[i];
				}

				return true;
			}

			return false;
		}

		public ResourcesAmount ResetWorkers()
		{
			worker = wizard = fireman = humorist = claire = 0;
			return this;
		}

		public ResourcesAmount ResetAllButWorkers()
		{
			for(i = 0; i < 12; i++)
			{
				if(i == 5 || i == 7 || i == 6 || i == 8)
				{
					continue;
				}
				else
				{
					resources[i] = 0;
				}
			}

			return this;
		}

		public List<ResourceType> WorkersTypes
		{
			get
			{
				List<ResourceType> workers = new List<ResourceType>();

				if(worker != 0) workers.Add(ResourceType.Res_Worker);
				if(fireman != 0) workers.Add(ResourceType.Res_Fireman);
				if(wizard != 0) workers.Add(ResourceType.Res_Wizard);
				if(humorist != 0) workers.Add(ResourceType.Res_Humorist);

				return workers;
			}
		}

		public int food {
			get { return resources[0]; }
			set { resources[0] = value; }
		}

		public int wood {
			get { return resources[1]; }
			set { resources[1] = value; }
		}

		public int map {
			get { return resources[4]; }
			set { resources[4] = value; }
		}

		public int stone {
			get { return resources[2]; }
			set { resources[2] = value; }
		}

		public int gem {
			get { return resources[3]; }
			set { resources[3] = value; }
		}

		public int worker {
			get { return resources[5]; }
			set { resources[5] = value; }
		}

		public int claire {
			get { return resources[11]; }
			set { resources[11] = value; }
		}

		public int fireman {
			get { return resources[6]; }
			set { resources[6] = value; }
		}

		public int wizard {
			get { return resources[7]; }
			set { resources[7] = value; }
		}

		public int humorist {
			get { return resources[8]; }
			set { resources[8] = value; }
		}
	}
}
