/*
 * Holds the player's progress, coins, items, theme boards and ad cooldowns in one serializable
 * object, and moves it between memory, PlayerPrefs and cloud storage as Base64 BinaryFormatter
 * bytes. UserDataManager owns one UserSaveData and one UserSaveDataThemaStep. LoadData must run
 * before most other members, since they dereference those fields. Game code changes the save
 * through UserSaveData methods, which also report leaderboards, achievements and analytics events
 * and open message boxes. It then calls SaveData to write both objects locally and hand the same
 * strings to the cloud manager, while RevertCloudData reads the cloud copies back through
 * SaveDataBinder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// BinaryFormatter writes every field of this class, private SaveTime included, so adding, renaming
/// or retyping a field changes the stored format that LoadData and RevertCloudData read back.
/// </summary>
[System.Serializable]
public class UserSaveData
{
    private string SaveTime;

    /// <summary>
    /// Set from SAVE_DATA_VERSION when constructed; a deserialized save keeps the value it was
    /// written with, because the formatter does not run field initializers.
    /// </summary>
    public float Version = SAVE_DATA_VERSION;


    /// <summary>
    /// Best score per theme index; the key is SelectThemaIdx at the moment SetBestScore runs.
    /// </summary>
    public Dictionary<int, int> BestScores = new Dictionary<int, int>();
    public int Coin;
    public int SelectThemaPanPageIdx = 0;



    /// <summary>
    /// Built with ItemTypeComparer; the dictionary serializes its comparer, so that type must stay
    /// serializable and listed in SaveDataBinder.
    /// </summary>
    public Dictionary<EITEM_TYPE, int> Items = new Dictionary<EITEM_TYPE, int>(new ItemTypeComparer());

    /// <summary>
    /// Each list has GlobalValue.ThemaMissionObjectMax slots holding -1 when empty;
    /// CheckClearThemaPan reads it by page index.
    /// </summary>
    public Dictionary<int, List<int>> ThemaPans = new Dictionary<int, List<int>>();  
    // Key : themaPanMaster, Value : themaObject
    public Dictionary<int, Dictionary<int, int>> Inventory = new Dictionary<int, Dictionary<int, int>>(); 
    // Key1 : themaControl(Idx), Key2 : themaObject Value2 : 획득갯수

    // Thema 판의 Page오픈, List의 Key : PanIdx, Value : Page

    public Dictionary<int, int> OpenThemaPage = new Dictionary<int, int>(); // 0 : Lock, 1: Play , 2: Play3, 3: Play3(Clear)

    /// <summary>
    /// ClearData and InitFirstData reset this to 1, not 0.
    /// </summary>
    public uint ClearStage;
    private static readonly float SAVE_DATA_VERSION = 0.1f;

    /// <summary>
    /// Distinct object ids collected per theme index; CheckCollectThemaObject grants the theme
    /// reward when a list reaches ThemaMissionObjectMax entries.
    /// </summary>
    public Dictionary<int, List<int>> CollectThemaObject = new Dictionary<int, List<int>>();
    public 	int	BestTotalThemaMissionScore = 0;





    /// <summary>
    /// Leaves only the field-initializer defaults with empty collections; a brand-new player also
    /// needs InitFirstData.
    /// </summary>
    public UserSaveData()
    {
        
    }
    
    public void SaveDateTime()
    {
        SaveTime = System.DateTime.Now.ToString();
    }
    /// <summary>
    /// Parses with the current culture; SaveTime is empty after ClearData until the next
    /// SaveDateTime, and Parse of an empty string throws, so call this only after a save.
    /// </summary>
    public DateTime GetSaveDateTime()
    {
        return System.DateTime.Parse(SaveTime);
    }

    public int SelectThemaIdx = 0;

    /// <summary>
    /// Ad deadlines stored as DateTime strings; UserDataManager writes them and parses them back in
    /// LoadData.
    /// </summary>
    public string ADinterstitialTime;
    public string ADinterstitialTimePause;
    public string ADrewardVideoTime;
    public int ADrewardViedoPlayCount;


    /// <summary>
    /// Repairs a just-deserialized save: fields the stored bytes did not contain come back null
    /// because BinaryFormatter skips constructors and initializers, so each checked collection is
    /// rebuilt empty, and a rebuilt ThemaPans gets the slot 0 board.
    /// </summary>
    public void LoadCheckData()
    {
        if (null == Items)
        {
            Items = new Dictionary<EITEM_TYPE, int>(new ItemTypeComparer());
        }
        if (null == ThemaPans)
        {
            ThemaPans = new Dictionary<int, List<int>>();
            ThemaPans.Add(0, GetEmptyListThemaMissionObject());
        }
        if (null == Inventory)
        {
            Inventory = new Dictionary<int, Dictionary<int, int>>();
        }
        if( null == OpenThemaPage )
        {
            OpenThemaPage = new Dictionary<int, int>();
        }
        if (null == CollectThemaObject)
        {
            CollectThemaObject = new Dictionary<int, List<int>>();
        }
       
    }

    /// <summary>
    /// Resets progress to a new player's state in place, keeping the same dictionary instances and
    /// Items' comparer; clearing before each Add avoids the duplicate-key exception Add would
    /// throw.
    /// </summary>
    public void ClearData()
    {
        SaveTime = string.Empty;

        Coin = 0;
        BestTotalThemaMissionScore = 0;

        SelectThemaIdx = 0;
        SelectThemaPanPageIdx = 0;
        ClearStage = 1;

        BestScores.Clear();

        Items.Clear();
        Items.Add(EITEM_TYPE.UNDO, 5);
        Items.Add(EITEM_TYPE.UPGRADE, 5);
        Items.Add(EITEM_TYPE.CHANGE, 5);

        ThemaPans.Clear();
        ThemaPans.Add(0, GetEmptyListThemaMissionObject());   // Pan idx : 0 means Stage. this open of couse

        OpenThemaPage.Clear();
        OpenThemaPage.Add(0, 1);   // Page idx : 0 means Stage. this open of couse

        Inventory.Clear();
        CollectThemaObject.Clear();
    }


    /// <summary>
    /// Same starting values as ClearData but adds without clearing, so call it only on a freshly
    /// constructed object; a second call throws on a duplicate item key or key 0. SaveTime stays
    /// null here.
    /// </summary>
    public void InitFirstData()
    {
        Coin = 0;
		BestTotalThemaMissionScore = 0;

        SelectThemaIdx = 0;
        SelectThemaPanPageIdx = 0;
        ClearStage = 1;

        Items.Add(EITEM_TYPE.UNDO, 5);
        Items.Add(EITEM_TYPE.UPGRADE, 5);
        Items.Add(EITEM_TYPE.CHANGE, 5);

        ThemaPans.Add(0, GetEmptyListThemaMissionObject());   // Pan idx : 0 means Stage. this open of couse
        // Page 0 starts at state 1 (Play); other pages enter at 0 through CheckOpenThemaPanAndPage
        // or CheckClearThemaPan.
        OpenThemaPage.Add(0, 1);
    }

    /// <summary>
    /// Creates an empty board and a locked (0) page state for a theme index only when absent, so
    /// repeated calls leave existing progress untouched.
    /// </summary>
    public void CheckOpenThemaPanAndPage(int ThemaIdx )
    {
        if (ThemaPans.ContainsKey(ThemaIdx) == false)
        {
            ThemaPans.Add(ThemaIdx, GetEmptyListThemaMissionObject());
        }

        if( OpenThemaPage.ContainsKey( ThemaIdx ) == false )
        {
            OpenThemaPage.Add(ThemaIdx, 0);
        }

    }



    /// <summary>
    /// Builds one board of ThemaMissionObjectMax slots all set to -1, the empty marker; with a max
    /// of 3 it returns [-1, -1, -1].
    /// </summary>
    private List<int> GetEmptyListThemaMissionObject()
    {
        List<int> newlist = new List<int>(GlobalValue.ThemaMissionObjectMax);
        for( int i = 0; i < GlobalValue.ThemaMissionObjectMax; ++i )
        {
            newlist.Add(-1);
        }

        return newlist;
    }





    /// <summary>
    /// Keeps the highest total and reports only a strict improvement to the leaderboard; an equal
    /// score returns false without reporting.
    /// </summary>
    public bool UpdateTotalBestThemaMissionScore( int Score )
    {
        if( BestTotalThemaMissionScore < Score )
        {
            BestTotalThemaMissionScore = Score;
            Global.GameServiceMgr.ReportLeaderboard(CGameServiceManager.LeaderBoardGlobalID.ThemaMissionScoreRanking, BestTotalThemaMissionScore);

            return true;
        }
        return false;
    }




    /// <summary>
    /// Returns -1 when the selected theme has no best yet; the Count check gives the same result
    /// sooner for an empty dictionary.
    /// </summary>
    public int GetBestScore()
    {
        if (BestScores.Count == 0)
            return -1;

        if (BestScores.ContainsKey(SelectThemaIdx))
        {
            return BestScores[SelectThemaIdx];
        }
        else
        {
            return -1;// INVALID_VALUE;
        }
    }
    /// <summary>
    /// The leaderboard check runs first, against the scores stored before this one. Example: with
    /// 500 stored for the selected theme, Score 500 returns false and 501 replaces it and returns
    /// true; a theme with no entry always stores and returns true.
    /// </summary>
    public bool SetBestScore(int Score)
    {
        CheckGPGBestScore(Score);
        if (BestScores.ContainsKey(SelectThemaIdx))
        {
            if(BestScores[SelectThemaIdx] < Score)
            {
                BestScores[SelectThemaIdx] = Score;
                return true;
            }
            return false;
        }
        else
        {
            BestScores.Add(SelectThemaIdx, Score);
            return true;
        }
    }
    /// <summary>
    /// Reports Score to the global ranking only if no theme's stored best exceeds it, so a tie with
    /// the highest also reports; with bests {0: 800, 1: 300}, 500 is not reported and 800 is.
    /// </summary>
    private void CheckGPGBestScore(int Score)
    {
        bool BestScore = true;
        var e = BestScores.GetEnumerator();
        while (e.MoveNext())
        {
            if (e.Current.Value > Score)
                BestScore = false;
        }
        if (BestScore)
        {
            Global.GameServiceMgr.ReportLeaderboard(CGameServiceManager.LeaderBoardGlobalID.ScoreRanking, Score);
        }
    }
    /// <summary>
    /// Counts copies of an object per theme: the first acquisition stores 1 and each later one adds
    /// 1, creating the theme's inner dictionary on demand.
    /// </summary>
    public void AddThemaObject(int ThemaIdx, int ThemaObjectId)
    {
        if (Inventory.ContainsKey(ThemaIdx) == false)
        {
            Inventory.Add(ThemaIdx, new Dictionary<int, int>());
        }

        if( Inventory[ThemaIdx].ContainsKey(ThemaObjectId) == true )
        {
            int Count = Inventory[ThemaIdx][ThemaObjectId];
            Count++;
            Inventory[ThemaIdx][ThemaObjectId] = Count; 
        }
        else
        {
            Inventory[ThemaIdx].Add(ThemaObjectId, 1); // 처음 획득하면 1 증가
        }
    }



    /// <summary>
    /// Evaluates a page's board and advances its state (0 locked, 1 play, 2 play3, 3 three-star
    /// clear). Returns true when every slot reaches its one-star threshold; it then makes sure the
    /// next page has a board and a state, opens its theme step, and offers the three-star reward
    /// once.
    /// </summary>
    public bool CheckClearThemaPan(int ThemaPageIdx )
    {
        int NextPageIdx = ThemaPageIdx + 1;

        // The last page has no next page, so it returns false before any star check; with a page
        // max of 5, index 4 never clears here.
        if( NextPageIdx >= Global.DataMgr.GetThemaPageMax() )
        {
            return false;
        }           

        // 이미 완료 했으면 return
        if (OpenThemaPage.ContainsKey(ThemaPageIdx) == true && OpenThemaPage[ThemaPageIdx] == 3 )
            return false;

        SThemaPage? ThemaPage = Global.DataMgr.GetThemaPage(ThemaPageIdx);

        // This is the first pan object id of the page; slot i is judged against pan object
        // ThemaPanObjectId + i, so with 20 and slot 2 it reads pan object 22.
        int ThemaPanPageIdx = ThemaPage.Value.ThemaPanObjectId;

        // Needs an existing board for this page, since the indexer throws KeyNotFoundException
        // when the key is absent; CheckOpenThemaPanAndPage or an earlier clear creates it.
        List<int> ThemaObject = ThemaPans[ThemaPageIdx];

        int OneStarCount = 0;
        int Star3Count = 0;
        for ( int i = 0; i < ThemaObject.Count; ++i )
        {
            if(ThemaObject[i] == -1 )
            {
                // Any empty slot means the board is incomplete, so nothing is counted or changed.
                return false;
            }

            // 1,3 별 체크
            var PanObject = Global.DataMgr.GetThemaPanObject(ThemaPanPageIdx + i);
            var Obj = Global.DataMgr.GetThemaObject(ThemaObject[i]);

            // Thresholds are inclusive: an object point equal to Star1 or Star3 counts.
            if( PanObject.Value.Star1 <= Obj.Value.Point )
            {
                OneStarCount++;
            }
            if( PanObject.Value.Star3 <= Obj.Value.Point )
            {
                Star3Count++;
            }


        }


        // All slots must pass; comparing the count with ThemaMissionObjectMax relies on the board
        // holding that many slots, as GetEmptyListThemaMissionObject creates it.
        if (OneStarCount >= GlobalValue.ThemaMissionObjectMax)
        {
            bool ChangePage = false;
            // The first-clear branch runs only from the entry state, 0 for normal pages or 1 for
            // page 0, which starts open. Page 0 moves to 2 and others to 1, so the achievement,
            // event and message fire once.
            if ((OpenThemaPage[ThemaPageIdx] == 0 || (ThemaPageIdx == 0 && OpenThemaPage[ThemaPageIdx] == 1)))
            {
                if (ThemaPageIdx == 0)
                {
                    OpenThemaPage[ThemaPageIdx] = 2;
                }
                else
                {
                    OpenThemaPage[ThemaPageIdx] = 1;
                }
                ChangePage = true;
                Global.GameServiceMgr.UnlockAchievment(ThemaPageIdx);

                Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.ThemaMissionClear, ThemaPageIdx + 1 );//+1  idx 0 is default

                Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(503), EMSG_BOX_STYLE.OK_ONLY, null, null);
			}

            // The next page's board and state are added only when missing, so clearing again never
            // wipes progress on the next page.
            if( ThemaPans.ContainsKey(NextPageIdx) == false )
            {
                // return new; 새로 만들어서 준다       
                ThemaPans.Add(NextPageIdx, GetEmptyListThemaMissionObject());
            }

            if( OpenThemaPage.ContainsKey(NextPageIdx) == false )
            {
                OpenThemaPage.Add(NextPageIdx, 0);


                // The theme window is refreshed here when a new page opens, and again below if
                // this page's state changed.
                CThemaWindow win = Global.WindowMgr.GetActiveWindow<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW);
                if(win != null)
                {
                    win.UpdateDataCell();
                }                
            }



            // Theme steps are added only for indexes 1 to MaxThema-1; index 0 is skipped.
            if (NextPageIdx > 0 && NextPageIdx < GlobalValue.MaxThema && Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep.ContainsKey(NextPageIdx) == false)
            {
                Global.userDataMgr.userSaveDataThemaStep.AddNextThemaStep(NextPageIdx);
            }


            // Runs once per page: after the state becomes 3, the early return above stops later
            // calls. The reward is granted inside the message box callback, whatever its bool
            // argument.
            if ( Star3Count >= GlobalValue.ThemaMissionObjectMax && OpenThemaPage[ThemaPageIdx] != 3)
            {
                OpenThemaPage[ThemaPageIdx] = 3;
                ChangePage = true;


                string message = string.Format(Global.DataMgr.GetInterFaceText(502), ThemaPageIdx + 1);
                string OkMessage = Global.DataMgr.GetInterFaceText(2);
                Global.WindowMgr.CreateMsgBoxPoint(message,OkMessage, ThemaPage.Value.RewardId, 
                    (bool ok) =>
                    {
                        // Goes through Global.userDataMgr.userSaveData rather than this instance,
                        // and the refresh expects the play game window to be active.
                        EUPDATE_UI_TYPE UpdateTypeUI = Global.userDataMgr.userSaveData.AddRewardItem(ThemaPage.Value.RewardId);
                        switch (UpdateTypeUI)
                        {
                            case EUPDATE_UI_TYPE.UpDataCoin: Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME_WINDOW).UpdateDataCoin(); break;
                            case EUPDATE_UI_TYPE.UpDataItem: Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME_WINDOW).UpdateItemCount(); break;
                        }
                    });

                Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.ThemaMissionClear3Star, ThemaPageIdx + 1); //+1  idx 0 is default
            }
            


            if (ChangePage)
            {
                CThemaWindow win = Global.WindowMgr.GetActiveWindow<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW);
                if (win != null)
                {
                    win.UpdateDataCell();
                }
            }
            return true;
        }

        return false;
    }


    // 완료된 인벤토리 보관
    public bool CheckCollectThemaObject(int themaIdx, int themaObjId)
    {
        // Records a distinct collected object per theme and returns true only on the addition that
        // brings the list to exactly ThemaMissionObjectMax; duplicates return false before the
        // count check, so the reward fires once per theme.
        if( CollectThemaObject.ContainsKey(themaIdx) == false)
        {
            CollectThemaObject.Add(themaIdx, new List<int>());
        }

        if (CollectThemaObject[themaIdx].Contains(themaObjId))
            return false;

        CollectThemaObject[themaIdx].Add(themaObjId);

        if( CollectThemaObject[themaIdx].Count == GlobalValue.ThemaMissionObjectMax )
        {
            // Full-collection reward ids follow the theme index: theme 2 uses reward 12.
            int RewardId = 10 + themaIdx;
            // Refreshes an open mission window before the reward box appears; the reward itself is
            // granted in the box callback.
            CThemaMissionWindow win = Global.WindowMgr.GetActiveWindow<CThemaMissionWindow>(EWINDOW_ID.WINDOW_ID_THEMA_MISSION);
            if( null != win )
            {
                win.LoadThemaPan(true);
            }

            string message = string.Format(Global.DataMgr.GetInterFaceText(501), themaIdx + 1);
            string OkMessage = Global.DataMgr.GetInterFaceText(2);

            Global.WindowMgr.CreateMsgBoxPoint(message, OkMessage,RewardId, 
                (bool ok) =>
                {
                    EUPDATE_UI_TYPE UpdateTypeUI = Global.userDataMgr.userSaveData.AddRewardItem(RewardId);

                    switch( UpdateTypeUI )
                    {
                        case EUPDATE_UI_TYPE.UpDataCoin: Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME_WINDOW).UpdateDataCoin(); break;
                        case EUPDATE_UI_TYPE.UpDataItem: Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME_WINDOW).UpdateItemCount(); break;
                    }
                    
                });          

            return true;
        }

        return false;
    }


    public bool IsThemaObjectId(int themaIdx , int themaObjId )
    {
        // True only if CheckCollectThemaObject recorded the object for that theme; an unseen theme
        // returns false without creating an entry.
        if (CollectThemaObject.ContainsKey(themaIdx))
        {
            return CollectThemaObject[themaIdx].Contains(themaObjId);
        }

        return false;

    }


    /// <summary>
    /// Applies a reward from the data table and tells the caller which UI to refresh: COIN adds
    /// Count coins, ITEM adds Count to the item whose type is stored in Value, and an unknown id or
    /// type changes nothing and returns None.
    /// </summary>
    public EUPDATE_UI_TYPE AddRewardItem(int rewardId)
    {
        SReward? Reward = Global.DataMgr.GetReward(rewardId);
        if( Reward == null )
        {
            Debug.LogWarning("reward == null");
            return EUPDATE_UI_TYPE.None;
        }

        switch( (EPOINT_TYPE)Reward.Value.Type )
        {
            case EPOINT_TYPE.COIN:
                Coin += Reward.Value.Count;
                return EUPDATE_UI_TYPE.UpDataCoin;

            case EPOINT_TYPE.ITEM:
                EITEM_TYPE Type = (EITEM_TYPE)Reward.Value.Value;
                if( Items.ContainsKey( Type ) )
                {
                    Items[Type] += Reward.Value.Count;
                }
                else
                {
                    Items.Add(Type, Reward.Value.Count);
                }
                return EUPDATE_UI_TYPE.UpDataItem;

            default :
                Debug.LogErrorFormat("out of range {0}", Reward.Value.Type);
                return EUPDATE_UI_TYPE.None;
        }
    }


    public void AddCoin(int AddCoin)
    {
        Coin += AddCoin;
    }

    /// <summary>
    /// Refuses rather than going negative: with 30 coins, SubCoin(50) returns false and leaves 30,
    /// while SubCoin(30) leaves 0.
    /// </summary>
    public bool SubCoin(int SubCoin)
    {
        if (Coin >= SubCoin)
        {
            Coin -= SubCoin;
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Creates the entry when the type is absent, otherwise adds to the existing count.
    /// </summary>
    public void AddItem(EITEM_TYPE type, int AddCount)
    {
        if (Items.ContainsKey(type))
        {
            Items[type] += AddCount;
        }
        else
        {
            Items.Add(type, AddCount);
        }

    }

    // =============================================================
    // 세계의대조각사용불가 문제해결.
    // =============================================================
    // 패킷오류 문제로 IEqualityComparer 오버라이딩 함수 추가 
    // IL2CPP 시스템에서 DicItem.ContainsKey(itemType)에 경우 원인 불명의  미해결 문제가 있다. 
    // =============================================================
    [System.Serializable]
    class ItemTypeComparer : IEqualityComparer<EITEM_TYPE>
    {
        bool IEqualityComparer<EITEM_TYPE>.Equals(EITEM_TYPE x, EITEM_TYPE y)
        {
            return x == y;
        }


        /// <summary>
        /// Hashes by the enum's integer value, consistent with equality on that value.
        /// </summary>
        int IEqualityComparer<EITEM_TYPE>.GetHashCode(EITEM_TYPE obj)
        {
            return (int)obj;
        }
    }

    /// <summary>
    /// Lets the formatter build only the types that the two saves hold, for data read from the
    /// cloud; any other type throws, and the caller's catch drops that value.
    /// </summary>
    public sealed class SaveDataBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// Exact Type objects the two save graphs contain, including the KeyValuePair and default
        /// comparer types that dictionaries write; a new field type must be added here, or cloud
        /// loads containing it throw.
        /// </summary>
        static readonly HashSet<Type> s_Allowed = new HashSet<Type>
        {
            typeof(UserSaveData), typeof(UserSaveDataThemaStep), typeof(ItemTypeComparer), typeof(EITEM_TYPE),
            typeof(List<int>), typeof(Dictionary<int, int>), typeof(Dictionary<EITEM_TYPE, int>),
            typeof(Dictionary<int, List<int>>), typeof(Dictionary<int, Dictionary<int, int>>),
            typeof(KeyValuePair<int, int>), typeof(KeyValuePair<EITEM_TYPE, int>),
            typeof(KeyValuePair<int, List<int>>), typeof(KeyValuePair<int, Dictionary<int, int>>),
            EqualityComparer<int>.Default.GetType(), EqualityComparer<EITEM_TYPE>.Default.GetType(),
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Resolves the name the stream records and rejects any type outside the set, including
            // names that fail to resolve.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && s_Allowed.Contains(type))
                return type;
            throw new System.Runtime.Serialization.SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}


/// <summary>
/// Owns the live save objects and the ad cooldown deadlines; the Last_* deadlines live only in
/// memory and are restored from the save strings in LoadData.
/// </summary>
public class UserDataManager
{
    public static readonly string SaveKeyName = "UserSaveData";
    public static readonly string SaveKeyNameCloud = "UserSaveDataCloud";

    public static readonly string SaveKeyNameThemaStep = "ThemaStep";
    public static readonly string SaveKeyNameThemaStepCloud = "ThemaStepCloud";

    private UserSaveData mUserSaveData;
    private UserSaveDataThemaStep mUserSaveDataThemaStep;


    private CMsgBoxBlockReward mMsgBoxBlockReward = null;


    /// <summary>
    /// Cooldowns in seconds: interstitial 120, interstitial on pause 180, reward video 180.
    /// </summary>
    public readonly float ADinterstitialLimitTime = 120.0f;
    public readonly float ADinterstitialLimitTimePause = 180.0f;
    public readonly float ADrewardVideoLimitTime = 180.0f;


    public UserSaveData userSaveData { get { return mUserSaveData; } }

    public UserSaveDataThemaStep userSaveDataThemaStep { get { return mUserSaveDataThemaStep; } }

    /// <summary>
    /// Defaults to DateTime.MinValue, so the interstitial is allowed until a deadline is set or
    /// loaded.
    /// </summary>
    DateTime Last_AD_interstitial_Time { get; set; }



    public bool IsADinterstitialTime { get { if (Last_AD_interstitial_Time < System.DateTime.Now) { return true; } return false; } }

    /// <summary>
    /// Pushes the deadline 120 seconds ahead, stores it in the save as a string and saves at once;
    /// IsADinterstitialTime turns true once the clock passes it.
    /// </summary>
    public void SetLastADinterstitialTimer()
    {
        System.DateTime time = System.DateTime.Now.AddSeconds(ADinterstitialLimitTime);
        Last_AD_interstitial_Time = time;
        mUserSaveData.ADinterstitialTime = Last_AD_interstitial_Time.ToString();

        this.SaveData();
    }



    DateTime Last_AD_interstitial_TimePause { get; set; }
    public bool IsADinterstitialTimePause { get { if (Last_AD_interstitial_TimePause < System.DateTime.Now) { return true; } return false; } }

    /// <summary>
    /// Same pattern with 180 seconds, but it only updates the save object; the value reaches
    /// storage at the next SaveData.
    /// </summary>
    public void SetLastADinterstitialTimerPause()
    {
        System.DateTime time = System.DateTime.Now.AddSeconds(ADinterstitialLimitTimePause);
        Last_AD_interstitial_TimePause = time;
        mUserSaveData.ADinterstitialTimePause = Last_AD_interstitial_TimePause.ToString();
    }





    DateTime Last_AD_rewardVideo_Time { get; set; }
    public bool IsRewardVideo { get { 
            
            if (Last_AD_rewardVideo_Time < System.DateTime.Now)
            { 
                return true; }
            return false;
        } 
    }

    public void SetLastADrewardVideoTimer()
    {
        System.DateTime time = System.DateTime.Now.AddSeconds(ADrewardVideoLimitTime);
        Last_AD_rewardVideo_Time = time;
        mUserSaveData.ADrewardVideoTime = Last_AD_rewardVideo_Time.ToString();

        // save
        this.SaveData();
    }

    /// <summary>
    /// Seconds until the reward video is allowed again, rounded: 90.4 s left gives "90", and the
    /// value turns negative after the deadline.
    /// </summary>
    public string GetADRewardVideoRemainingTime()
    {
        return Mathf.Round((float)(Last_AD_rewardVideo_Time - System.DateTime.Now).TotalSeconds).ToString();
    }


    /// <summary>
    /// Loads user data first and theme steps second, because the theme-step backfill reads
    /// mUserSaveData.OpenThemaPage. An empty key means a new player, and a failed decode wipes all
    /// PlayerPrefs and starts over.
    /// </summary>
    public void LoadData()
    {
		string localSaveData = PlayerPrefs.GetString(SaveKeyName);
		if ( string.IsNullOrEmpty(localSaveData) == true )
		{ 

            mUserSaveData = new UserSaveData();
            mUserSaveData.InitFirstData();
        }
		else
		{
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                byte[] base64ToByte = System.Convert.FromBase64String(localSaveData);
                // string base64 to byte[]
                MemoryStream ms = new MemoryStream(base64ToByte);
                mUserSaveData = (UserSaveData)bf.Deserialize(ms);
                // Rebuilds collections missing from the stored bytes before anything reads them.
                mUserSaveData.LoadCheckData();

                // An ad time that no longer parses (e.g. saved under another locale) is skipped,
                // not taken as a corrupt save.
                DateTime time;
                if (System.DateTime.TryParse(mUserSaveData.ADinterstitialTime, out time))
                {
                    Last_AD_interstitial_Time = time;
                }

                if (System.DateTime.TryParse(mUserSaveData.ADinterstitialTimePause, out time))
                {
                    Last_AD_interstitial_TimePause = time;
                }
                

                if (System.DateTime.TryParse(mUserSaveData.ADrewardVideoTime, out time))
                {
                    Last_AD_rewardVideo_Time = time;
                }
            }
            catch (Exception e)
            {
                Debug.LogFormat("error. {0}", e);
                // DeleteAll also removes the ThemaStep key, so the second half below finds it
                // empty and rebuilds the theme steps from this fresh data.
                PlayerPrefs.DeleteAll();
                mUserSaveData = new UserSaveData();
                mUserSaveData.InitFirstData();
            }
        }


        string localSaveDatanaThemaStep = PlayerPrefs.GetString(SaveKeyNameThemaStep);
        if (string.IsNullOrEmpty(localSaveDatanaThemaStep) == true)
        {
            mUserSaveDataThemaStep = new UserSaveDataThemaStep();
            mUserSaveDataThemaStep.InitFirstData();

            // Backfills steps for themes already opened in the user data, from index 1 up, for
            // when user data exists but no theme-step string does.
            for( int i = 1; i < GlobalValue.MaxThema; ++i )
            {
                if( mUserSaveData.OpenThemaPage.ContainsKey(i) == true && mUserSaveDataThemaStep.OpenThemaStep.ContainsKey(i) == false )
                {
                    mUserSaveDataThemaStep.AddNextThemaStep(i);
                }
            }
        }
        else
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                byte[] base64ToByte = System.Convert.FromBase64String(localSaveDatanaThemaStep);
                // string base64 to byte[]
                MemoryStream ms = new MemoryStream(base64ToByte);
                mUserSaveDataThemaStep = (UserSaveDataThemaStep)bf.Deserialize(ms);
            }
            catch (Exception e)
            {
                Debug.LogFormat("error. {0}", e);
                // This wipes the user-data key too, but mUserSaveData stays loaded in memory and
                // is written back at the next SaveData.
                PlayerPrefs.DeleteAll();
                mUserSaveDataThemaStep = new UserSaveDataThemaStep();
                mUserSaveDataThemaStep.InitFirstData();
            }
        }


    }
    /// <summary>
    /// Stamps SaveTime, serializes both objects to Base64 under their keys and flushes PlayerPrefs
    /// to disk, then passes the same two strings to the cloud manager, so local and cloud copies
    /// share one format.
    /// </summary>
    public void SaveData()
    {
        mUserSaveData.SaveDateTime();


        BinaryFormatter binaryFormatter = new BinaryFormatter();
        MemoryStream mem = new MemoryStream();
        binaryFormatter.Serialize(mem, mUserSaveData);  // class to byte

        string encryptStringUserData = System.Convert.ToBase64String(mem.GetBuffer()); // byte[] to 변환
        PlayerPrefs.SetString(SaveKeyName, encryptStringUserData);


        BinaryFormatter binaryFormatterThemaStep = new BinaryFormatter();
        MemoryStream memThemaStep = new MemoryStream();
        binaryFormatterThemaStep.Serialize(memThemaStep, mUserSaveDataThemaStep);  // class to byte

        string encryptStringThemaStep = System.Convert.ToBase64String(memThemaStep.GetBuffer()); // byte[] to 변환
        PlayerPrefs.SetString(SaveKeyNameThemaStep, encryptStringThemaStep);

        PlayerPrefs.Save();

        // 클라우드에 저장
        Global.CloudServiceMgr.SaveData(encryptStringUserData, encryptStringThemaStep);

    }

 


    /// <summary>
    /// Resets both save objects in place, returns the board and windows to the play screen with
    /// swiping disabled, then saves, which also overwrites the cloud copy.
    /// </summary>
    public void ClearData()
    {
        // 게임 데이터 초기화
        userSaveData.ClearData();
        userSaveDataThemaStep.ClearData();

        Global.PanMgr.PlayGame(false);
        Global.PanMgr.RestModelAll();
        Global.PanMgr.swipeDector.enabled = false;

        Global.WindowMgr.UpdateCloudServiceFromWindowUI(true);
        Global.WindowMgr.HideBaseWindowAll();
        Global.WindowMgr.ShowPlayBaseWindow();


        this.SaveData();
    }



    /// <summary>
    /// Serializes only the user data, not the theme steps; ToArray returns exactly the bytes
    /// written.
    /// </summary>
    public byte[] ClassToByteArray()
    {
        using (MemoryStream m = new MemoryStream())
        {
            BinaryFormatter f = new BinaryFormatter();
            f.Serialize(m, mUserSaveData);

            return m.ToArray();
        }
    }





    /// <summary>
    /// Random.Range with ints excludes the upper bound, so rand is 4 to 17 and the coin reward is
    /// 40 to 170 in steps of 10. Coins are added and the cooldown saved before the message box
    /// shows.
    /// </summary>
    public void SetRewardVideo()
    {
        int rand = UnityEngine.Random.Range(4, 18);
        rand *= 10;

        userSaveData.AddCoin(rand);

        SetLastADrewardVideoTimer();


        Global.WindowMgr.CreateMsgBoxCash(Global.DataMgr.GetInterFaceText(903), CMsgBoxCash.ECASH_TYPE.Coin, rand,
       (bool bYes) =>
       {
           Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME_WINDOW).UpdateDataCoin();
       }
           );
    }





    /// <summary>
    /// Adds a random item amount; Items must already hold the chosen type because the indexer read
    /// throws otherwise, and ClearData and InitFirstData create UNDO, UPGRADE and CHANGE.
    /// </summary>
    public void SetRewardVideoFromItem()
    {
        EITEM_TYPE itemType;

        int Count = GlobalValue.GetBalloonRadnomItem(out itemType);

        // A type outside the three cases keeps the ItemUndo display.
        CMsgBoxCash.ECASH_TYPE cashType = CMsgBoxCash.ECASH_TYPE.ItemUndo;
        switch (itemType)
        {
            case EITEM_TYPE.UNDO: cashType = CMsgBoxCash.ECASH_TYPE.ItemUndo; break;
            case EITEM_TYPE.UPGRADE: cashType = CMsgBoxCash.ECASH_TYPE.ItemUpgrade; break;
            case EITEM_TYPE.CHANGE: cashType = CMsgBoxCash.ECASH_TYPE.ItemClean; break;
        }


        int themaItemCount = Global.userDataMgr.userSaveData.Items[itemType];
        themaItemCount += Count;
        Global.userDataMgr.userSaveData.Items[itemType] = themaItemCount;

        Global.WindowMgr.CreateMsgBoxCash(Global.DataMgr.GetInterFaceText(904), cashType, Count,
        (bool bYes) =>
        {
            Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME_WINDOW).UpdateItemCount();
        }
            );
    }



    /// <summary>
    /// Grants a random object of the selected theme, saves and flags the theme as new, then keeps
    /// the opened box so SetRewardVideoFromBlockReward can switch its mode; the box callback clears
    /// that reference and unlocks input.
    /// </summary>
    public void OpenMsgBoxFromBlockReward()
    {
        int randObjectId = GlobalValue.GetRewardRandomThemaObjectId(userSaveData.SelectThemaIdx);


        userSaveData.AddThemaObject(userSaveData.SelectThemaIdx, randObjectId);
        userSaveData.CheckCollectThemaObject(Global.userDataMgr.userSaveData.SelectThemaIdx, randObjectId);
        Global.userDataMgr.SaveData();
        GlobalValue.IsNew[Global.userDataMgr.userSaveData.SelectThemaIdx] = true;

        mMsgBoxBlockReward = Global.WindowMgr.CreateMsgBoxBlockReward(randObjectId,
            (bool bRewardConfirm) =>
            {
                mMsgBoxBlockReward = null;
                Global.PanMgr.UnlockInputPass();
            });

    }




    /// <summary>
    /// Takes the video result while the block reward box from OpenMsgBoxFromBlockReward is still
    /// open; on success it draws again and shows success or failure in that box, and on failure it
    /// only shows a message.
    /// </summary>
    public void SetRewardVideoFromBlockReward(bool Success)
    {
        if (Success)
        {
            if(GlobalValue.GetCheckThemaBlockReward())
            {
                int randObjectId = GlobalValue.GetRewardRandomThemaObjectId(userSaveData.SelectThemaIdx);


                userSaveData.AddThemaObject(userSaveData.SelectThemaIdx, randObjectId);
                userSaveData.CheckCollectThemaObject(Global.userDataMgr.userSaveData.SelectThemaIdx, randObjectId);
                Global.userDataMgr.SaveData();
                GlobalValue.IsNew[Global.userDataMgr.userSaveData.SelectThemaIdx] = true;


                mMsgBoxBlockReward.ChangeMode(CMsgBoxBlockReward.EMODE.Reward_Success, randObjectId);
            }
            else
            {
                
                mMsgBoxBlockReward.ChangeMode(CMsgBoxBlockReward.EMODE.Reward_Fail, GlobalValue.INVALID_VALUE);
            }
        }
        else
        {
            Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(900), EMSG_BOX_STYLE.OK_ONLY, null, null);
            return;
        }

    }

    /// <summary>
    /// Restores both saves from the cloud strings through SaveDataBinder, each on its own, so a
    /// failure in one is logged and the other still applies. An empty user-data string returns at
    /// once and skips the theme steps.
    /// </summary>
    public void RevertCloudData()
    {
        bool UpdateUserData = false;
        bool UpdateUserDataThemaStep = false;
        string cloudDataBase64 = NPBinding.CloudServices.GetString(SaveKeyNameCloud);
        UserSaveData newClass = null;
        if (string.IsNullOrEmpty(cloudDataBase64) == true)
        {
            Debug.Log("error.... revert CloudData");
            return;
        }
        else
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new UserSaveData.SaveDataBinder();
                byte[] base64ToByte = System.Convert.FromBase64String(cloudDataBase64);
                // string base64 to byte[]
                MemoryStream ms = new MemoryStream(base64ToByte);
                newClass = (UserSaveData)bf.Deserialize(ms);
                UpdateUserData = true;
                // Hands the decoded object to the cloud manager; this method does not assign
                // mUserSaveData itself.
                Global.CloudServiceMgr.ChangeUserData(newClass, true);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.Message);
            }
        }


        UserSaveDataThemaStep newClassThemaStep = null;
        string cloudDataThemaStepBase64 = NPBinding.CloudServices.GetString(SaveKeyNameThemaStepCloud);
        if (string.IsNullOrEmpty(cloudDataThemaStepBase64) == true)
        {
            Debug.Log("error.... revert ThemaSteop CloudData");
        }
        else
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new UserSaveData.SaveDataBinder();
                byte[] base64ToByte = System.Convert.FromBase64String(cloudDataThemaStepBase64);
                // string base64 to byte[]
                MemoryStream ms = new MemoryStream(base64ToByte);
                newClassThemaStep = (UserSaveDataThemaStep)bf.Deserialize(ms);
                UpdateUserDataThemaStep = true;
                Global.CloudServiceMgr.ChangeUserDataThemaStep(newClassThemaStep, true);
            }
            catch (Exception e)
            {
                Debug.LogWarning(e.Message);
            }
        }

        // The UI refresh and result message appear if either half was applied.
        if (UpdateUserData || UpdateUserDataThemaStep)
        {
            Global.WindowMgr.UpdateCloudServiceFromWindowUI(false);
            // 결과 주기
            Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(215), EMSG_BOX_STYLE.OK_ONLY, null, null);
        }

    }
}
