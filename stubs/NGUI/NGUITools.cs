// Replaces NGUI: NGUITools (AddChild, AddSprite, AddWidget, Destroy), written from the game's calls.
using UnityEngine;

public static class NGUITools
{
    /// A live copy of prefab under parent, at local position 0 and scale 1, named like the prefab.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    /// An empty child.
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    static void Attach(GameObject parent, GameObject go)
    {
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

    /// An empty child holding a new widget of type T.
    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        return AddChild(go).AddComponent<T>();
    }

    public static UISprite AddSprite(GameObject go)
    {
        return AddWidget<UISprite>(go);
    }

    /// Unparents a GameObject at once, then destroys it.
    public static void Destroy(Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null)
            go.transform.parent = null;
        Object.Destroy(obj);
    }
}
