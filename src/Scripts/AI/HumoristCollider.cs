using UnityEngine;

namespace TimeManagerEngine
{
	public class HumoristCollider : MonoBehaviour
	{
		public Humorist m_UnitReference;

		void OnTriggerEnter(Collider _productionBuilding)
		{
			ProductionBuilding pb = _productionBuilding.gameObject.GetComponent<ProductionBuilding>();
			if (pb == null)
				return;

			if (pb.CurrentHumorist == null)
				pb.CurrentHumorist = m_UnitReference;
		}

		void OnTriggerExit(Collider _productionBuilding)
		{
			ProductionBuilding pb = _productionBuilding.gameObject.GetComponent<ProductionBuilding>();
			if (pb == null)
				return;
			
			if (pb.CurrentHumorist == null)
				return;

			if (pb.CurrentHumorist == m_UnitReference)
				pb.CurrentHumorist = null;
		}
	}
}
