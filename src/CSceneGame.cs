/*
 * Logic for game scenes: once the level has loaded it plays the waiting window, preloads
 * decoration pool objects for the selected theme on the battle map only, and then reports the map
 * complete to the scene manager.
 */
using UnityEngine;

public class CSceneGame : CSceneBase
{
    public CSceneGame()
    {

    }

    public override void Init()
    {
        base.Init();
    }

    public override void CompleteLoadLevel()
    {
        base.CompleteLoadLevel();
        
        Global.WindowMgr.WaitingWindow.Play();
        InitPreloadDynamicPoolMgr();
    }

    private void InitPreloadDynamicPoolMgr()
    {
        if(Global.SceneMgr.CurrentFieldID == EMAP.PLAY_BATTLE)
        {
            Global.DynamicPoolMgr.PreloadFromDeco(Global.userDataMgr.userSaveData.SelectThemaIdx);
            CompletePreload();
            
            return;
        }
        CompletePreload();
    }

    private void CompletePreload()
    {              
        Global.SceneMgr.CompleteMapInformation();
    }
}
