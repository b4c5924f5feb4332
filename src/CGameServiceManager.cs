/*
 * Wraps the native plugin's game services for sign-in, achievements and leaderboards. Signin,
 * SignOut and LoadAndCheckAchievments set Global.GameMgr.PassADPause before the native call and
 * clear it in the callback; the two Show methods only clear it. LoadAndCheckAchievments and
 * CheckLeaderboard read Global.userDataMgr.userSaveData and report progress the local save already
 * earns; the cloud manager calls both after its first sync. UnlockAchievment and ReportLeaderboard
 * return early when the local user is not signed in.
 */
using UnityEngine;

using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Demo;
using VoxelBusters.Utility;

public class CGameServiceManager {

    public bool isAvailable {
        get {
            return NPBinding.GameServices.IsAvailable();
        }
    }

    public bool IsAuthenticated {
        get { return NPBinding.GameServices.LocalUser.IsAuthenticated; }
    }

    public string UserName {
        get { return NPBinding.GameServices.LocalUser.Name; }
    }

#region

    public void Signin(System.Action<bool, string> callback) {

        // Raised for the length of the native sign-in and lowered in its callback, whether sign-in
        // succeeds or fails.
        Global.GameMgr.PassADPause = true;

        NPBinding.GameServices.LocalUser.Authenticate((bool _success, string _error) => {
            if (_success) {
                // The signed-in name is copied into GlobalValue only on success.
                GlobalValue.GameServiceUserName = NPBinding.GameServices.LocalUser.Name;
            }

            Global.GameMgr.PassADPause = false;

            // 성공, 실패 콜백
            callback(_success, _error);
        });
    }
#endregion

    public void SignOut(System.Action<bool, string> callback) {

        Global.GameMgr.PassADPause = true;

        NPBinding.GameServices.LocalUser.SignOut((bool _success, string _error) => {
            Global.GameMgr.PassADPause = false;
            // 성공, 실패 콜백
            callback(_success, _error);
        });
    }

    // 업적 달성 하기
    public void UnlockAchievment(int themaPageIdx) {

        if (IsAuthenticated == false) {
            return;
        }

        // 테마(1 ~12)
        string globalID = string.Format("ThemaMission{0}Clear", (themaPageIdx+1));

        // Reports 100 percent, so one call completes the achievement; the result callback is
        // empty.
        double percent = 100d; // 지정한 값 이상이 되면 달성

        NPBinding.GameServices.ReportProgressWithGlobalID(globalID, percent, (bool _status, string _error) => {
        });
    }

    /// <summary>
    /// Reverses the ID format built in UnlockAchievment. Any other ID returns -1.
    /// </summary>
    public int GetConvertToThemaPageIdx(string AchievementGlobalId) {
        if (AchievementGlobalId == "ThemaMission1Clear") return 0;
        if (AchievementGlobalId == "ThemaMission2Clear") return 1;
        if (AchievementGlobalId == "ThemaMission3Clear") return 2;
        if (AchievementGlobalId == "ThemaMission4Clear") return 3;
        if (AchievementGlobalId == "ThemaMission5Clear") return 4;
        if (AchievementGlobalId == "ThemaMission6Clear") return 5;
        if (AchievementGlobalId == "ThemaMission7Clear") return 6;
        if (AchievementGlobalId == "ThemaMission8Clear") return 7;
        if (AchievementGlobalId == "ThemaMission9Clear") return 8;
        if (AchievementGlobalId == "ThemaMission10Clear") return 9;
        if (AchievementGlobalId == "ThemaMission11Clear") return 10;
        if (AchievementGlobalId == "ThemaMission12Clear") return 11;
        return -1;
    }

    // 업적 보 기
    public void ShowAchievmentsUI() {
        // Clears the flag when the UI closes; a non-empty error is shown in an OK box.
        NPBinding.GameServices.ShowAchievementsUI((string _error) => {
            Global.GameMgr.PassADPause = false;
            if (string.IsNullOrEmpty(_error) == false) {
                Global.WindowMgr.CreateMsgBox(_error, EMSG_BOX_STYLE.EMSGBOX_STYLE_OK);
            }
        });
    }

