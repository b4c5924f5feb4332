/*
 * CScoreAction registers itself as Global.ScoreAction on Awake and passes its calls to a CScoreRun
 * chosen by m_RunType. The running score is kept in Global.PanMgr.Score. CScoreRunDef resets it,
 * adds points for each merged index, and at game end works out a bonus total and coins and saves
 * the best score.
 */
using UnityEngine;

public sealed class CScoreAction : MonoBehaviour
{
    public CScoreRun m_Run;
    public ESCORE_RUN_TYPE m_RunType;

    void Awake()
    {
        Global.ScoreAction = this;
        this.m_Run = CScoreRun.Create(this.m_RunType, this);
    }

    void OnDestroy()
    {
        // Clears the global reference so it does not point at a destroyed object.
        Global.ScoreAction = null;
    }

    ////// 게임이 시작할때 부릅니다.
    public void PlayGame()
    {
        this.m_Run.Init();
    }

    ////// 블럭을 추가할때 부릅니다.
    public int AddScoreFromSum(int PanNumIdex)
    {
        return this.m_Run.AddScoreFromSum(PanNumIdex);
    }

    ////// 블럭이 꽉찬후 더 이상 불록이 움직일 공간이 없을때 부릅니다.
    public bool EndGame()
    {
        return this.m_Run.EndGame();
    }
}

public abstract class CScoreRun
{
    protected CScoreAction m_ParentScoreAction;

    ////// 각 초기화 를 아래 Init 에서 합니다.
    public abstract void Init();
    public abstract int AddScoreFromSum(int PanNumIdex);
    public abstract bool EndGame();


    /// <summary>
    /// Only DEF creates a run; any other type logs a warning and returns null.
    /// </summary>
    public static CScoreRun Create(ESCORE_RUN_TYPE eType, CScoreAction Parent)
    {
        switch (eType)
        {
            case ESCORE_RUN_TYPE.DEF:
                return new CScoreRunDef(Parent);
          
        }
        Debug.LogWarning("Out of Range... ESCORE_RUN_TYPE: " + eType.ToString());
        return null;
    }
}

//      기본형
public sealed class CScoreRunDef : CScoreRun
{
    public CScoreRunDef(CScoreAction parent)
    {
        this.m_ParentScoreAction = parent;
    }

    public override void Init()
    {
        Global.PanMgr.Score = 0;
    }

    /// <summary>
    /// Turns a merged tile index into points, adds them to Global.PanMgr.Score and returns them.
    /// For example, index 4 adds 20. Indexes 0 and 1, and any index out of range, return 0 and
    /// leave the score unchanged.
    /// </summary>
    public override int AddScoreFromSum(int PanNumIdx)
    {
        int AddScore = 0;
        switch (PanNumIdx)
        {
            case 0: case 1:     // 0과 2는 합해질수 없음.
                return 0;
            case 2:             // 3
                AddScore = 5;
                break;
            case 3:             // 6
                AddScore = 10;
                break;
            case 4:             // 9
                AddScore = 20;
                break;
            case 5:             // 12
                AddScore = 40;
                break;
            case 6:             // 24
                AddScore = 80;
                break;
            case 7:             // 48
                AddScore = 160;
                break;
            case 8:             // 96
                AddScore = 320;
                break;
            case 9:             // 192
                AddScore = 640;
                break;
            case 10:            // 384;
                AddScore = 2000;
                break;
            case 11:            // 768
                AddScore = 5000;
                break;
            case 12:            // 1536
                AddScore = 10000;
                break;
            case 13:
                AddScore = 15000;
                break;
            case 14:
                AddScore = 20000;
                break;
            default:
                Debug.LogWarningFormat("out of range:{0}", PanNumIdx);
                return 0;
        }

        Global.PanMgr.Score += AddScore;
        return AddScore;
    }

    public override bool EndGame()
    {
        var panLastIdx = Global.PanMgr.GetPanLastNumTableIdx();
        var totalBonus = Global.PanMgr.GetPanScoreBonus();
        var t_Score = Global.PanMgr.Score + totalBonus;

        int rewardCoin = 0;
        // The reward coin is granted only when the last tile index is 9 or more.
        if (panLastIdx >= 9)
        {
            rewardCoin += GlobalValue.DefRewardCoin;
        }

        // coin point
        int coinPoint = (int)(totalBonus * 0.005f);
        // The bonus share is truncated. A bonus of 1000 gives 5 coins, while 199 gives 0.995,
        // which becomes 0.
        int getCoin = (rewardCoin + coinPoint);

        var win = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.WINDOW_ID_PLAY_GAME);
        if (win != null)
        {
            win.UpdateDataResultScore(Global.PanMgr.Score, totalBonus, t_Score, getCoin);
        }

        Global.userDataMgr.userSaveData.Coin += getCoin;

        // Coins are added whether or not the result window is open. The return value is whatever
        // SetBestScore reports for the final total.
        return Global.userDataMgr.userSaveData.SetBestScore(t_Score);
    }
}
