/*
 * Keeps one persistent game manager. Awake registers the first instance as Global.GameMgr,
 * destroys any later duplicate, and loads options, ads and user data. Start checks the resolution,
 * keeps the object across scenes and starts AdMob. The application quit and pause handlers save
 * user and pan data, and a resume can show an interstitial unless PassADPause is set. Update
 * switches the FPS display on or off and opens a quit dialog on Escape.
 */
using UnityEngine;

public class CGameManager : MonoBehaviour
{
    public SGameOption m_Option = new SGameOption();
    public ELOCAL m_Locale;
    public EPAYMENT_STORE m_StoreType;
    public string m_Token = string.Empty;
    public CFPS m_FpsComponent;

    public bool m_FPS;
    public bool m_GameTextLocal;
    public bool m_DebugWindow;
    public bool m_DebugNGUI;
    public bool m_FileLog;

    private bool m_bLockESC;
    /// <summary>
    /// Write-only here. While true, Update ignores the Escape key.
    /// </summary>
    public bool LockESC { set { m_bLockESC = value; } }
    private bool m_bIsBackLogin;
    public bool IsBackLogin { get { return m_bIsBackLogin; } set { m_bIsBackLogin = value; } }
    private bool m_bIsHideLogo;
    public bool IsHideLogo { get { return m_bIsHideLogo; } }

    public ulong m_UserIdx;
    #region Entry
    /// <summary>
    /// 변수 메모리에 생성
    /// </summary>
    private void Awake()
    {
        // These lines run before the duplicate check, so a duplicate instance still resets
        // PassADPause and writes the locale and store type before it is destroyed.
        PassADPause = false;

        GlobalLocal.Loacle = m_Locale;
        GlobalLocal.StoreType = m_StoreType;

        if (Global.GameMgr == null)
        {
            Global.GameMgr = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        GlobalValue.InitCommonLayerMaskField();

        if (m_FpsComponent == null)
            m_FpsComponent = GetComponent<CFPS>();

        m_Option.LoadData();
        m_Option.CheckShaderSupport();

        m_Option.CalcResolution();
        Global.unityAds.Init();
        Global.userDataMgr.LoadData();
        m_UserIdx = 0;

        // Keeps the screen from dimming or sleeping while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public bool m_RunInBackground;
    /// <summary>
    /// Data Load
    /// </summary>
    void Start()
    {
        // If ResolutionIdx is still -1 after Awake, the resolution is calculated again.
        if (m_Option.ResolutionIdx == -1)
        {
            Debug.Log("Start Resolution");
            m_Option.CalcResolution();
        }

        m_Option.CheckSystem();

        DontDestroyOnLoad(this);

        if (m_DebugNGUI)
        {
            Debug.LogWarning("--------------------------------------------------------------------");
            Debug.LogWarning("[CHECK..............Enable -> NGUI Debug Mode ................CHECK]");
            Debug.LogWarning("--------------------------------------------------------------------");
            gameObject.AddComponent<NGUIDebug>();
        }

        Global.AdMob.Init();
    }
#endregion

#region OnApplication
    /// <summary>
    /// 종료
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("OnApplicationQuit");

        Global.userDataMgr.SaveData();
        if (Global.PanMgr != null)
        {
            Global.PanMgr.SavePanSaveData();
        }
    }
    public bool PassADPause { get; set; }
    /// <summary>
    /// 백그라운드, 포그라운드
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            UnityEngine.Debug.LogFormat("go to Background.. PassADPause:{0}", PassADPause);
            // Without a PanMgr, a pause returns here, so nothing is saved and no interstitial
            // pause is recorded.
            if (Global.PanMgr == null)
                return;

            if (!PassADPause)
            {
                Global.userDataMgr.SetLastADinterstitialTimerPause();
            }

            Global.PanMgr.SavePanSaveData();
            Global.userDataMgr.SaveData();
        }
        else
        {
            UnityEngine.Debug.LogFormat("go to Foreground... PassADPause:{0}", PassADPause);
            //interstitial wait
            if (!PassADPause)
            {
                // The interstitial needs both an initialized AdMob and the pause flag kept in user
                // data.
                if (Global.AdMob.InitData && Global.userDataMgr.IsADinterstitialTimePause)
                    Global.AdMob.ShowAd(ADMob_advertisingType.interstitial);
            }
            else
            {
                PassADPause = false;
            }
        }
    }
#endregion

#region Input Update
    /// <summary>
    /// 인풋 처리
    /// </summary>
	void Update()
	{
        if (m_FpsComponent != null)
        {
            if (m_FPS && !m_FpsComponent.enabled)
            {
                m_FpsComponent.ShowFps();
            }
            if (!m_FPS && m_FpsComponent.enabled)
            {
                m_FpsComponent.HideFps();
            }
        }
        // Escape is handled only after DataMgr has finished LoadAsset, and m_bLockESC can block it
        // even then.
        if (Input.GetKeyDown(KeyCode.Escape) && Global.DataMgr.m_bIsLoad)
		{
            if (m_bLockESC)
                return;

            CMsgBox msg = Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(3), EMSG_BOX_STYLE.DECISION, null,
                delegate(bool bResult)
                {
                    if (Global.WindowMgr.WaitingWindow != null)
                    {
                        // The callback puts the waiting window back at its default depth once the
                        // dialog closes.
                        Global.WindowMgr.WaitingWindow.SetDeflutDepth();
                    }
                    if (bResult)
                    {
                        AppliactionQuit();
                    }
                });
            // Sets the waiting window one step below the dialog's depth, keeping it behind the
            // message box while the dialog is open.
            if (Global.WindowMgr.WaitingWindow != null)
            {
                Global.WindowMgr.WaitingWindow.SetDepth(msg.GetDepth() - 1);
            }
		}
	}    
    public void AppliactionQuit()
    {
        Application.Quit();
    }
#endregion

    public void StartLoadLevel(bool isViewLoadingWindow)
    {
        // Background music keeps playing only when the current map is STARTING. Sound effects
        // always stop.
        if (Global.SceneMgr.CurrentFieldID != EMAP.STARTING)
        {
            Global.SoundAction.StopBGM();
        }
        Global.SoundAction.StopSFX();

        if (isViewLoadingWindow)
        {
            Global.WindowMgr.OpenLoadingWindow(true);
        }
    }

    /// <summary>
    /// Inspector context menu items that overwrite the stored preference values.
    /// </summary>
    [ContextMenu("LanguageReset")]
    public void LanguageReset()
    {
        PlayerPrefs.SetInt("Language", -1);
    }
    [ContextMenu("AccountIDReset")]
    public void AccountIDReset()
    {
        PlayerPrefs.SetInt("AccountType", -1);
        PlayerPrefs.SetString("SocialLink", string.Empty);
    }

    public void ClearGame(string Log)
    {
        Global.WindowMgr.HideWindowAll(null);
        Global.WindowMgr.DestroyPlayGameWindow();
    }
    /// <summary>
    /// Sets IsHideLogo and IsBackLogin before clearing the game windows and changing scene. Nothing
    /// in this class sets them back.
    /// </summary>
    public void BackToLogin()
    {
        m_bIsHideLogo = true;
        m_bIsBackLogin = true;
        //lobyClean
        ClearGame("ExitSelect");
        
        //씬이동
        Global.SceneMgr.LoadLoginScene();
    }
}
