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
    /// Makes a pool of initial inactive copies of prefab that keeps at most max of them.
    /// </summary>
    public void CreatePool(string name, int initial, int max, GameObject prefab)
    {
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
    /// It stays under this object until the caller moves it.
    /// </summary>
    public GameObject Get(string name)
    {
        Pool pool = pools[name];
        GameObject obj;
        if (pool.objects.Count > 0)
        {
            obj = pool.objects.Pop();
        }
        else
        {
            obj = NewCopy(pool);
            obj.transform.SetParent(transform);
        }
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Takes obj back, inactive, under this object; when the pool already holds max objects obj
    /// is destroyed instead.
    /// </summary>
    public void Release(string name, GameObject obj)
    {
        Pool pool = pools[name];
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
