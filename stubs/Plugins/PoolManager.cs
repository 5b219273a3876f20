// Stand-in for PoolManager (PathologicalGames): a SpawnPool holds prefab pools under their prefab's
// name; Spawn(key) hands out a despawned instance again (re-activated) or an Instantiate'd copy,
// Despawn deactivates the instance and keeps it under the pool for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;
        internal readonly List<Transform> spawned = new List<Transform>(), despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();

        /// <summary>Registers the pool under its prefab's name (a name already held keeps its pool) and preloads preloadAmount instances.</summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            string key = prefabPool.prefab.name;
            if (prefabPools.ContainsKey(key)) return;
            prefabPools[key] = prefabPool;
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform inst = NewInstance(prefabPool);
                inst.gameObject.SetActive(false);
                prefabPool.despawned.Add(inst);
            }
        }

        /// <summary>An instance of the prefab registered under key, active; null for an unknown key.</summary>
        public Transform Spawn(string key)
        {
            PrefabPool pool;
            if (key == null || !prefabPools.TryGetValue(key, out pool)) return null;
            pool.despawned.RemoveAll(t => t == null);
            pool.spawned.RemoveAll(t => t == null);
            Transform inst;
            if (pool.despawned.Count > 0)
            {
                inst = pool.despawned[0];
                pool.despawned.RemoveAt(0);
                inst.localPosition = pool.prefab.localPosition;
                inst.localRotation = pool.prefab.localRotation;
            }
            else
            {
                inst = NewInstance(pool);
            }
            pool.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        /// <summary>Deactivates an instance this pool spawned and puts it back under the pool.</summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool pool in prefabPools.Values)
            {
                if (!pool.spawned.Remove(instance)) continue;
                instance.gameObject.SetActive(false);
                instance.SetParent(transform, false);
                pool.despawned.Add(instance);
                return;
            }
            Debug.LogWarning("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned here, not despawned");
        }

        Transform NewInstance(PrefabPool pool)
        {
            Transform inst = Instantiate(pool.prefab);
            inst.SetParent(transform, false);
            return inst;
        }
    }
}
