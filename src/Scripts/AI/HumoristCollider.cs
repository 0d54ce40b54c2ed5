/*
 * Lets a Humorist claim a ProductionBuilding when its trigger enters and release it on exit. A
 * building keeps the first Humorist that claims it, and only that Humorist can clear the claim.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class HumoristCollider : MonoBehaviour
	{
		public Humorist m_UnitReference;

		void OnTriggerEnter(Collider other)
		{
			ProductionBuilding pb = other.gameObject.GetComponent<ProductionBuilding>();
			if (pb == null)
				return;

			if (pb.CurrentHumorist == null)
				pb.CurrentHumorist = m_UnitReference;
		}

		void OnTriggerExit(Collider other)
		{
			ProductionBuilding pb = other.gameObject.GetComponent<ProductionBuilding>();
			if (pb == null)
				return;
			
			if (pb.CurrentHumorist == null)
				return;

			if (pb.CurrentHumorist == m_UnitReference)
				pb.CurrentHumorist = null;
		}
	}
}
