/*
 * Holds the scene references and message-box objects used by the window manager. The first
 * instance registers itself as Win_Root and persists across scene loads.
 */
using UnityEngine;


public class CWindowRoot : MonoBehaviour
{
    public UIRoot               m_UiRoot;
    public UICamera             m_UICamera;
    public Camera               m_UICamera2D;
    public GameObject           m_MainUIRoot;
    public GameObject           m_LoadingWindow;

    public GameObject           m_MsgBox_Prefab;
    public GameObject           m_MsgBoxCustom_Prefab;
    public GameObject           m_MsgBoxPoint;
	public GameObject			m_MsgBoxCash;
    public GameObject           m_MsgBoxBlockReward;

    void Awake()
    {
        // Any later instance destroys itself, so Win_Root keeps the first one.
        if(Global.WindowMgr.Win_Root != null)
        {
            Destroy(gameObject);
            return;
        }

        Global.WindowMgr.Win_Root = this;

        DontDestroyOnLoad(this);
    }

}
