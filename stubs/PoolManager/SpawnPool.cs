// Stand-in of the PoolManager library (PathologicalGames): a pool that hands out instances of prefabs and takes them back for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		/// <summary>Runs on an instance after it is placed and before it is shown.</summary>
		public delegate void ActionBeforeSpawn(Transform instance);

		readonly List<PrefabPool> m_PrefabPools = new List<PrefabPool>();
		bool m_DontDestroyOnLoad;

		/// <summary>Keeps the pool, and the instances kept under it, across scene loads.</summary>
		public bool dontDestroyOnLoad
		{
			get { return m_DontDestroyOnLoad; }
			set
			{
				m_DontDestroyOnLoad = value;
				if (value)
					DontDestroyOnLoad(gameObject);
			}
		}

		public Transform Spawn(Transform prefab)
		{
			return Spawn(prefab, prefab.position, prefab.rotation, null, null);
		}

		public Transform Spawn(Transform prefab, bool flag)
		{
			return Spawn(prefab);
		}

		public Transform Spawn(Transform prefab, Transform parent)
		{
			return Spawn(prefab, prefab.position, prefab.rotation, parent, null);
		}

		public Transform Spawn(Transform prefab, Transform parent, bool flag)
		{
			return Spawn(prefab, parent);
		}

		/// <summary>
		/// Takes a despawned instance of prefab, or a new copy, puts it under parent (the pool when
		/// null) at position and rotation, runs actionBefore on it and shows it.
		/// </summary>
		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent, ActionBeforeSpawn actionBefore)
		{
			if (prefab == null)
				return null;
			PrefabPool prefabPool = GetPrefabPool(prefab);
			if (prefabPool == null)
			{
				prefabPool = new PrefabPool(prefab, this);
				m_PrefabPools.Add(prefabPool);
			}
			Transform instance = prefabPool.SpawnInstance(position, rotation);
			instance.parent = parent != null ? parent : transform;
			instance.position = position;
			instance.rotation = rotation;
			if (actionBefore != null)
				actionBefore(instance);
			instance.gameObject.SetActive(true);
			// The instance and its children hear that they are in use (OnSpawned) or back in the pool (OnDespawned).
			instance.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return instance;
		}

		public void Despawn(Transform instance)
		{
			Despawn(instance, (Transform)null);
		}

		public void Despawn(Transform instance, bool flag)
		{
			Despawn(instance);
		}

		public void Despawn(Transform instance, bool flag, bool flag2)
		{
			Despawn(instance);
		}

		public void Despawn(Transform instance, Transform parent, bool flag, bool flag2)
		{
			Despawn(instance, parent);
		}

		/// <summary>Hides a spawned instance and keeps it under parent (the pool when null) for the next Spawn of its prefab.</summary>
		public void Despawn(Transform instance, Transform parent)
		{
			if (instance == null)
				return;
			for (int i = 0; i < m_PrefabPools.Count; ++i)
			{
				if (m_PrefabPools[i].DespawnInstance(instance))
				{
					instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
					instance.gameObject.SetActive(false);
					instance.parent = parent != null ? parent : transform;
					return;
				}
			}
			Debug.LogWarning("SpawnPool " + name + ": " + instance.name + " was not spawned by this pool");
		}

		public bool IsSpawned(Transform instance)
		{
			if (instance == null)
				return false;
			for (int i = 0; i < m_PrefabPools.Count; ++i)
			{
				if (m_PrefabPools[i].spawned.Contains(instance))
					return true;
			}
			return false;
		}

		public PrefabPool GetPrefabPool(GameObject prefab)
		{
			return prefab == null ? null : GetPrefabPool(prefab.transform);
		}

		PrefabPool GetPrefabPool(Transform prefab)
		{
			for (int i = 0; i < m_PrefabPools.Count; ++i)
			{
				if (m_PrefabPools[i].prefab == prefab)
					return m_PrefabPools[i];
			}
			return null;
		}

		/// <summary>Destroys every instance of prefab, spawned or not, and forgets the prefab.</summary>
		public void DestroyPrefabPool(Transform prefab)
		{
			PrefabPool prefabPool = GetPrefabPool(prefab);
			if (prefabPool == null)
				return;
			prefabPool.DestroyInstances();
			m_PrefabPools.Remove(prefabPool);
		}
	}
}
