using UnityEngine;

/// <summary>
/// Sits on the root of a pooled prefab. PrefabName is serialized so the clones keep it.
/// </summary>
public class DynamicPoolObject : MonoBehaviour
{
    public string PrefabName;

    // 새로 만든 복제본은 풀에 들어가므로 숨겨 둔다
    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    public void OnSpawnWaitActive()
    {
    }

    public void OnDespawn()
    {
        gameObject.SetActive(false);
        transform.parent = Global.DynamicPoolMgr.BaseTransform;
    }
}
