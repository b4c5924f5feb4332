/*
 * Logic for the login scene: after loading it unloads unused assets, stops the waiting window,
 * passes false to OpenLoadingWindow and places the LoginWindow prefab under the main UI root.
 */
using UnityEngine;

public class CSceneLogin : CSceneBase
{
    public CSceneLogin()
    {
    }

    public override void Init()
    {        
    }

    #region Life Cycle

    public override void CompleteLoadLevel()
    {
        base.CompleteLoadLevel();
        Resources.UnloadUnusedAssets();
        
        Global.WindowMgr.WaitingWindow.Stop();
        Global.WindowMgr.OpenLoadingWindow(false);

        CreateLoginWindow();
    }

    void CreateLoginWindow()
    {
        // If either root is missing, the window is skipped without any log.
        if (!Global.WindowMgr.Win_Root)
        {
            return;
        }

        if (!Global.WindowMgr.Win_Root.m_MainUIRoot)
        {
            return;
        }

        Object resource = Global.ResMgr.Load(ERESOURCE_PATH.PREFAB_WINDOW_COMMON, "LoginWindow");
        if (resource != null)
        {
            NGUITools.AddChild(Global.WindowMgr.Win_Root.m_MainUIRoot, resource as GameObject);
        }
    }
    #endregion
}
