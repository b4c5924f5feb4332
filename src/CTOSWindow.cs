/*
 * Closes the privacy window once both toggles are on, storing 1 under the "tos" preference key and
 * saving right away so acceptance persists.
 */
using UnityEngine;

public class CTOSWindow : CWindow
{
    public static readonly string tosName = "tos";
    public UIToggle m_UseToggle;
    public UIToggle m_InfoToggle;
    public UILabel m_TosUse;
    public UILabel m_TosInfo;

    protected override void InitWindow()
    {
    }

    public void OnToggle()
    {
        if( m_UseToggle.value && m_InfoToggle.value)
        {
            PlayerPrefs.SetInt(tosName, 1);
            PlayerPrefs.Save();
            Global.WindowMgr.DestroyDynamicWindow(EWINDOW_ID.WINDOW_PRIVACY);
        } 
    }
}
