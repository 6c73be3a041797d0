using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named pools of inactive copies, kept under this object (which survives scene loads). Pooled
/// copies are named like their prefab, and the items give their own name back when released.
/// </summary>
public class ObjectPoolManager : UnitySingleton<ObjectPoolManager>
{
    private class Pool
    {
        public GameObject prefab;
        public int max;
        // Last in, first out: a Get right after a Release hands back the object just released.
        public Stack<GameObject> objects = new Stack<GameObject>();
    }

    private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

    /// <summary>
    /// Makes a pool of initial inactive copies of prefab that keeps at most max of them. A name
    /// that already has a pool keeps the old one.
    /// </summary>
    public void CreatePool(string name, int initial, int max, GameObject prefab)
    {
        if (pools.ContainsKey(name))
        {
            return;
        }
        Pool pool = new Pool();
        pool.prefab = prefab;
        pool.max = max;
        pools.Add(name, pool);
        for (int i = 0; i < initial; i++)
        {
            GameObject obj = NewCopy(pool);
            obj.SetActive(false);
            obj.transform.SetParent(transform);
            pool.objects.Push(obj);
        }
    }

    /// <summary>
    /// Hands out an active object of the pool, or a new copy of the prefab when the pool is empty.
    /// It stays under this object until the caller moves it. Null for an unknown name, or when
    /// the pool is empty and its prefab has been destroyed (e.g. with the scene that held it).
    /// </summary>
    public GameObject Get(string name)
    {
        Pool pool;
        if (!pools.TryGetValue(name, out pool))
        {
            Debug.LogError("ObjectPoolManager: no pool named " + name);
            return null;
        }
        GameObject obj = null;
        // Copies destroyed by someone else while pooled are skipped.
        while (obj == null && pool.objects.Count > 0)
        {
            obj = pool.objects.Pop();
        }
        if (obj == null)
        {
            if (pool.prefab == null)
            {
                Debug.LogError("ObjectPoolManager: the prefab of pool " + name + " is gone");
                return null;
            }
            obj = NewCopy(pool);
            obj.transform.SetParent(transform);
        }
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Takes obj back, inactive, under this object; when the pool already holds max objects (or
    /// there is no pool of that name) obj is destroyed instead.
    /// </summary>
    public void Release(string name, GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Pool pool;
        if (!pools.TryGetValue(name, out pool))
        {
            Debug.LogWarning("ObjectPoolManager: no pool named " + name + ", destroying " + obj.name);
            Destroy(obj);
            return;
        }
        if (pool.objects.Contains(obj))
        {
            return;
        }
        if (pool.objects.Count >= pool.max)
        {
            Destroy(obj);
            return;
        }
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        pool.objects.Push(obj);
    }

    private GameObject NewCopy(Pool pool)
    {
        GameObject obj = Instantiate(pool.prefab);
        obj.name = pool.prefab.name;
        return obj;
    }
}
