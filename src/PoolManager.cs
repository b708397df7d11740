/*
 * Object pool keyed by name. Spawn reuses the oldest free item for that name, or instantiates one
 * through ResourcesManager and tags it with a PoolItem. It then records the item as in use, places
 * it and activates it. Despawn moves an item from the in-use list to the free list, parks it under
 * PoolItemRoot and deactivates it. Both lists for a name are created by Spawn, so Despawn relies
 * on items having been spawned first. The root objects are created on first access under one
 * persistent root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 对象池入口
/// </summary>
public static class PoolManager
{
    //池资源根物体 
    private static GameObject poolManagerRoot;
    public static GameObject PoolManagerRoot
    {
        get
        {
            if (poolManagerRoot == null)
            {
                poolManagerRoot = new GameObject("PoolManagerRoot");
                // DontDestroyOnLoad only applies in play mode, so in edit mode the root is an
                // ordinary scene object.
                if (Application.isPlaying)
                {
                    GameObject.DontDestroyOnLoad(poolManagerRoot);
                }
            }
            return poolManagerRoot;
        }
    }

    //池物体回收根物体
    private static GameObject _poolItemRoot;
    private static GameObject poolItemRoot
    {
        get
        {
            if (_poolItemRoot == null)
            {
                _poolItemRoot = new GameObject("PoolItemRoot");

                // Being under the persistent root keeps parked items alive across scene loads.
                _poolItemRoot.transform.SetParent(PoolManagerRoot.transform);

            }
            return _poolItemRoot;
        }
    }
    //队列物品根物体
    private static GameObject _queueItemRoot;
    private static GameObject QueueItemRoot
    {
        get
        {
            if (_queueItemRoot == null)
            {
                _queueItemRoot = new GameObject("QueueItemRoot");

                _queueItemRoot.transform.SetParent(PoolManagerRoot.transform);

            }
            return _queueItemRoot;
        }
    }

    //对象池字典 回收的物品
    static Dictionary<string, List<PoolItem>> listPool = new Dictionary<string, List<PoolItem>>();

    //出队的相对已经使用物品
    static Dictionary<string, List<PoolItem>> listQueue = new Dictionary<string, List<PoolItem>>();

    /// <summary>
    /// 入对，加载资源，出队，返回资源
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <param name="position"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public async static Task<T> Spawn<T>(string name, string path, Vector3 position, Transform parent = null) where T : Component
    {
        T item = null;

        PoolItem PoolItem = null;

        // Both lists are created the first time a name is used, so the later indexing here and in
        // Despawn finds them.
        if (!listPool.ContainsKey(name) || listPool[name] == null)
        {
            listPool[name] = new List<PoolItem>();
        }
        if (!listQueue.ContainsKey(name) || listQueue[name] == null)
            listQueue[name] = new List<PoolItem>();

        // Free items are taken from the front, so the item despawned earliest is reused first.
        if (listPool[name].Count > 0)
        {
            item = listPool[name][0].GetComponent<T>();
            listPool[name].RemoveAt(0);
            PoolItem = item.GetComponent<PoolItem>();
            listQueue[name].Add(PoolItem);
        }
        else
        {
            try
            {
                // A new instance is created only when no free item exists; the path is used only
                // here.
                item = await ResourcesManager.Instantiate<T>(name, path, parent);
            }
            catch
            {


                // Any load failure is rethrown as a plain Exception naming the pool key.
                throw new Exception("对象池加载不到资源" + name);
            }
            // Only new instances get a PoolItem here; reused ones already carry one.
            PoolItem = item.gameObject.AddComponent<PoolItem>();
            listQueue[name].Add(PoolItem);

        }
        if (PoolItem != null)
        {
            PoolItem.key = name;
        }
        if (item != null)
        {
            // Without a parent, in-use items are grouped under QueueItemRoot, which also survives
            // scene loads.
            if (parent == null)
                parent = QueueItemRoot.transform;
            item.transform.SetParent(parent);
            item.transform.position = position;
        }
        item.gameObject.SetActive(true);
        return item;
    }

    /// <summary>
    /// 回收所有相同物品
    /// </summary>
    /// <param name="name"></param>
    public static void DespawnAll(string name)
    {
        if (listQueue.TryGetValue(name, out var list))
        {
            // The list is copied because Despawn removes from the list being looped over.
            List<PoolItem> temp = new List<PoolItem>();
            temp.AddRange(list);
            foreach (PoolItem item in temp)
            {
                // An item destroyed with its scene is only dropped from the in-use list.
                if (item == null)
                {
                    // Unity reports a destroyed object as null here, for example an item parented
                    // into a scene that has since unloaded.
                    list.Remove(item);
                    continue;
                }
                PoolManager.Despawn(item.gameObject);
            }

        }
    }

    public static void DespawnAll()
    {
        // The keys are copied before each name's items are despawned.
        foreach (string name in listQueue.Keys.ToArray())
        {
            DespawnAll(name);
        }
    }

    /// <summary>
    /// 回收清理物品
    /// </summary>
    /// <param name="item"></param>
    public static void Despawn(GameObject item)
    {
        // A GameObject without a PoolItem is left as it is: it is neither pooled nor destroyed.
        var poolItem = item.GetComponent<PoolItem>();
        if (poolItem != null)
        {
            poolItem.transform.SetParent(poolItemRoot.transform);
            listQueue[poolItem.key].Remove(poolItem);
            listPool[poolItem.key].Add(poolItem);
            // Deactivation comes last and triggers OnDisable handlers, such as AutoDeSpawn
            // stopping its timer.
            poolItem.gameObject.SetActive(false);
        }
    }



}
