/*
 * A lazily created singleton system that hands out pooled Transforms for items, road pieces,
 * scenery, effects and UI panels, and spawns floating number popups. Each Spawn method first asks
 * its pool for an instance under a string key. On a miss it loads the prefab, registers a new
 * PrefabPool under that same key, keeps the loaded resource in mResList and spawns from the new
 * pool, so later calls reuse it. Pool handles are looked up by name at init and again after every
 * level load. All kept resources are destroyed when a level is about to unload or the system is
 * destroyed.
 */
using UnityEngine;
using System;
using PathologicalGames;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class SpawnManager : SystemBase
{
    private const string PropPath = "Prefabs/GameScene/Item/Prop/{0}";

    /// <summary>
    /// The lock makes the first creation of the instance happen once, even if Instance is first
    /// read from several threads.
    /// </summary>
    private static object mLock = new object();
    private static SpawnManager mInstance = null;
    public static SpawnManager Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                {
                    mInstance = new SpawnManager();
                }
                return mInstance;
            }
        }
    }

    /// <summary>
    /// Fetched by name in OnSystemInit and OnSystemLevelWasLoaded. They must be fetched again
    /// because SystemManager releases all pools when a level unloads.
    /// </summary>
    SpawnPool mItemPool = null;
    SpawnPool mRoadPool = null;
    SpawnPool mSceneryPool = null;
    SpawnPool mEffectPool = null;

    /// <summary>
    /// Every resource whose prefab was registered in a pool. Entries live until ClearRes, not until
    /// their instances are despawned.
    /// </summary>
    List<ResObject> mResList = new List<ResObject>();

    public Transform SpawnEffect(string effectId, int maxCount = 1)
    {
        // The pool key is the effect id itself, so repeated calls with one id reuse the prefab
        // registered on the first call.
        Transform item = mEffectPool.Spawn(effectId);

        if (null == item)
        {
            string fullPath = string.Format("Prefabs/Effects/{0}", effectId);
            ResGameObject obj = ObjectLoader.LoadGameObject(fullPath);
			if (obj == null)
			{
				return null;
			}

            // maxCount is passed as the pool size; for effects it defaults to 1.
            PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, maxCount, 1, 0);

            if (prefabPool != null)
            {
                // Registered under the same key that Spawn looked up above, so the next call hits
                // the pool instead of loading again.
                PoolsManager.Instance.AddPrefabToPool("EffectPool", prefabPool, effectId);

                mResList.Add(obj);

                item = PoolsManager.Instance.GetPrefabFromPool("EffectPool", effectId);
            }
            else
            {
                // Pool creation failed: the loaded resource is destroyed instead of kept, and item
                // stays null.
                obj.Destroy();
            }
        }

        return item;
    }

    public void DespawnEffect(Transform trans)
    {
        if (null != trans)
        {
            // Returned through PoolsManager by pool name, not through the cached mEffectPool.
            PoolsManager.Instance.ReturnPrefabToPool("EffectPool", trans);
        }
    }


    public Transform SpawnScenery(string tag, int sceneryId, int maxCount = 5)
    {
        Transform item = null;

        SceneryCfgUnit cfgUnit = CfgCollectorManager.Instance.pSceneryCfgReader.GetData(sceneryId);
        // An unknown scenery id has no config row, so nothing is loaded and null is returned.
        if (null != cfgUnit)
        {
            // The pool key is the config id as text, for example id 12 becomes "12"; the load path
            // comes from the config's pResPath.
            string itemString = cfgUnit.pId.ToString();
            item = mSceneryPool.Spawn(itemString);

            if (null == item)
            {
                ResGameObject obj = ObjectLoader.LoadGameObject(cfgUnit.pResPath);
                if (obj != null)
                {
                    PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, maxCount, 1, 0);

                    if (prefabPool != null)
                    {
                        PoolsManager.Instance.AddPrefabToPool("SceneryPool", prefabPool, itemString);

                        mResList.Add(obj);

                        item = PoolsManager.Instance.GetPrefabFromPool("SceneryPool", itemString);

                        // ReleaseGameObject is called only after the pool holds the prefab and has
                        // spawned from it. The resource itself stays in mResList until ClearRes.
                        obj.ReleaseGameObject();
                    }
                    else
                    {
                        obj.Destroy();
                    }
                }
            }
        }
        return item;
    }

    public void DespawnScenery(Transform trans)
    {
        if (null != trans)
        {
            mSceneryPool.Despawn(trans);
        }
    }

    public T SpawnUIItem<T>(string fullPath) where T : UIBoxBase
    {
        Transform item = null;

        // UI panels are pooled by the full type name of T with a pool size of 1, so each panel
        // type maps to one prefab.
        string fullName = typeof(T).ToString();

        item = PoolsManager.Instance.GetPrefabFromPool("UIPool", fullName);

        if (item == null)
        {
            ResGameObject obj = ObjectLoader.LoadGameObject(fullPath);
            if (obj != null)
            {
                PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, 1, 1, 0);

                if (prefabPool != null)
                {
                    PoolsManager.Instance.AddPrefabToPool("UIPool", prefabPool, fullName);

                    mResList.Add(obj);

                    item = PoolsManager.Instance.GetPrefabFromPool("UIPool", fullName);

                    obj.ReleaseGameObject();
                }
                else
                {
                    obj.Destroy();
                }
            }
        }

        if (item == null)
        {
            return null;
        }
        // The panel component is taken from the spawned object, and added at run time if the
        // prefab does not carry it.
        T uiBox = item.GetComponent<T>();

        if (null == uiBox)
        {
            uiBox = item.gameObject.AddComponent<T>();
        }
        if (uiBox == null)
        {
            GameObject.Destroy(uiBox);
        }

        return uiBox;
    }


    public Transform SpawnRoad(string tag, int roadId, int maxCount = 5)
    {
        Transform item = null;

        RoadCfgUnit cfgUnit = CfgCollectorManager.Instance.pRoadCfgReader.GetData(roadId);
        if (null != cfgUnit)
        {
            string itemString = cfgUnit.pId.ToString();

            // Same miss-then-register flow as scenery, keyed by the road config id in RoadPool.
            item = mRoadPool.Spawn(itemString);

            if (null == item)
            {
                ResGameObject obj = ObjectLoader.LoadGameObject(cfgUnit.pResPath);
                if (obj != null)
                {
                    PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, maxCount, 1, 0);

                    if (prefabPool != null)
                    {
                        PoolsManager.Instance.AddPrefabToPool("RoadPool", prefabPool, itemString);

                        mResList.Add(obj);
                        item = PoolsManager.Instance.GetPrefabFromPool("RoadPool", itemString);

                        obj.ReleaseGameObject();
                    }
                    else
                    {
                        obj.Destroy();
                    }
                }
            }
        }
        return item;
    }

    public void DespawnRoad(Transform trans)
    {
        if (null != trans)
        {
            mRoadPool.Despawn(trans);
        }
    }

    public Transform SpawnItemByPath(string path, int maxCount = 5)
    {
        Transform item = null;

        // The full resource path is both the pool key and the load path.
        item = mItemPool.Spawn(path);

        if (null == item)
        {
            ResGameObject obj = ObjectLoader.LoadGameObject(path);
            if (obj != null)
            {
                PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, maxCount, 1, 0);

                if (prefabPool != null)
                {
                    PoolsManager.Instance.AddPrefabToPool("ItemPool", prefabPool, path);

                    mResList.Add(obj);
                    item = PoolsManager.Instance.GetPrefabFromPool("ItemPool", path);

                    obj.ReleaseGameObject();
                }
                else
                {
                    obj.Destroy();
                }
            }
        }

        return item;
    }

    public Transform SpawnItem(string tag, string objName, int maxCount = 5)
    {
        // For example, objName "Coin" becomes "Prefabs/GameScene/Item/Prop/Coin" and is pooled
        // under that full path.
        string fullPath = string.Format(PropPath, objName);
        return SpawnItemByPath(fullPath, maxCount);
    }


    public Transform SpawnSingleItem(string objName, int maxCount = 5)
    {
        Transform item = null;

        string fullPath = string.Format(PropPath, objName);
        // Unlike SpawnItem(tag, objName), this keys the pool by the bare objName while loading
        // from the full prop path, so the two methods keep separate pool entries for one prefab.
        item = mItemPool.Spawn(objName);

        if (null == item)
        {
            ResGameObject obj = ObjectLoader.LoadGameObject(fullPath);
            if (obj != null)
            {
                PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, maxCount, 1, 0);

                if (prefabPool != null)
                {
                    PoolsManager.Instance.AddPrefabToPool("ItemPool", prefabPool, objName);

                    mResList.Add(obj);
                    item = PoolsManager.Instance.GetPrefabFromPool("ItemPool", objName);

                    obj.ReleaseGameObject();
                }
                else
                {
                    obj.Destroy();
                }
            }
        }

        return item;
    }


    public Transform SpawnItem(string tag, int itemId, int maxCount = 5)
    {
        Transform item = null;

        ItemCfgUnit cfgUnit = CfgCollectorManager.Instance.pItemCfgReader.GetData(itemId);
        if (null != cfgUnit)
        {
            // Items from config are keyed by their id as text in the same ItemPool, alongside the
            // path- and name-keyed entries.
            string itemString = cfgUnit.pId.ToString();

            item = mItemPool.Spawn(itemString);

            if (null == item)
            {
                ResGameObject obj = ObjectLoader.LoadGameObject(cfgUnit.pResPath);
                if (obj != null)
                {
                    PrefabPool prefabPool = PoolsManager.Instance.CreatePrefabItem(obj.pPrefab.transform, maxCount, 1, 0);

                    if (prefabPool != null)
                    {
                        PoolsManager.Instance.AddPrefabToPool("ItemPool", prefabPool, itemString);

                        mResList.Add(obj);
                        item = PoolsManager.Instance.GetPrefabFromPool("ItemPool", itemString);

                        obj.ReleaseGameObject();
                    }
                    else
                    {
                        obj.Destroy();
                    }
                }
            }
        }
        return item;
    }


    public void DespawnItem(Transform trans)
    {
        if (null != trans)
        {
            mItemPool.Despawn(trans);
        }
    }

    protected override void OnSystemLevelWasLoaded(int levelId)
    {
        base.OnSystemLevelWasLoaded(levelId);

        // Pool handles are fetched again here because the pools were released during the previous
        // level's unload.
        mItemPool = PoolsManager.Instance.GetPoolByName("ItemPool");
        mRoadPool = PoolsManager.Instance.GetPoolByName("RoadPool");
        mSceneryPool = PoolsManager.Instance.GetPoolByName("SceneryPool");
        mEffectPool = PoolsManager.Instance.GetPoolByName("EffectPool");
    }


    protected override void OnSystemInit()
    {
        base.OnSystemInit();

        mItemPool = PoolsManager.Instance.GetPoolByName("ItemPool");
        mRoadPool = PoolsManager.Instance.GetPoolByName("RoadPool");
        mSceneryPool = PoolsManager.Instance.GetPoolByName("SceneryPool");
        mEffectPool = PoolsManager.Instance.GetPoolByName("EffectPool");
    }

    protected override void OnSystemLevelGoingUnload()
    {
        base.OnSystemLevelGoingUnload();

        // SystemManager notifies systems before calling ReleasePools, so resources are destroyed
        // while the pools still exist.
        ClearRes();
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();

        ClearRes();
    }

    /// <summary>
    /// Destroys every kept resource and empties the list; a second call finds an empty list and
    /// does nothing.
    /// </summary>
    void ClearRes()
    {
        for (int i = 0; i < mResList.Count; ++i)
        {
            mResList[i].Destroy();
        }
        mResList.Clear();
    }

    /// <summary>
    /// Spawns a number popup from the prop pool near node: x is offset by 0 to 2, y by 2 to 3, and
    /// z is one unit lower. Scale starts at 3 and tweens to 1 over 0.3 s. It then rises to node y
    /// plus 5 over 0.6 s and is despawned back to ItemPool.
    /// </summary>
    public void SpawnPopUpNum(string name, Transform node, int num)
    {
        Transform uiadditionText = SpawnSingleItem(name, 5);
        if (uiadditionText == null)
        {
            return;
        }
        Vector3 pos = new Vector3(node.position.x + UnityEngine.Random.Range(0f, 2f), node.position.y + UnityEngine.Random.Range(2f, 3f),  node.position.z - 1f);

        uiadditionText.position = pos;
        uiadditionText.rotation = Quaternion.identity;
        uiadditionText.localScale = new Vector2(3f, 3f);
        if (uiadditionText)
        {
            // The prefab is expected to carry its Text on its first child.
            uiadditionText.GetChild(0).GetComponent<Text>().text = num.ToString();
        }

        // Despawn is deferred to the end of the tween chain, so the instance returns to the pool
        // only after its animation.
        TweenCallback tc = () => DespawnItem(uiadditionText);
        // node.position.y is read when the scale tween completes, so the rise target follows where
        // the node is at that moment.
        uiadditionText.DOScale(new Vector2(1f, 1f), 0.3f).OnComplete(() => uiadditionText.DOMoveY(node.position.y + 5f, 0.6f, false).OnComplete(tc));
    }


    /// <summary>
    /// Smaller variant: x is offset by -0.2 to 0.2 and y by 0.2 to 0.4. Scale starts at 1 for a
    /// crit, else 0.5, and tweens to the value of distance.
    /// </summary>
    public void SpawnPopUpNum01(string name, Transform node, int num, bool crit = false)
    {
        Transform uiadditionText = SpawnSingleItem(name, 5);
        if (uiadditionText == null)
        {
            return;
        }
        Vector3 pos = new Vector3(node.position.x + UnityEngine.Random.Range(-0.2f, 0.2f), node.position.y + UnityEngine.Random.Range(0.2f, 0.4f), node.position.z - 1f);

        uiadditionText.position = pos;
        uiadditionText.rotation = Quaternion.identity;
        if (crit)
        {
            uiadditionText.localScale = new Vector2(1f, 1f);
        }
        else
        {
            uiadditionText.localScale = new Vector2(0.5f, 0.5f);
        }
        if (uiadditionText)
        {
            uiadditionText.GetChild(0).GetComponent<Text>().text = num.ToString();
        }

        TweenCallback tc = () => DespawnItem(uiadditionText);

        // distance is the target scale of the shrink tween: 0.3 for a crit, 0.15 otherwise.
        // Afterwards the popup rises to node y plus 0.5 over 1.2 s and is despawned.
        float distance = 0.15f;
        if (crit)
        {
            distance = 0.3f;
        }
        uiadditionText.DOScale(new Vector2(distance, distance), 0.3f).OnComplete(() => uiadditionText.DOMoveY(node.position.y + 0.5f, 1.2f, false).OnComplete(tc));
    }
}
