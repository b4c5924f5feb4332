using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Rewarded videos through Unity Ads (Global.unityAds).
/// </summary>
public class CUnityAdsManager
{
    private const string GameId = "YOUR_UNITY_ADS_GAME_ID";

    public void Init()
    {
        Advertisement.Initialize(GameId);
    }

    // 결과창 재시작: 끝까지 보면 보너스 블록과 함께 새 게임
    public void ShowRewardedVideoFromEndGame()
    {
        ShowRewardedVideo(delegate(bool bFinished)
        {
            Global.PanMgr.PlayGame(bFinished);
        });
    }

    // 블록 보상 도전: 끝까지 보면 두번째 오브젝트 추첨, 아니면 안내 메시지
    public void ShowRewardedVideoFromBlockReward()
    {
        ShowRewardedVideo(delegate(bool bFinished)
        {
            Global.userDataMgr.SetRewardVideoFromBlockReward(bFinished);
        });
    }

    /// <summary>
    /// Calls onResult once: true when the video was watched to the end, false when it was skipped,
    /// failed or not ready.
    /// </summary>
    public void ShowRewardedVideo(Action<bool> onResult)
    {
        if (!Advertisement.IsReady())
        {
            onResult(false);
            return;
        }

        Global.GameMgr.PassADPause = true;

        ShowOptions options = new ShowOptions();
        options.resultCallback = delegate(ShowResult result)
        {
            Global.GameMgr.PassADPause = false;
            onResult(result == ShowResult.Finished);
        };
        Advertisement.Show(options);
    }
}
