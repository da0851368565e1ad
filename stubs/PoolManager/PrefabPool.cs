// Stand-in of the PoolManager library (PathologicalGames): the instances of one prefab in a spawn pool.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class PrefabPool
	{
		public Transform prefab;
		public SpawnPool spawnPool;
		/// <summary>The instances handed out and not yet despawned.</summary>
		public List<Transform> spawned = new List<Transform>();

		readonly List<Transform> m_Despawned = new List<Transform>();

		public PrefabPool(Transform prefab, SpawnPool spawnPool)
		{
			this.prefab = prefab;
			this.spawnPool = spawnPool;
		}

		/// <summary>Hands out a despawned instance again, or a new copy of the prefab when there is none.</summary>
		internal Transform SpawnInstance(Vector3 position, Quaternion rotation)
		{
			Transform instance = null;
			while (instance == null && m_Despawned.Count > 0)
			{
				instance = m_Despawned[m_Despawned.Count - 1];
				m_Despawned.RemoveAt(m_Despawned.Count - 1);
			}
			if (instance == null)
				instance = Object.Instantiate(prefab, position, rotation);
			spawned.Add(instance);
			return instance;
		}

		internal bool DespawnInstance(Transform instance)
		{
			if (!spawned.Remove(instance))
				return false;
			m_Despawned.Add(instance);
			return true;
		}

		internal void DestroyInstances()
		{
			for (int i = 0; i < spawned.Count; ++i)
			{
				if (spawned[i] != null)
					Object.Destroy(spawned[i].gameObject);
			}
			for (int i = 0; i < m_Despawned.Count; ++i)
			{
				if (m_Despawned[i] != null)
					Object.Destroy(m_Despawned[i].gameObject);
			}
			spawned.Clear();
			m_Despawned.Clear();
		}
	}
}
