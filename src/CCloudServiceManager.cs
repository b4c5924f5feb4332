/*
 * Links the native plugin's cloud key-value store to the local save data in Global.userDataMgr.
 * Awake registers the instance in Global. OnEnable and OnDisable attach and detach the store's
 * three events. Init and Synchronise each keep one pending callback; the matching event handler
 * calls it once and then clears it. SaveData writes two serialized strings under fixed keys. When
 * the store reports changed keys, ChangNewData decodes the Base64 binary payloads and merges them
 * through ChangeUserData and ChangeUserDataThemaStep, and both of those save locally afterward.
 * SaveData and Synchronise do nothing unless the game service user is signed in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class CCloudServiceManager : MonoBehaviour {
    /// <summary>
    /// Pending Init callback. OnKeyValueStoreInitialised calls it once and clears it.
    /// </summary>
    System.Action<bool> mCallback;
    /// <summary>
    /// Pending Synchronise callback. A second Synchronise before the event arrives replaces the
    /// first one, so only the latest caller hears the result.
    /// </summary>
    System.Action<bool> mCallBackSync;
    /// <summary>
    /// Becomes true only on a successful initialise event. A failed one leaves it false, so Init
    /// can be called again.
    /// </summary>
    public bool IsInit { get; private set; }

    public void Awake() {
        // Other managers reach this component through Global.CloudServiceMgr, so it is assigned as
        // soon as the object wakes.
        Global.CloudServiceMgr = this;
    }

#region Mono Behaviours
    void OnEnable() {
        // Events are only handled while the component is enabled; anything the store raises while
        // it is disabled is missed.
        CloudServices.KeyValueStoreDidInitialiseEvent += OnKeyValueStoreInitialised;
        CloudServices.KeyValueStoreDidChangeExternallyEvent += OnKeyValueStoreChanged;
        CloudServices.KeyValueStoreDidSynchroniseEvent += OnKeyValueStoreDidSynchronise;

    }

    void OnDisable() {
        CloudServices.KeyValueStoreDidInitialiseEvent -= OnKeyValueStoreInitialised;
        CloudServices.KeyValueStoreDidChangeExternallyEvent -= OnKeyValueStoreChanged;
        CloudServices.KeyValueStoreDidSynchroniseEvent -= OnKeyValueStoreDidSynchronise;

    }
    #endregion

    // 초기화
    public void Init(System.Action<bool> callback) {
        // Once set up, Init reports false to the caller and does not initialise again, so false
        // here means it was already done, not that it failed.
        if(IsInit) {
            if (callback != null) { 
                callback(false);
            }
            return;
        }
        // The callback is stored before Initialise so that the event handler can find it, even if
        // the event fires right away.
        mCallback = callback;
        NPBinding.CloudServices.Initialise();
    }

    void OnKeyValueStoreInitialised(bool _success) {
        
        if(_success == true) { 
            IsInit = true;
        }
        if (mCallback != null) { 
            mCallback(_success);
            mCallback = null;
        }
    }

    // 게임 데이터 저장
    public void SaveData(string saveData, string saveDataThemaStep) {

        // 로그인 확인
        if(Global.GameServiceMgr.IsAuthenticated == false) {
            return;
        }

        // The caller must pass already serialized text; these keys match the ones ChangNewData
        // looks for on the way back.
        NPBinding.CloudServices.SetString(UserDataManager.SaveKeyNameCloud, saveData);
        NPBinding.CloudServices.SetString(UserDataManager.SaveKeyNameThemaStepCloud, saveDataThemaStep);
    }

    // 게임 데이터 가져오기
    public void Synchronise(System.Action<bool> callback) {

        // 로그인 확인
        if (Global.GameServiceMgr.IsAuthenticated == false) {
            return;
        }

        mCallBackSync = callback;
        NPBinding.CloudServices.Synchronise();
    }


    void OnKeyValueStoreChanged(eCloudDataStoreValueChangeReason _reason, string[] _changedKeys) {

        Global.WindowMgr.WaitingWindow.Stop(0.0f);

        // The reason picks the merge mode. A server change merges by save time. An initial sync
        // overwrites and also triggers the achievement and leaderboard checks. An account change
        // overwrites without those checks. A quota violation only shows an error.
        switch (_reason) {
            case eCloudDataStoreValueChangeReason.SERVER_CHANGE:
                ChangNewData(_changedKeys, false, false);
                break;

            case eCloudDataStoreValueChangeReason.INITIAL_SYNC_CHANGE:
                Global.WindowMgr.WaitingWindow.Stop(0.0f);
                ChangNewData(_changedKeys, true, true);
                break;

            case eCloudDataStoreValueChangeReason.QUOTA_VIOLATION_CHANGE:
                Global.WindowMgr.CreateMsgBox("Cloud Service : error. QUOTA_VIOLATION", EMSG_BOX_STYLE.EMSGBOX_STYLE_OK);
                return;

            case eCloudDataStoreValueChangeReason.ACCOUNT_CHANGE:
                Global.WindowMgr.WaitingWindow.Stop(0.0f);

                ChangNewData(_changedKeys, true, false);

                // 다른 계정으로 로그인해서 동기화옵션창 닫음
                COptionWindow optionWindow = Global.WindowMgr.GetActiveWindow<COptionWindow>(EWINDOW_ID.EW_OPTION_WINDOW);
                if (optionWindow != null && optionWindow.IsActive() == true) {
                    optionWindow.CloseSyncCloud();
                }
                
                break;
            default:
                break;
        }
    }

    // 최신데이터로 교체하기
    private void ChangNewData(string[] _changedKeys, bool forceChange, bool Initial) {
        // A null key array changes nothing and shows no message.
        if (_changedKeys != null) {
            bool changed = false;
            foreach (string CK in _changedKeys) {

                // 게임 정보
                if (CK.Equals(UserDataManager.SaveKeyNameCloud)) {
                    string newDataThema = NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameCloud);
                    UserSaveData userData = new UserSaveData();
                    // A bad Base64 string or a failed cast is caught and logged, and the local
                    // data for this key stays as it was.
                    try {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The decoder resolves types through UserSaveData.SaveDataBinder; the same
                        // binder is used for both keys.
                        bf.Binder = new UserSaveData.SaveDataBinder();
                        byte[] bytes = Convert.FromBase64String(newDataThema);
                        MemoryStream ms = new MemoryStream(bytes);
                        userData = (UserSaveData)bf.Deserialize(ms);

                        ChangeUserData(userData, forceChange);
                        changed = true;

                    } catch (System.Exception ex) {
                        UnityEngine.Debug.LogFormat("error Sync msg:{0}", ex.Message);
                    }


                    // 로그인후 클라우드 최신데이터로 바꾼후 조건들 체크하고 보상 처리 하기, 최초한번만
                    if (Initial == true) {
                        Global.GameServiceMgr.LoadAndCheckAchievments();
                        Global.GameServiceMgr.CheckLeaderboard();
                    }
                }
                // 테마스탭 데이터
                else if (CK.Equals(UserDataManager.SaveKeyNameThemaStepCloud)) {
                    string newDataThema = NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameThemaStepCloud);
                    UserSaveDataThemaStep userData = new UserSaveDataThemaStep();
                    try {
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new UserSaveData.SaveDataBinder();
                        byte[] bytes = Convert.FromBase64String(newDataThema);
                        MemoryStream ms = new MemoryStream(bytes);
                        userData = (UserSaveDataThemaStep)bf.Deserialize(ms);

                        ChangeUserDataThemaStep(userData, forceChange);
                        changed = true;

                    } catch (System.Exception ex) {
                        UnityEngine.Debug.LogFormat("error Sync msg:{0}", ex.Message);
                    }
                } else {     
                    // Any other changed key is deleted from the store, so only the two save keys
                    // are kept there.
                    NPBinding.CloudServices.RemoveKey(CK);
                }
            }

            // A value that could not be read is only logged; the box says restored only when one was taken in.
            if (changed) {
                Global.WindowMgr.UpdateCloudServiceFromWindowUI(false);
                Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(215u), EMSG_BOX_STYLE.EMSGBOX_STYLE_OK);
            }
        }
    }

    /// <summary>
    /// With forceChange false, an older cloud save is ignored. Otherwise Coin always takes the
    /// cloud value. A forced change takes the cloud best theme score outright, while a normal one
    /// keeps the larger; for example, local 500 and cloud 300 stay 500. ClearStage always keeps the
    /// larger value. The six collections below are replaced with copies of the cloud ones.
    /// </summary>
    public void ChangeUserData(UserSaveData newUserSaveData, bool forceChange) {

        UserSaveData OriUserData = Global.userDataMgr.userSaveData;

        // 저장일시 확인
        if (forceChange == false && newUserSaveData.GetSaveDateTime() < OriUserData.GetSaveDateTime()) {
            return;
        }

        // 강제 교체시.
        if (forceChange == true) {
            OriUserData.Coin = newUserSaveData.Coin;
            OriUserData.BestTotalThemaMissionScore = newUserSaveData.BestTotalThemaMissionScore;
        }
        // 일반 교체
        else {
            OriUserData.Coin = newUserSaveData.Coin;
            if(OriUserData.BestTotalThemaMissionScore < newUserSaveData.BestTotalThemaMissionScore) {
                OriUserData.BestTotalThemaMissionScore = newUserSaveData.BestTotalThemaMissionScore;
            }
        }

        OriUserData.BestScores.Clear();
        // The dictionary constructor copies the top-level entries only; nested lists and
        // dictionaries are the ones from the decoded object.
        OriUserData.BestScores = new Dictionary<int, int>(newUserSaveData.BestScores);

        if (OriUserData.ClearStage < newUserSaveData.ClearStage) {
            OriUserData.ClearStage = newUserSaveData.ClearStage;
        }

        OriUserData.Items.Clear();
        OriUserData.Items = new Dictionary<EITEM_TYPE, int>(newUserSaveData.Items);

        OriUserData.ThemaPans.Clear();
        OriUserData.ThemaPans = new Dictionary<int, List<int>>(newUserSaveData.ThemaPans);

        OriUserData.Inventory.Clear();
        OriUserData.Inventory = new Dictionary<int, Dictionary<int, int>>(newUserSaveData.Inventory);

        OriUserData.OpenThemaPage.Clear();
        OriUserData.OpenThemaPage = new Dictionary<int, int>(newUserSaveData.OpenThemaPage);

        OriUserData.CollectThemaObject.Clear();
        OriUserData.CollectThemaObject = new Dictionary<int, List<int>>(newUserSaveData.CollectThemaObject);

        // Saves locally so the merged result outlives this session.
        Global.userDataMgr.SaveData();
    }

    /// <summary>
    /// Replaces the step table with the cloud copy. It then adds a first step for any theme page
    /// that is open in userSaveData but has no step. Example: if page 3 is open and the table lacks
    /// key 3, AddNextThemaStep(3) runs. The page table used is whatever local data holds when this
    /// runs, which depends on the order of the changed keys.
    /// </summary>
    public void ChangeUserDataThemaStep(UserSaveDataThemaStep newUserSaveDataTS, bool forceChange) {

        // 테마스탭 교체
        Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep.Clear();
        Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep = new Dictionary<int, int>(newUserSaveDataTS.OpenThemaStep);

        // Checks pages 0 through MaxThema minus one.
        for (int i=0; i < GlobalValue.MaxThema; i++) {
            if (Global.userDataMgr.userSaveData.OpenThemaPage.ContainsKey(i) &&
                Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep.ContainsKey(i) == false) {
                    Global.userDataMgr.userSaveDataThemaStep.AddNextThemaStep(i);
            }
        }

        Global.userDataMgr.SaveData();
    }


    void OnKeyValueStoreDidSynchronise(bool _success) {
        if (mCallBackSync != null) {
            mCallBackSync(_success);
            mCallBackSync = null;
        }
    }


    // 게임 데이터 삭제
    public void RemoveAll() {
        // Deletes every key in the store, including both save keys.
        NPBinding.CloudServices.RemoveAllKeys();
    }
}
