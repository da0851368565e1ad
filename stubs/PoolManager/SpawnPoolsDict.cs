// Stand-in of the PoolManager library (PathologicalGames): the spawn pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> m_Pools = new Dictionary<string, SpawnPool>();

		/// <summary>Creates a GameObject holding a new SpawnPool under that name; an existing pool of the name is returned as it is.</summary>
		public SpawnPool Create(string poolName)
		{
			SpawnPool pool;
			if (m_Pools.TryGetValue(poolName, out pool) && pool != null)
				return pool;
			pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
			m_Pools[poolName] = pool;
			return pool;
		}
	}
}
