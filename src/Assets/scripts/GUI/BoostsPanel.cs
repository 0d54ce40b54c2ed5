/*
 * Waits frame by frame until BoostsManager has a non-empty boosts list, then shows only the boost
 * items whose boost is available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine{
	public class BoostsPanel:MonoBehaviour
	{
		[SerializeField]
		private List<UIBoostItem> boostItems;

		private IEnumerator Start()
		{
			while( BoostsManager.I.boosts == null || BoostsManager.I.boosts.Count == 0 )
			{
				yield return null;
			}

			foreach( UIBoostItem boost in boostItems )
			{
				boost.gameObject.SetActive( boost.boost.isAvailable );
			}
		}
	}
}
