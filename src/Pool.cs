/*
 * Recycles objects per prefab. GetGameObject reactivates and returns the first inactive instance
 * made from that prefab, or else clones a new one and records it. Deactivating an instance hands
 * it back, and Pool never drops one from its lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
    public static Pool pool;

    Dictionary<GameObject, List<GameObject>> instances = new Dictionary<GameObject, List<GameObject>>();

    void Awake()
    {
        pool = this;
    }

    public GameObject GetGameObject(GameObject prefab)
    {
        if (!instances.ContainsKey(prefab))
        {
            instances[prefab] = new List<GameObject>();
        }
        foreach (GameObject instance in instances[prefab])
        {
            if (!instance.activeSelf)
            {
                instance.SetActive(true);
                return instance;
            }
        }
        GameObject go = Instantiate(prefab);
        instances[prefab].Add(go);
        return go;
    }
}
