/*
 * Base class for UI windows. Subclasses supply InitWindow, which runs at most once, from Awake or
 * from the first SetActiveWindow, whichever comes first. SetActiveWindow shows or hides the
 * GameObject and calls OnActive. Showing may add a 0.2-second NGUI tween, and its finish callback
 * OnActiveAnmationEnd removes the tween components again. Child box windows registered with AddBox
 * are hidden and destroyed together through CloseBox whenever the window is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CWindow : MonoBehaviour
{
    /// <summary>
    /// Created on the first AddBox; null means no box was ever added.
    /// </summary>
    private List<CWindow> m_BoxWindows;
    protected bool m_bActive;
    /// <summary>
    /// Guards InitWindow so that Awake and SetActiveWindow together still run it only once per
    /// instance.
    /// </summary>
    private bool m_bInit;

    //Destroy flag
    private bool m_bDestroy;

    /// <summary> Window Active/UnActive animation </summary>
    public EWINOW_ACTIVE_ANIMATION_TYPE m_eActiveAnimationType = 0;
    protected CWindow()
    {

    }

    /// <summary>
    /// Destroy flag Getter/Setter
    /// </summary>
    public bool bDestroy
    {
        get
        {
            return this.m_bDestroy;
        }
        set
        {
            m_bDestroy = value;
        }
    }

    /// <summary>
    /// Runs once per instance through Initialization; one-time setup belongs here rather than in
    /// OnActive, which runs on every show and hide.
    /// </summary>
    protected abstract void InitWindow();

    public void Initialization()
    {
        if (!m_bInit)
        {
            m_bInit = true;
            InitWindow();
        }
    }

    /// <summary>
    /// A subclass overriding Awake must call base.Awake, or InitWindow waits until the first
    /// SetActiveWindow call.
    /// </summary>
    protected virtual void Awake()
    {
        Initialization();
    }

    protected virtual void Start()
    {

    }

    public virtual void OnActive(bool bActive)
    {
        // Deactivation closes all child boxes before anything else.
        if (!bActive)
        {
            CloseBox();
        }

        // Tweens run only when showing, and only for a type other than NONE; hiding returns right
        // after closing the boxes.
        if (m_eActiveAnimationType == EWINOW_ACTIVE_ANIMATION_TYPE.NONE ||
            !bActive)
        {
            return;
        }

        // Tween
        float fDuration = 0.2f;
        // Each case adds fresh tween components on this GameObject that run over fDuration. Those
        // carrying eventReceiver report completion by calling OnActiveAnmationEnd by name.
        switch (m_eActiveAnimationType)
        {
            case EWINOW_ACTIVE_ANIMATION_TYPE.SCALE_CENTER:
                {
                    TweenScale TweenObj = gameObject.AddComponent<TweenScale>();
                    if (TweenObj != null)
                    {
                        // Starts at 10 percent width and height and grows to full size; z stays 1
                        // throughout.
                        TweenObj.from = new Vector3(0.1f, 0.1f, 1);
                        TweenObj.to = new Vector3(1, 1, 1);
                        TweenObj.duration = fDuration;
                        TweenObj.eventReceiver = this.gameObject;
                        TweenObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.SCALE_X:
                {
                    TweenScale TweenObj = gameObject.AddComponent<TweenScale>();
                    if (TweenObj != null)
                    {
                        // Only x starts at 10 percent, so the window stretches out horizontally.
                        TweenObj.from = new Vector3(0.1f, 1, 1);
                        TweenObj.to = new Vector3(1, 1, 1);
                        TweenObj.duration = fDuration;
                        TweenObj.eventReceiver = this.gameObject;
                        TweenObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.SCALE_Y:
                {
                    TweenScale TweenObj = gameObject.AddComponent<TweenScale>();
                    if (TweenObj != null)
                    {
                        // Only y starts at 10 percent, so the window stretches out vertically.
                        TweenObj.from = new Vector3(1, 0.1f, 1);
                        TweenObj.to = new Vector3(1, 1, 1);
                        TweenObj.duration = fDuration;
                        TweenObj.eventReceiver = this.gameObject;
                        TweenObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.ALPHA_IN:
                {
                    TweenAlpha TweenObj = gameObject.AddComponent<TweenAlpha>();
                    if (TweenObj != null)
                    {
                        TweenObj.from = 0;
                        TweenObj.to = 1;
                        TweenObj.duration = fDuration;
                        TweenObj.eventReceiver = this.gameObject;
                        TweenObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.ALPHA_OUT:
                {
                    TweenAlpha TweenObj = gameObject.AddComponent<TweenAlpha>();
                    if (TweenObj != null)
                    {
                        // Runs opposite to ALPHA_IN, from opaque to transparent, even though it is
                        // started on activation.
                        TweenObj.from = 1;
                        TweenObj.to = 0;
                        TweenObj.duration = fDuration;
                        TweenObj.eventReceiver = this.gameObject;
                        TweenObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.MIX_CENTER:
                {
                    TweenScale TweenObj = gameObject.AddComponent<TweenScale>();
                    if (TweenObj != null)
                    {
                        TweenObj.from = new Vector3(0.1f, 0.1f, 1);
                        TweenObj.to = new Vector3(1, 1, 1);
                        TweenObj.duration = fDuration;
                    }

                    // Only the alpha tween gets the finish callback. Both tweens share fDuration,
                    // so its end also triggers removal of the scale tween.
                    TweenAlpha TweenAlphaObj = gameObject.AddComponent<TweenAlpha>();
                    if (TweenAlphaObj != null)
                    {
                        TweenAlphaObj.from = 0;
                        TweenAlphaObj.to = 1;
                        TweenAlphaObj.duration = fDuration;
                        TweenAlphaObj.eventReceiver = this.gameObject;
                        TweenAlphaObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.MIX_X:
                {
                    TweenScale TweenObj = gameObject.AddComponent<TweenScale>();
                    if (TweenObj != null)
                    {
                        TweenObj.from = new Vector3(0.1f, 1, 1);
                        TweenObj.to = new Vector3(1, 1, 1);
                        TweenObj.duration = fDuration;
                    }

                    // Same pairing as MIX_CENTER: the scale tween has no receiver, and the alpha
                    // tween's callback cleans up both.
                    TweenAlpha TweenAlphaObj = gameObject.AddComponent<TweenAlpha>();
                    if (TweenAlphaObj != null)
                    {
                        TweenAlphaObj.from = 0;
                        TweenAlphaObj.to = 1;
                        TweenAlphaObj.duration = fDuration;
                        TweenAlphaObj.eventReceiver = this.gameObject;
                        TweenAlphaObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.MIX_Y:
                {
                    TweenScale TweenObj = gameObject.AddComponent<TweenScale>();
                    if (TweenObj != null)
                    {
                        TweenObj.from = new Vector3(1, 0.1f, 1);
                        TweenObj.to = new Vector3(1, 1, 1);
                        TweenObj.duration = fDuration;
                    }

                    // Same pairing as MIX_CENTER, with scale starting at 10 percent on y only.
                    TweenAlpha TweenAlphaObj = gameObject.AddComponent<TweenAlpha>();
                    if (TweenAlphaObj != null)
                    {
                        TweenAlphaObj.from = 0;
                        TweenAlphaObj.to = 1;
                        TweenAlphaObj.duration = fDuration;
                        TweenAlphaObj.eventReceiver = this.gameObject;
                        TweenAlphaObj.callWhenFinished = "OnActiveAnmationEnd";
                    }
                }
                break;
            // An enum value with no case here logs an error and plays no tween.
            default:
                Debug.LogError("Out of Range");
                break;
        }
    }

    public virtual void OnIconClick(CBaseIcon Icon)
    {

    }

    public virtual void OnActiveAnmationEnd()
    {
        // The type is read again at finish time, so the components removed are those matching
        // m_eActiveAnimationType when the tween ends. Mixed types remove both the scale and the
        // alpha tween.
        switch (m_eActiveAnimationType)
        {
            case EWINOW_ACTIVE_ANIMATION_TYPE.SCALE_CENTER:
            case EWINOW_ACTIVE_ANIMATION_TYPE.SCALE_X:
            case EWINOW_ACTIVE_ANIMATION_TYPE.SCALE_Y:
                Destroy( this.gameObject.GetComponent<TweenScale>() );
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.ALPHA_IN:
            case EWINOW_ACTIVE_ANIMATION_TYPE.ALPHA_OUT:
                Destroy( this.gameObject.GetComponent<TweenAlpha>() );
                break;
            case EWINOW_ACTIVE_ANIMATION_TYPE.MIX_CENTER:
            case EWINOW_ACTIVE_ANIMATION_TYPE.MIX_X:
            case EWINOW_ACTIVE_ANIMATION_TYPE.MIX_Y:
                Destroy( this.gameObject.GetComponent<TweenScale>() );
                Destroy( this.gameObject.GetComponent<TweenAlpha>() );
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// The order differs by direction. Showing activates the object before Initialization and
    /// OnActive, so Awake can run and the tweens play on an active object. Hiding runs
    /// OnActive(false), which closes boxes, before the object is deactivated.
    /// </summary>
    public virtual void SetActiveWindow(bool bActive)
    {
        if (this.gameObject != null)
        {
            if (bActive)
            {
                this.gameObject.SetActive(true);
                Initialization();
                OnActive(true);
            }
            else
            {
                // Covers a window hidden before it was ever active, whose Awake has not run
                // because Awake does not run on an inactive object.
                Initialization();
                OnActive(false);
                this.gameObject.SetActive(false);
            }
        }
    }

    public virtual bool IsActive()
    {
        if (this.gameObject == null)
            return false;

        // Reports the object's own active flag, so a window under an inactive parent still counts
        // as active.
        return this.gameObject.activeSelf;
    }

    public void AddBox(CWindow Box)
    {
        if (m_BoxWindows == null)
        {
            m_BoxWindows = new List<CWindow>();
        }
        // Duplicates are not checked; a box added twice is listed twice.
        m_BoxWindows.Add( Box );
    }

    public void RemoveBox(CWindow Box)
    {
        if (m_BoxWindows != null)
        {
            // List.Remove takes out only the first matching entry.
            m_BoxWindows.Remove(Box);
        }
    }

    public void CloseBox()
    {
        if (m_BoxWindows == null)
            return;
        // Each live box is hidden through SetActiveWindow, whose OnActive(false) closes that box's
        // own boxes in turn, and is then destroyed. Entries whose object was already destroyed
        // compare equal to null under Unity's rules and are skipped.
        for (int i = 0; i < m_BoxWindows.Count; ++i)
        {
            if (m_BoxWindows[i] != null)
            {
                if (m_BoxWindows[i].IsActive())
                    m_BoxWindows[i].SetActiveWindow(false);
                if (m_BoxWindows[i].gameObject != null)
                {
                    NGUITools.Destroy(m_BoxWindows[i].gameObject);
                }
            }
        }
        // Clearing drops every entry, skipped ones included, so the next AddBox starts a new set.
        m_BoxWindows.Clear();

    }

    public virtual bool AndroidBackBtn()
    {
        // The base version only logs a warning and returns true.
        Debug.LogWarning("override me");
        return true;
    }

}
