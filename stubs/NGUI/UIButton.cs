// Replaces NGUI: EventDelegate, UIButtonColor, UIButton and UIToggle, written from the game's calls.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// A target component and the name of its public no-argument method.
[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            MethodInfo method = del.target.GetType().GetMethod(del.methodName, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
            if (method == null)
            {
                Debug.LogError(string.Format("EventDelegate: no public method {0}() on {1}", del.methodName, del.target.GetType().Name));
                continue;
            }
            method.Invoke(del.target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Disabled,
    }

    public Color defaultColor = Color.white;
    public State state;

    public void SetState(State state, bool instant)
    {
        this.state = state;
    }
}

/// Fires onClick on the OnClick message while isEnabled: the behaviour and its BoxCollider, if any, are enabled.
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public Sprite normalSprite2D;

    public bool isEnabled
    {
        get
        {
            BoxCollider col = GetComponent<BoxCollider>();
            return enabled && (col == null || col.enabled);
        }
        set
        {
            enabled = value;
            BoxCollider col = GetComponent<BoxCollider>();
            if (col != null)
                col.enabled = value;
        }
    }

    void OnClick()
    {
        if (isEnabled)
            EventDelegate.Execute(onClick);
    }
}

/// OnClick flips value and fires onChange.
public class UIToggle : MonoBehaviour
{
    public bool value;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    void OnClick()
    {
        value = !value;
        EventDelegate.Execute(onChange);
    }
}
