using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of instances per prefab: Spawn reuses a recycled instance before making a new one, and
/// Recycle puts an instance back in its prefab's pool.
/// </summary>
public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

    public static void CreatePool<T>(T prefab) where T : Component
    {
        if (!pooledObjects.ContainsKey(prefab.gameObject))
        {
            pooledObjects.Add(prefab.gameObject, new List<GameObject>());
        }
    }

    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<GameObject> list;
        GameObject obj;
        if (pooledObjects.TryGetValue(prefab.gameObject, out list) && list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            obj.transform.position = position;
        }
        else
        {
            obj = (GameObject)Object.Instantiate(prefab.gameObject, position, rotation);
        }
        if (list != null)
        {
            spawnedObjects.Add(obj, prefab.gameObject);
        }
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static void Recycle<T>(T obj) where T : Component
    {
        GameObject prefab;
        if (spawnedObjects.TryGetValue(obj.gameObject, out prefab))
        {
            spawnedObjects.Remove(obj.gameObject);
            pooledObjects[prefab].Add(obj.gameObject);
            obj.gameObject.SetActive(false);
        }
        else
        {
            Object.Destroy(obj.gameObject);
        }
    }

    public static int Count<T>(T prefab) where T : Component
    {
        List<GameObject> list;
        return pooledObjects.TryGetValue(prefab.gameObject, out list) ? list.Count : 0;
    }
}
