/*
 * Pools clones of one prefab in a stack: Pop and PopAsync hand one out and count it in SpawnCount,
 * while Push and Despawn take it back. Awake must run first to create the stack and
 * pre-instantiate PreAlloc clones. On a miss, the stack grows by AllocBlock clones (one for
 * PopAsync) under the pool manager's BaseTransform. HardLimit caps both the stored and the
 * handed-out counts at Limit. The spawn wrappers pair a pop with a DynamicPoolObject hook, and
 * Poll asks the manager to remove an idle pool and culls stored clones above CullAbove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DynamicPrefabPool 
{
    #region VAR
    public bool isDestroyOnLoad;
    public string PrefabName;
    /// <summary>
    /// PoolType and FileID together are the key this pool passes to RemovePool.
    /// </summary>
    public int PoolType;
    public int FileID;

    public DynamicPoolObject Prefab;            //!< 被生成的对象

    public int PreAlloc = 8;                    //!< 一开始生成时的预分配数
    public int AllocBlock = 1;                  //!< 为了跑生成速度预留出的
    public bool HardLimit;                      //!< 开启时硬性限制在生成池中的数量
    public int Limit = 8;                       //!< 硬性限制的值

    public bool Cull;                           //!< 开启时将会剔除掉超过一定数量的pooled对象
    public int CullAbove = 8;                   //!< 剔除对象时被超过的数量上限
    public float CullDelay = 10.0f;             //!< 剪枝的时间
    /// <summary>
    /// Seconds a pool with nothing handed out may sit idle before Poll removes it; 0 turns timed
    /// removal off.
    /// </summary>
    public float PoolReleaseTime;
    #endregion

    #region Private Var
    /// <summary>
    /// float.MinValue makes the first deadline already passed: MinValue + CullDelay is still far
    /// below Time.time, so the first eligible Poll culls at once, and an idle pool with a release
    /// time that was never stamped is removed on its first Poll.
    /// </summary>
    private float TimeOfLastPoolReleaseTime = float.MinValue;
    private float TimeOfLastCull = float.MinValue;
    private Stack<GameObject> Pool;
    /// <summary>
    /// Clones handed out and not yet pushed back; it is kept at zero or above.
    /// </summary>
    private int SpawnCount;
    #endregion

    #region MGR
    public DynamicPrefabPool() { }
    
    public int GetSpawnCount
    {
      get { return SpawnCount; }
    }
    public int PoolCnt
    {
      get{
        if(Pool != null)
        {
            return Pool.Count;
        }
        return 0;
      }
    }
    
    /// <summary>
    /// 初始化一个预设
    /// </summary>
    /// <param name="parent"></param>
    public void Awake(Transform parent)
    {        
        // Despawn matches returned objects against this name.
        Prefab.PrefabName = Prefab.gameObject.name;
        // Must run before any Pop, Push or Allocate, which use Pool without a null check.
        Pool = new Stack<GameObject>(PreAlloc);//初始化栈
        Allocate(PreAlloc, parent);
    }

    /// <summary>
    /// 初始化指定数量的对象进入对象池
    /// </summary>
    /// <param name="count"></param>
    /// <param name="parent"></param>
    private void Allocate(int count, Transform parent = null)
    {
        // Under HardLimit the batch is cut to fit, e.g. Limit 8 with 6 stored and 5 requested
        // makes only 2.
        if (HardLimit && ((Pool.Count + count) > Limit))
        {
            count = Limit - Pool.Count;
        }    
        
        //从池中分配指定数量的对象
        for (int i = 0; i < count; ++i)
        {
            GameObject clone = GameObject.Instantiate(Prefab.gameObject) as GameObject;
          
            //将克隆的预设的parent设为DynamicPoolMgr
            if (parent != null)
            {
                clone.transform.parent = parent;
            }
            
            Pool.Push(clone);
        }
    }

    /// <summary>
    /// 从对象池中取出一个对象
    /// </summary>
    /// <returns></returns>
    public GameObject Pop()
    {
        //如果池中对象数量达到最大
        if (HardLimit && (SpawnCount >= Limit))
        {
            // Null once Limit objects are out; Spawn and the other wrappers then skip their hooks.
            return null;
        }

        //CullAbovehreshold和ReleaseTime不能同时存在
        if (PoolReleaseTime != 0)
        {
            // Every request, even one that ends up allocating, restarts the idle release timer.
            TimeOfLastPoolReleaseTime = Time.time;
        }

        //当池中存在可用对象时，将对象从栈中弹出
        if (Pool.Count > 0)
        {         
            ++SpawnCount;           
            return Pool.Pop();
        }
        
        //如果未命中池中对象，则池中分配指定数量的对象
        Allocate(AllocBlock, Global.DynamicPoolMgr.BaseTransform);
        return Pop();       //如果对象池数量超出限制，则立即返回
    }

    /// <summary>
    /// 将一个对象压回对象池
    /// </summary>
    /// <param name="go">GameObj</param>
    public void Push(GameObject go)
    {
        if (HardLimit && (Pool.Count >= Limit))
        {
            return;
        }

        //将对象放回对象池
        --SpawnCount;
        // Clamped so that pushing more objects than were popped cannot drive the count negative,
        // e.g. a push at 0 gives -1 and then 0.
        SpawnCount = Mathf.Max(SpawnCount, 0);
        Pool.Push(go);
    }

    /// <summary>
    /// 轮询池中对象
    /// </summary>
    /// <returns></returns>
    public bool Poll()
    {
        if (Pool == null) return false;

        // Example: a PoolReleaseTime of 30 stamped at time 100 removes the pool on the first Poll
        // after 130, provided nothing is out.
        if (PoolReleaseTime != 0 && SpawnCount == 0 && Time.time > TimeOfLastPoolReleaseTime + PoolReleaseTime)
        {
            //移除池
            Global.DynamicPoolMgr.RemovePool(PoolType, FileID);
        }


        //CullAbovehreshold和ReleaseTime不能同时存在
        if (Cull && Pool.Count > CullAbove)
        {
            //如果从上次剔除时间到现在超过一定限制，则剔除
            if (Time.time > TimeOfLastCull + CullDelay)
            {
                TimeOfLastCull = Time.time;
                // Pops down to CullAbove, e.g. 12 stored with CullAbove 8 destroys four clones;
                // the stamp above makes the next cull wait CullDelay.
                for (int i = Pool.Count; i > CullAbove; --i)
                {
                    GameObject.Destroy(Pool.Pop());
                }
            }

            return false;
        }

        return false;
    }
    #endregion


    #region Function
    /// <summary>
    /// 获取池中的可用对象（同步）
    /// </summary>
    /// <returns></returns>
    public GameObject Spawn()
    {
        GameObject go = Pop();
        if(go != null)
        {
            // Clones come from Prefab's GameObject, which carries DynamicPoolObject, so the lookup
            // finds the component on pooled clones.
            go.GetComponent<DynamicPoolObject>().OnSpawn();
        }
        return go;
    }
    public GameObject SpawnWaitActive()
    {
        GameObject go = Pop();
        if (go != null)
        {
            // Same pop as Spawn, but it calls OnSpawnWaitActive instead of OnSpawn.
            go.GetComponent<DynamicPoolObject>().OnSpawnWaitActive();
        }
        return go;
    }
    public void PreloadPoolTime()
    {
        // Starts the idle timer without handing anything out, so a freshly preloaded pool is not
        // removed on its first Poll.
        if (PoolReleaseTime != 0)
        {
            TimeOfLastPoolReleaseTime = Time.time;
        }
    }

    public GameObject SpawnEX()
    {
        // Uses PopAsync, which grows the stack by exactly one clone on a miss instead of by
        // AllocBlock.
        GameObject go2 = PopAsync();
        if (go2 != null)
        {
            go2.GetComponent<DynamicPoolObject>().OnSpawn();
        }
        return go2;
    }

    /// <summary>
    /// 获取池中的可用对象（异步）
    /// </summary>
    /// <param name="callback"></param>
    public void AsyncSpawn(DynamicPoolManager.AsyncCallback callback)
    {
        // Runs synchronously: the callback is called before this returns, with null when the limit
        // is reached.
        GameObject go = PopAsync();
        if (go != null)
        {
            go.GetComponent<DynamicPoolObject>().OnSpawn();
        }    
        callback(go);
    }

    public GameObject PopAsync()
    {
        //如果池中对象数量达到最大
        if (HardLimit && (SpawnCount >= Limit))
        {
            return null;
        }

        //CullAbovehreshold和ReleaseTime不能同时存在
        if (PoolReleaseTime != 0)
        {
            TimeOfLastPoolReleaseTime = Time.time;
        }

        //当池中存在可用对象时，将对象从栈中弹出
        if (Pool.Count > 0)
        {
            ++SpawnCount;
            return Pool.Pop();
        }

        //如果未命中池中对象，则池中分配指定数量的对象
        Allocate(1, Global.DynamicPoolMgr.BaseTransform);
        return PopAsync();      //如果对象池数量超出限制，则立即返回
    }

    /// <summary>
    /// 将一个对象放回池中（OnDespawn）
    /// </summary>
    /// <param name="go"></param>
    public void Despawn(GameObject go)
    {
        //判断是否为回收的池对象
        DynamicPoolObject poolObject = go.GetComponent<DynamicPoolObject>();

        //判断是否为回收的池对象
        if (poolObject == null || poolObject.PrefabName != Prefab.PrefabName)
        {
            // Objects without the component or from another prefab are left alone: they are
            // neither stored nor destroyed.
            return;
        }
        
        // OnDespawn runs before the object goes back on the stack.
        poolObject.OnDespawn();
        Push(go);
    }

    /// <summary>
    /// (销毁)
    /// </summary>
    public void DestroyAll()
    {
        if (Pool == null)
        {
            return;
        }

        // The count is captured first because each Pop shrinks Pool.Count; only stored clones are
        // destroyed, while handed-out ones and SpawnCount are untouched.
        int LoopMax = Pool.Count;
        for (int i = LoopMax; i > 0; --i)
        {            
            GameObject.Destroy(Pool.Pop());
        }
    }

    #endregion
}
