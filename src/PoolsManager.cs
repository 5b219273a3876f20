/*
 * The game's pools by name (ItemPool, RoadPool, SceneryPool, EffectPool, UIPool, CharaterPool):
 * each is a SpawnPool made on first use, whose prefabs are registered under the callers' keys
 * (paths, ids). The pools belong to the loaded level: ReleasePools lets them go when it unloads.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

public class PoolsManager : MonoSingleton<PoolsManager>
{
    private Dictionary<string, SpawnPool> mPools = new Dictionary<string, SpawnPool>();

    public SpawnPool GetPoolByName(string poolName)
    {
        SpawnPool pool;
        if (!mPools.TryGetValue(poolName, out pool) || pool == null)
        {
            pool = new GameObject(poolName).AddComponent<SpawnPool>();
            mPools[poolName] = pool;
        }
        return pool;
    }

    /// <summary>
    /// A prefab pool for prefab that starts with preloadAmount instances.
    /// </summary>
    public PrefabPool CreatePrefabItem(Transform prefab, int maxCount, int preloadAmount, int cullAbove)
    {
        if (prefab == null)
        {
            return null;
        }
        PrefabPool prefabPool = new PrefabPool(prefab);
        prefabPool.preloadAmount = preloadAmount;
        return prefabPool;
    }

    /// <summary>
    /// Registers prefabPool in the named pool, where Spawn(key) finds it.
    /// </summary>
    public void AddPrefabToPool(string poolName, PrefabPool prefabPool, string key)
    {
        prefabPool.prefab.name = key;
        GetPoolByName(poolName).CreatePrefabPool(prefabPool);
    }

    public Transform GetPrefabFromPool(string poolName, string key)
    {
        return GetPoolByName(poolName).Spawn(key);
    }

    public void ReturnPrefabToPool(string poolName, Transform instance)
    {
        GetPoolByName(poolName).Despawn(instance);
    }

    /// <summary>
    /// Called when a level unloads: the pools' objects go with the level.
    /// </summary>
    public void ReleasePools()
    {
        foreach (SpawnPool pool in mPools.Values)
        {
            if (pool != null)
            {
                Destroy(pool.gameObject);
            }
        }
        mPools.Clear();
    }
}
