// Small replacement for the SmartPool pooler: one Pool per prefab keeps the copies that were
// despawned and hands them out again; new copies are made with Instantiate and marked with
// PoolIdentify.
using System.Collections.Generic;
using UnityEngine;

public class Pool
{
    internal readonly Stack<GameObject> idle = new Stack<GameObject>();
}

public static class SmartPool
{
    static readonly Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pools.TryGetValue(prefab, out var pool)) pools[prefab] = pool = new Pool();
        while (pool.idle.Count > 0)
        {
            var reused = pool.idle.Pop();
            if (!reused) continue;
            reused.transform.position = position;
            reused.SetActive(true);
            return reused;
        }
        var copy = Object.Instantiate(prefab, position, rotation);
        copy.AddComponent<PoolIdentify>().pool = pool;
        copy.SetActive(true);
        return copy;
    }

    public static void Despawn(GameObject obj)
    {
        if (!obj.activeSelf) return;
        obj.SetActive(false);
        var id = obj.GetComponent<PoolIdentify>();
        if (id != null) id.pool.idle.Push(obj);
    }
}
