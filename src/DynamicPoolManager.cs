/*
 * Keeps one DynamicPrefabPool per prefab name under "Model/", creating a pool on first use and
 * polling every pool each frame. PreloadFromDeco records the theme index and makes sure the
 * deco_model pools exist. Pools are found by name only, so a pool made under one theme is reused
 * by the next. Each new pool is stamped with the last recorded theme (0 before any preload) as
 * PoolType. Despawn finds the pool through the PrefabName on the object's DynamicPoolObject. Awake
 * registers the instance as Global.DynamicPoolMgr.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps one DynamicPrefabPool per board model, "Model/deco_model_n" (the same set for every theme).
/// </summary>
public class DynamicPoolManager : MonoBehaviour
{
    public delegate void AsyncCallback(GameObject go);

    private List<DynamicPrefabPool> m_Pools = new List<DynamicPrefabPool>();
    private int m_ThemaIdx;

    public Transform BaseTransform { get { return transform; } }

    void Awake()
    {
        Global.DynamicPoolMgr = this;
    }

    void Update()
    {
        // 뒤에서부터 돌아서 Poll 중에 풀이 지워져도 괜찮다
        for (int i = m_Pools.Count - 1; i >= 0; --i)
        {
            m_Pools[i].Poll();
        }
    }

    public void PreloadFromDeco(int themaIdx)
    {
        m_ThemaIdx = themaIdx;
        // The bound is inclusive: clearNumIndex 14 gives 15 names, deco_model_0 to deco_model_14.
        for (int i = 0; i <= GlobalValue.clearNumIndex; ++i)
        {
            string name = string.Format("deco_model_{0}", i);
            if (FindPool(name) == null)
                CreatePool(name);
        }
    }

    /// <summary>
    /// Never null: a missing pool is built on demand.
    /// </summary>
    public GameObject Spawn(string name)
    {
        DynamicPrefabPool pool = FindPool(name);
        if (pool == null)
            pool = CreatePool(name);

        return pool.Spawn();
    }

    public void Despawn(GameObject go)
    {
        DynamicPoolObject poolObject = go.GetComponent<DynamicPoolObject>();
        // Objects without a DynamicPoolObject are ignored, and so are objects whose pool is no
        // longer in the list.
        if (poolObject == null)
            return;

        DynamicPrefabPool pool = FindPool(poolObject.PrefabName);
        if (pool != null)
            pool.Despawn(go);
    }

    public void ForceDelecte()
    {
        for (int i = 0; i < m_Pools.Count; ++i)
        {
            m_Pools[i].DestroyAll();
        }
        m_Pools.Clear();
    }

    public void RemovePool(int poolType, int fileId)
    {
        // Matching pools only leave the list; DestroyAll is not called on them here.
        m_Pools.RemoveAll(p => p.PoolType == poolType && p.FileID == fileId);
    }

    private DynamicPrefabPool FindPool(string name)
    {
        return m_Pools.Find(p => p.PrefabName == name);
    }

    private DynamicPrefabPool CreatePool(string name)
    {
        GameObject prefab = Resources.Load("Model/" + name) as GameObject;

        DynamicPrefabPool pool = new DynamicPrefabPool();
        pool.PrefabName = name;
        pool.Prefab = prefab.GetComponent<DynamicPoolObject>();
        pool.PoolType = m_ThemaIdx;
        // The count before the add, so the first pool gets 0, the second 1, and so on.
        pool.FileID = m_Pools.Count;
        pool.Awake(BaseTransform);
        pool.PreloadPoolTime();

        m_Pools.Add(pool);
        return pool;
    }
}