    // 업적 정보 가져오기
    public void LoadAndCheckAchievments() {
        Global.GameMgr.PassADPause = true;

        NPBinding.GameServices.LoadAchievements((Achievement[] _achievements, string _error) => {
            Global.GameMgr.PassADPause = false;

            // 조건에 맞는 업적을 달성하기. 이미 달성한 업적은 건너뜀.
            if (_achievements != null) {
                int newCount = _achievements.Length;
                for (int i = 0; i < newCount; i++) {
                    // Achievements already completed are skipped so they are not reported again.
                    if (_achievements[i].Completed == false) {

                        int themaPageIdx = GetConvertToThemaPageIdx(_achievements[i].GlobalIdentifier);

                        // 해당 테마 페이지가 열려있는지 확인
                        if (Global.userDataMgr.userSaveData.OpenThemaPage.ContainsKey(themaPageIdx)) {
                            // 첫 오픈 테마는 3단계 해금시 클리어 업적 달성
                            if (themaPageIdx == 0) { 
                                // Page 0 needs a stored value of at least 2, while every other
                                // page only needs to be open.
                                if (Global.userDataMgr.userSaveData.OpenThemaPage[themaPageIdx] >= 2) { // 2이상이면 3단이 오픈된것이다.
                                    UnlockAchievment(themaPageIdx);
                                }
                            } else {
                                UnlockAchievment(themaPageIdx);
                            }
                        } // end if contains
                    } // end if Completed
                } // end for _achievements.Length
            }
        });
    }

    #region

    public enum LeaderBoardGlobalID {
        ScoreRanking,
        StageRanking,
        ThemaMissionScoreRanking
    }

    /// <summary>
    /// Each of the three boards is reported only when its value has moved past its starting value.
    /// </summary>
    public void CheckLeaderboard() {

        // 1. 최고 점수
        var itr = Global.userDataMgr.userSaveData.BestScores.GetEnumerator();
        int maxScore = 0;
        while (itr.MoveNext()) {
            if (itr.Current.Value > maxScore) {
                maxScore = itr.Current.Value;
            }
        }
        if (maxScore != 0) {
            ReportLeaderboard(LeaderBoardGlobalID.ScoreRanking, maxScore);
        }

        // 2. 스테이지
        if (Global.userDataMgr.userSaveData.ClearStage != 1u) { 
            ReportLeaderboard(LeaderBoardGlobalID.StageRanking, Global.userDataMgr.userSaveData.ClearStage);
        }

        // 3. 테마점수
        if (Global.userDataMgr.userSaveData.BestTotalThemaMissionScore != 0) { 
            ReportLeaderboard(LeaderBoardGlobalID.ThemaMissionScoreRanking, Global.userDataMgr.userSaveData.BestTotalThemaMissionScore);
        }
    }

    public void ReportLeaderboard(LeaderBoardGlobalID id, long score) {

        if (IsAuthenticated == false) {
            return;
        }

        // The enum name is used as the global ID, so ScoreRanking reports to the ScoreRanking
        // board. The result is only logged.
        NPBinding.GameServices.ReportScoreWithGlobalID(id.ToString(), score, (bool _success, string _error) => {
            if (_success) {
                Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} finished successfully.", id.ToString()));
                Debug.Log(string.Format("New score= {0}.", score));
            } else {
                Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} failed.", id.ToString()));
                Debug.Log(string.Format("Error= {0}.", _error.GetPrintableString()));
            }
        });
    }

    public void ShowLeaderBoard(LeaderBoardGlobalID id) {
        // Opens the all-time view of the chosen board and clears the flag when it closes.
        NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(id.ToString(), eLeaderboardTimeScope.ALL_TIME, (string _error) => {
            Global.GameMgr.PassADPause = false;
        });
    }
#endregion
}
