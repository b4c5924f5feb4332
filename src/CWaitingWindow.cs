using UnityEngine;

/// <summary>
/// Busy indicator. It sits under the UI root, so it lives across scene loads. It is active when
/// the view loads, registers itself in Awake and then hides; while shown it reports IsActive,
/// which blocks the back button.
/// </summary>
public class CWaitingWindow : CWindow
{
    public UIPanel m_WindowPanel;
    public UILabel m_TextLabel;

    private int m_DefDepth;

    protected override void Awake()
    {
        Global.WindowMgr.WaitingWindow = this;
        base.Awake();
        SetActiveWindow(false);
    }

    protected override void InitWindow()
    {
        m_DefDepth = m_WindowPanel.depth;
    }

    /// <summary>
    /// Shows the indicator with the message; the three flags do not change it.
    /// </summary>
    public void Play(bool bOption1 = false, bool bOption2 = false, bool bOption3 = false, string textMessage = null)
    {
        StopCoroutine("Co_Stop");
        m_TextLabel.text = textMessage ?? string.Empty;
        SetActiveWindow(true);
    }

    /// <summary>
    /// Like Play, then closes itself after CloseTime seconds.
    /// </summary>
    public void PlayCloseTimer(bool bOption1 = false, bool bOption2 = false, bool bOption3 = false, string textMessage = null, float CloseTime = 10.0f)
    {
        Play(bOption1, bOption2, bOption3, textMessage);
        StartCoroutine("Co_Stop", CloseTime);
    }

    public void Stop(float delay = 0.2f)
    {
        if (IsActive() == false)
            return;

        StopCoroutine("Co_Stop");
        if (delay <= 0.0f)
        {
            SetActiveWindow(false);
            return;
        }
        StartCoroutine("Co_Stop", delay);
    }

    private System.Collections.IEnumerator Co_Stop(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetActiveWindow(false);
    }

    public void SetDepth(int depth)
    {
        m_WindowPanel.depth = depth;
    }

    public void SetDeflutDepth()
    {
        m_WindowPanel.depth = m_DefDepth;
    }
}
