/// <summary>
/// Static holder of the game's managers. The plain managers are created by the initializers
/// below; the MonoBehaviour managers register themselves here in their Awake.
/// </summary>
public static class Global
{
    public static CWindowManager WindowMgr = new CWindowManager();
    public static CDataManager DataMgr = new CDataManager();
    public static UserDataManager userDataMgr = new UserDataManager();
    public static CGameServiceManager GameServiceMgr = new CGameServiceManager();
    public static AdMobManager AdMob = new AdMobManager();
    public static CResourceManager ResMgr = new CResourceManager();
    public static CUnityAdsManager unityAds = new CUnityAdsManager();
    public static CFireBaseManager FireBaseMgr = new CFireBaseManager();
    public static IAPManager IAPMgr = new IAPManager();

    public static CGameManager GameMgr;
    public static CSceneManager SceneMgr;
    public static CSoundAction SoundAction;
    public static CScoreAction ScoreAction;
    public static CPanManager PanMgr;
    public static CCloudServiceManager CloudServiceMgr;
    public static CGameControlManager GameControlMgr;
    public static CShaderManager ShaderManager;
    public static CPoolManager PoolMgr;
    public static DynamicPoolManager DynamicPoolMgr;

    public static bool IsLoading;
}
