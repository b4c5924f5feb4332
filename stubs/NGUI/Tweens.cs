// Replaces NGUI: the tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenColor), written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

/// Plays once over game time while enabled: forward from `from` to `to`, or in reverse. At the end it sets the
/// final value, disables itself, fires onFinished, then sends callWhenFinished to eventReceiver.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float m_Factor;
    bool m_Forward = true;

    protected abstract void OnUpdate(float factor);

    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        m_Factor += m_Forward ? step : -step;
        bool finished = m_Forward ? m_Factor >= 1f : m_Factor <= 0f;
        if (finished)
            m_Factor = m_Forward ? 1f : 0f;
        OnUpdate(m_Factor);
        if (!finished)
            return;

        enabled = false;
        EventDelegate.Execute(onFinished);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    /// Back to the `from` end.
    public void ResetToBeginning()
    {
        m_Factor = 0f;
        OnUpdate(m_Factor);
    }

    public void Play(bool forward)
    {
        m_Forward = forward;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

/// Keeps its value; sets the alpha of a widget on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value = 1f;

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.alpha = value;
    }
}

/// Keeps its value; sets the color of a widget on the same object.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    public Color value = Color.white;

    protected override void OnUpdate(float factor)
    {
        value = Color.Lerp(from, to, factor);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.color = value;
    }
}
