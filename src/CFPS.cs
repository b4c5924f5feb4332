using UnityEngine;

/// <summary>
/// Frame-rate display, switched by CGameManager through enabled.
/// </summary>
public class CFPS : MonoBehaviour
{
    public UILabel m_Label;
    public float m_Fps;

    public void ShowFps()
    {
        enabled = true;
    }

    public void HideFps()
    {
        enabled = false;
        m_Fps = 0.0f;
        if (m_Label != null)
            m_Label.text = string.Empty;
    }

    void Update()
    {
        if (Time.deltaTime > 0.0f)
            m_Fps = 1.0f / Time.deltaTime;

        if (m_Label != null)
            m_Label.text = string.Format("FPS {0:F1}", m_Fps);
    }
}
