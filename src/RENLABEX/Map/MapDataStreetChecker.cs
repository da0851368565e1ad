/*
 * Each physics step, queries the map data handler for street information at this object's position
 * and stores it in a field shown read-only in the inspector.
 */
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Map
{
	public class MapDataStreetChecker : MonoBehaviour
	{
		[ReadOnlyInInspector]
		public MapData.Info.StreetInfo StreetInformation;

		private Transform m_MyTransform;

		private void Start()
		{
			m_MyTransform = transform;
		}

		private void FixedUpdate()
		{
			// Clearing first means an early return below leaves reset data instead of the previous
			// step's result.
			StreetInformation.Reset();
			if (m_MyTransform == null) return;
			var config = MapConfig.Instance;
			if (config == null) return;
			var data = config.DataHandler;
			if (data == null) return;
			data.GetStreetInfo(m_MyTransform.position, ref StreetInformation);
		}
	}
}
