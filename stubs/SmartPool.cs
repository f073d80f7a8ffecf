// Replacement for SmartPool, written from its callers in src/: not SmartPool's code. Spawn takes an
// inactive copy of the prefab back from its pool, else instantiates one, puts it at the position and
// switches it on; Despawn switches the object off and keeps it for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

public static class SmartPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

    public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool)) pools[prefab] = pool = new List<GameObject>();
        pool.RemoveAll(obj => obj == null);
        GameObject spawned = pool.Find(obj => !obj.activeSelf);
        if (spawned == null)
        {
            spawned = Object.Instantiate(prefab, position, rotation);
            pool.Add(spawned);
        }
        spawned.transform.position = position;
        spawned.SetActive(true);
        return spawned;
    }

    public static void Despawn(GameObject obj) => obj.SetActive(false);

    public static void Clear() => pools.Clear();
}
