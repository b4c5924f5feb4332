using UnityEngine;

/// <summary>
/// Frame-rate meter (m_Fps), switched by CGameManager through enabled.
/// </summary>
public class CFPS : MonoBehaviour
{
    public float m_Fps;

    public void ShowFps()
    {
        enabled = true;
    }

    public void HideFps()
    {
        enabled = false;
        m_Fps = 0.0f;
    }

    void Update()
    {
        if (Time.deltaTime > 0.0f)
            m_Fps = 1.0f / Time.deltaTime;
    }
}
