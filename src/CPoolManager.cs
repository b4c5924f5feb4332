/*
 * Recycles effect objects by name. Spawn pops an inactive object from that name's stack and turns
 * it back on; if the stack is empty, it instantiates the prefab from Resources under this object's
 * transform. Despawn deactivates an object and pushes it onto the stack keyed by its GameObject
 * name. Spawn renames each clone to the requested name, so returned clones land in the right
 * stack. Awake registers the instance as Global.PoolMgr.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of effect objects loaded from "Effect/&lt;name&gt;".
/// </summary>
public class CPoolManager : MonoBehaviour
{
    private Dictionary<string, Stack<GameObject>> m_Pools = new Dictionary<string, Stack<GameObject>>();

    public Transform BaseTransform { get { return transform; } }

    void Awake()
    {
        Global.PoolMgr = this;
    }

    /// <summary>
    /// Returns null when the effect does not exist.
    /// </summary>
    public GameObject Spawn(string name)
    {
        Stack<GameObject> pool;
        if (m_Pools.TryGetValue(name, out pool) && pool.Count > 0)
        {
            GameObject go = pool.Pop();
            go.SetActive(true);
            return go;
        }

        GameObject prefab = Resources.Load("Effect/" + name) as GameObject;
        if (prefab == null)
            return null;

        GameObject clone = Object.Instantiate(prefab) as GameObject;
        // Without this rename the clone would carry Unity's "(Clone)" suffix, and Despawn would
        // file it under a different key than Spawn looks up.
        clone.name = name;
        clone.transform.parent = BaseTransform;
        return clone;
    }

    public void Despawn(GameObject go)
    {
        Stack<GameObject> pool;
        if (!m_Pools.TryGetValue(go.name, out pool))
        {
            pool = new Stack<GameObject>();
            m_Pools.Add(go.name, pool);
        }

        go.SetActive(false);
        pool.Push(go);
    }
}
