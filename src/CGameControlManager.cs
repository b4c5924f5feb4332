/*
 * Persistent MonoBehaviour, registered as Global.GameControlMgr, that moves the game into the
 * battle scene and shows the bottom banner ad.
 */
using System.Collections;
using UnityEngine;

public class CGameControlManager : MonoBehaviour
{
    public int BattleFieldIndex { get; set; }

    public EEDITOR_MODE EditorMode;
    /// <summary>
    /// Tests flags bit by bit, so it returns true when mode shares any set bit with EditorMode.
    /// </summary>
    public bool IsEditorMode(EEDITOR_MODE mode)
    {
        if ((EditorMode & mode) != 0)
            return true;
        else
            return false;
    }

    void Awake()
    {
        Global.GameControlMgr = this;
        DontDestroyOnLoad(this);
    }

    public void LoadPlay()
    {
        // Runs after the scene has loaded: the window manager enters the map, the login window is
        // removed, the banner and play window are shown, and the game starts last.
        Global.SceneMgr.LoadLevel_Scene(EMAP.PLAY_BATTLE, false, () =>
        {
            Global.WindowMgr.AnsEnterMap();
            DestroyLoginWindow();

            //광고 표시(배너 하단)
            Global.AdMob.ShowAd(ADMob_advertisingType.banner_bottom);

            Global.WindowMgr.ShowPlayGameWindow();            

            Global.PanMgr.LoadAndPlayGame();
        });
    }

    private void DestroyLoginWindow()
    {
        if (Global.WindowMgr.LoginWindowN != null)
        {
            Destroy(Global.WindowMgr.LoginWindowN.gameObject);
            Global.WindowMgr.LoginWindowN = null;
        }
    }

    /// <summary>
    /// 광고 표시(배너 하단)
    /// </summary>
    public void WaitADBannerBottom()
    {
        // Stopping by name first means repeated calls restart the one-second wait rather than
        // queue several banner requests.
        StopCoroutine("Co_WaitForADBannerBottom");
        StartCoroutine("Co_WaitForADBannerBottom");
    }
    IEnumerator Co_WaitForADBannerBottom()
    {
        yield return new WaitForSeconds(1.0f);
        Global.AdMob.ShowAd(ADMob_advertisingType.banner_bottom);
    }
}
