/*
 * Runs the in-game HUD window. It copies saved coins, item counts, best score, clear count and the
 * live score into labels, and restarts a scale tween each time one of those values is shown.
 * SetMode switches among four panel groups: default, magic, clean and result. Item buttons pass
 * the request to Global.PanMgr and change mode only when that call returns true; cancelling magic,
 * or calling EndTweenAlpahClean, goes back to default. InitWindow refreshes every display and
 * shows the service button for the account type. ResultScore sets the result title and stars, then
 * refreshes best score and coins.
 */
using UnityEngine;

public class CPlayGameWindow : CWindow
{
  /// <summary>
  /// Each value matches one panel GameObject toggled by SetMode; Def also shows the TOP and BOTTOM
  /// windows, and Result hides them.
  /// </summary>
  public enum EMODE
  {
    Def,
    Magic,
    Clean,
    Result,
  }

  public GameObject ModeDef;
  public GameObject ModeMagic;
  public GameObject ModeClean;
  public GameObject ModeResult;

  public UIButton mRestore;
  public UILabel mRestoreCount;

  public UIButton mMagic;
  public UILabel mMagicCount;

  public UIButton mClean;
  public UILabel mCleanCount;

  public UIWidget TopBestScore;
  public UIWidget TopCoin;

  public UILabel mCurScore;
  public UILabel mBsetScore;
  public UILabel mCoin;
  public TweenScale mTweenScaleCurScore;
  public TweenScale mTweenScaleBestScore;
  public TweenScale mTweenScaleCoin;

  //스테이지 클리어 수.
  public UILabel mStageClearCount;
  public TweenScale mTweenScaleStageClearCount;

  public UILabel ResultTitle;
  public UISprite[] Stars;

  public GameObject GetItem;
  public UISprite GetItemIcon;

  public UILabel Result;
  public UILabel Bonus;
  public UILabel Total;
  public GameObject Coin;
  public UILabel CoinCount;

  /// <summary>
  /// Set by SetMode and read only by its switch.
  /// </summary>
  EMODE mMode;
  public TweenAlpha tweenAlphaMagicDesc;
  public TweenAlpha tweenAlphaCleanDesc;

  public GameObject GPGButton;
  public GameObject GPGActive;

  public GameObject GameCenterButton;
  public GameObject GameCenterActive;

  /// <summary>
  /// The service button for the current account type is only ever turned on here, never off; for
  /// any other account type both buttons are hidden.
  /// </summary>
  protected override void InitWindow()
  {
    UpdateDataCoin();
    UpdateItemCount();
    UpdateDataScoreBest();
    UpdateDataClearStage();
    if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GOOGLEPLAY)
    {
      if (GPGButton.activeSelf == false)
      {
        GPGButton.SetActive(true);
      }
    }
    else if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GAMECENTER)
    {
      if (GameCenterButton.activeSelf == false)
      {
        GameCenterButton.SetActive(true);
      }
    }
    else
    {
      GPGButton.SetActive(false);
      GameCenterButton.SetActive(false);
    }
  }

  public override void OnActive(bool bActive)
  {
    base.OnActive(bActive);
    if (bActive == true)
    {
      // Replays only when the balloon animation object is already active, so showing the window
      // again does not start a balloon that is off.
      if (Balloon.m_Animation.gameObject.activeSelf == true)
      {
        Balloon.Replay();
      }
    }
  }

  public void StartGame()
  {
    // The balloon starts first; then the rate prompt's title, message and three button captions
    // are filled from interface texts 124 to 128 before RunRateApp, so the prompt shows those
    // texts.
    Balloon.Play();

    //평가를 진행하기 위한 창 변경.
    NPBinding.Utility.RateMyApp.Settings.Title = Global.DataMgr.GetInterFaceText(124);
    NPBinding.Utility.RateMyApp.Settings.Message = Global.DataMgr.GetInterFaceText(125);
    NPBinding.Utility.RateMyApp.Settings.RateItButtonText = Global.DataMgr.GetInterFaceText(126);
    NPBinding.Utility.RateMyApp.Settings.RemindMeLaterButtonText = Global.DataMgr.GetInterFaceText(127);
    NPBinding.Utility.RateMyApp.Settings.DontAskButtonText = Global.DataMgr.GetInterFaceText(128); 
    
    NPBinding.Utility.RunRateApp();
  }

  public void EndGame()
  {
    Balloon.EndGame();
  }

  /// <summary>
  /// Reads each count from the saved Items table by its item type; the magic label uses the
  /// MAGIC_WEEK entry.
  /// </summary>
  public void UpdateItemCount()
  {
    mRestoreCount.text = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.RESTORE].ToString();
    mMagicCount.text = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.MAGIC_WEEK].ToString();
    mCleanCount.text = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.CLEAN].ToString();
  }

  public void UpdateDataCoin()
  {
    mCoin.text = Global.userDataMgr.userSaveData.Coin.ToString();

    // The tween is turned back on before ResetToBeginning, so the scale pop plays again on every
    // update even after a previous run left the component disabled.
    if (mTweenScaleCoin.enabled == false)
    {
      mTweenScaleCoin.enabled = true;
    }
    mTweenScaleCoin.ResetToBeginning();
  }

  public void OnUseItemRestore()
  {
    Global.PanMgr.UseItemFromRestore();
  }

  public void OnUseItemMagic()
  {
    // Passing true asks to enter magic mode; the panels switch only when the manager reports
    // success.
    if (Global.PanMgr.UseItemMagicMode(true) == true)
    {
      SetMode(EMODE.Magic);
    }
  }

  public void OnUseItemClean()
  {
    if (Global.PanMgr.UseItemCleanMode() == true)
    {
      SetMode(EMODE.Clean);
    }
  }

  public void OnMagicCancel()
  {
    // Passing false leaves magic mode; the Clean button is then enabled again before the default
    // panels return.
    Global.PanMgr.UseItemMagicMode(false);
    SetEnableClean(true);
    SetMode(EMODE.Def);
  }

  public void OnBtnOption()
  {
    // Swiping is disabled while the option window is up, and any open service panel is closed so
    // it is not still open when play resumes.
    Global.PanMgr.swipeDector.enabled = false;
    Global.WindowMgr.ShowWindow(EWINDOW_ID.EW_OPTION_WINDOW, true);
    Global.WindowMgr.HideWindow(EWINDOW_ID.PLAY_GAME);

    if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GOOGLEPLAY)
    {
      if (GPGActive.activeSelf == true)
      {
        GPGActive.SetActive(false);
      }
    }
    else if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GAMECENTER)
    {
      if (GameCenterActive.activeSelf == true)
      {
        GameCenterActive.SetActive(false);
      }
    }
  }

  public void OnBtnRestart()
  {
    // Input stays locked while the yes/no box is open. Yes hands off to
    // PlayGameAndShowRewardVideoMsgBox; No must unlock, or the board stays frozen.
    Global.PanMgr.LockInputPass();
    var interFaceStr = Global.DataMgr.GetInterFaceText(118);
    Global.WindowMgr.CreateMsgBox(interFaceStr, EMSG_BOX_STYLE.YES_NO, null, 
      delegate(bool bYes)
      {
        if (bYes == true)
        {
          Global.PanMgr.PlayGameAndShowRewardVideoMsgBox();
        }
        else
        {
          Global.PanMgr.UnlockInputPass();
        }
      });
  }

  //GPG의 창을 보여준다. iOS는 GameCenter
  public void OnBtnGPG()
  {
    // Each press flips the account's service panel between shown and hidden; with no known account
    // type nothing happens.
    if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GOOGLEPLAY)
    {
      if (GPGActive.activeSelf == false)
      {
        GPGActive.SetActive(true);
      }
      else
      {
        GPGActive.SetActive(false);
      }
    }
    else if (Global.GameMgr.m_Option.AccountType == EACCOUNT_TYPE.GAMECENTER)
    {
      if (GameCenterActive.activeSelf == false)
      {
        GameCenterActive.SetActive(true);
      }
      else
      {
        GameCenterActive.SetActive(false);
      }

    }
  }

  public void OnBtnThemaStep()
  {
    // Like OnBtnOption, swiping stops before this window is replaced by the THEMA_STEP window.
    Global.PanMgr.swipeDector.enabled = false;
    Global.WindowMgr.ShowWindow(EWINDOW_ID.THEMA_STEP, true);
    Global.WindowMgr.HideWindow(EWINDOW_ID.PLAY_GAME);
  }

  public void SetMode(EMODE mode)
  {
    mMode = mode;
    switch (mMode)
    {
      case EMODE.Def:
        if (ModeDef.activeSelf == false)
        {
          ModeDef.SetActive(true);
        }
        // Def forces the magic and clean panels off. Clean, by contrast, keeps ModeDef on and lays
        // ModeClean over it. Magic and Result turn ModeDef off.
        ModeMagic.SetActive(false);
        ModeClean.SetActive(false);
        if (ModeResult.activeSelf == true)
        {
          ModeResult.SetActive(false);
        }
        // Brings back the TOP and BOTTOM windows that Result hides.
        Global.WindowMgr.ShowWindow(EWINDOW_ID.TOP, true);
        Global.WindowMgr.ShowWindow(EWINDOW_ID.BOTTOM, true);
        break;

      case EMODE.Magic:
        // The magic description fade restarts each time magic mode is entered.
        if (tweenAlphaMagicDesc.enabled == false)
        {
          tweenAlphaMagicDesc.enabled = true;
        }
        tweenAlphaMagicDesc.ResetToBeginning();
        ModeDef.SetActive(false);
        ModeMagic.SetActive(true);
        ModeClean.SetActive(false);
        if (ModeResult.activeSelf == true)
        {
          ModeResult.SetActive(false);
        }
        break;

      case EMODE.Clean:
        if (ModeDef.activeSelf == false)
        {
          ModeDef.SetActive(true);
        }
        ModeMagic.SetActive(false);
        ModeClean.SetActive(true);

        // The clean description fade restarts each time clean mode is entered.
        if (tweenAlphaCleanDesc.enabled == false)
        {
          tweenAlphaCleanDesc.enabled = true;
        }
        tweenAlphaCleanDesc.ResetToBeginning();
        if (ModeResult.activeSelf == true)
        {
          ModeResult.SetActive(false);
        }
        break;

      case EMODE.Result:
        ModeDef.SetActive(false);
        if (ModeMagic.activeSelf == true)
        {
          ModeMagic.SetActive(false);
        }

        if (ModeClean.activeSelf == true)
        {
          ModeClean.SetActive(false);
        }
        ModeResult.SetActive(true);
        Global.WindowMgr.HideWindow(EWINDOW_ID.TOP);
        Global.WindowMgr.HideWindow(EWINDOW_ID.BOTTOM);
        break;

      default:
        Debug.LogWarningFormat("out of range: {0}", mMode.ToString());
        break;
    }
  }

  public void EndTweenAlpahClean()
  {
    // Returns to the default panels, which also shows TOP and BOTTOM again.
    SetMode(EMODE.Def);
  }

  public void OnRestart()
  {
    // The firework stops and the default panels return before the end-of-game rewarded video is
    // requested.
    Global.PanMgr.StopFireWork();
    SetMode(EMODE.Def);
    Global.unityAds.ShowRewardedVideoFromEndGame();
  }

  public void UpdateUIGetItem(int ThemaObjectId)
  {
    // An id of -1 hides the item panel. Any other id shows it and sets its icon from that thema
    // object's atlas; an unknown id logs an error and leaves the old icon in view.
    if (ThemaObjectId == -1)
    {
      if (GetItem.activeSelf == true)
      {
        GetItem.SetActive(false);
      }
      return;
    }

    if (GetItem.activeSelf == false)
    {
      GetItem.SetActive(true);
    }

    var themaObj = Global.DataMgr.GetThemaObject(ThemaObjectId);
    if (themaObj.HasValue == true)
    {
      Global.DataMgr.SetAtlasSprite(themaObj.Value.AtlasId, GetItemIcon);
    }
    else
    {
      Debug.LogErrorFormat("themaObj == null Id:{0}", ThemaObjectId);
    }
  }

  public void ResultScore(int LastNumTableIdx)
  {
    uint titleInterFaceId = 0;

    // All stars are cleared first, so a new result never keeps stars from the last one. Stars
    // needs at least three entries.
    for (int i = 0; i < Stars.Length; i++)
    {
      Stars[i].enabled = false;
    }

    // An index below 10 gives one star and title 112; exactly 10 gives two stars and 113; above 10
    // gives three stars and 114. For example, 7 gives one star and 12 gives three.
    if (LastNumTableIdx < 10)
    {
      // 위너 싱글
      titleInterFaceId = 112;
      Stars[0].enabled = true;
    }
    else if (LastNumTableIdx == 10)
    {
      // 위너 더블
      titleInterFaceId = 113;
      Stars[0].enabled = true;
      Stars[1].enabled = true;
    }
    else
    {
      // 위너 트리플
      titleInterFaceId = 114;
      Stars[0].enabled = true;
      Stars[1].enabled = true;
      Stars[2].enabled = true;
    }

    ResultTitle.text = Global.DataMgr.GetInterFaceText(titleInterFaceId);

    // The best-score label refreshes only when EndGame returns true; the coin label refreshes
    // every time.
    if (Global.ScoreAction.EndGame() == true)
    {
      // 최고 점수 갱신
      UpdateDataScoreBest();
    }

    UpdateDataCoin();
  }

  public void UpdateDataResultScore(int result, int bonus, int total, int totalCoin)
  {
    Result.text = result.ToString();
    Bonus.text = bonus.ToString();
    Total.text = total.ToString();
    CoinCount.text = totalCoin.ToString();
  }

  public void UpdateDataScoreBest()
  {
    var bestScore = Global.userDataMgr.userSaveData.GetBestScore();
    // -1 means no best score is saved yet: it shows "0" and skips the pop tween.
    if (bestScore == -1)
    {
      mBsetScore.text = "0";
    }
    else
    {
      mBsetScore.text = bestScore.ToString();
      if (mTweenScaleBestScore.enabled == false)
      {
        mTweenScaleBestScore.enabled = true;
      }
      mTweenScaleBestScore.ResetToBeginning();
    }
  }

  /// <summary>
  /// Caches the last score written to mCurScore. It starts at 0, so while PanMgr.Score is still 0
  /// the label is not written and its tween does not play.
  /// </summary>
  int CurScoreValue;

  public void UpdateDataScore()
  {
    // A repeated score returns early, so the tween plays only when the value changes.
    if (CurScoreValue == Global.PanMgr.Score)
    {
      return;
    }

    CurScoreValue = Global.PanMgr.Score;

    mCurScore.text = Global.PanMgr.Score.ToString();
    if (mTweenScaleCurScore.enabled == false)
    {
      mTweenScaleCurScore.enabled = true;
    }
    mTweenScaleCurScore.ResetToBeginning();
  }

  public void UpdateDataClearStage()
  {
    mStageClearCount.text = Global.userDataMgr.userSaveData.ClearStage.ToString();
    if (mTweenScaleStageClearCount.enabled == false)
    {
      mTweenScaleStageClearCount.enabled = true;
    }
    mTweenScaleStageClearCount.ResetToBeginning();
  }

  public void SetEnableRestore(bool enable)
  {
    // Acts only on a change, so repeated calls with the same value do not reapply the button
    // state.
    if (mRestore.enabled != enable)
    {
      mRestore.enabled = enable;
      if (enable == true)
      {
        mRestore.SetState(UIButtonColor.State.Normal, true);
      }
      else
      {
        mRestore.SetState(UIButtonColor.State.Disabled, true);
      }
    }
  }

  public void SetEnableClean(bool enable)
  {
    // Same change-only rule as SetEnableRestore, for the Clean button.
    if (mClean.enabled != enable)
    {
      mClean.enabled = enable;
      if (enable == true)
      {
        mClean.SetState(UIButtonColor.State.Normal, true);
      }
      else
      {
        mClean.SetState(UIButtonColor.State.Disabled, true);
      }
    }
  }

  public void SetEnableItemAll(bool enable)
  {
    // Unlike the single-button setters, this sets all three buttons every time, even when they are
    // already in that state.
    mRestore.enabled = enable;
    mMagic.enabled = enable;
    mClean.enabled = enable;

    if (enable == true)
    {
      mRestore.SetState(UIButtonColor.State.Normal, true);
      mMagic.SetState(UIButtonColor.State.Normal, true);
      mClean.SetState(UIButtonColor.State.Normal, true);
    }
    else
    {
      mRestore.SetState(UIButtonColor.State.Disabled, true);
      mMagic.SetState(UIButtonColor.State.Disabled, true);
      mClean.SetState(UIButtonColor.State.Disabled, true);
    }
  }

  public void OnBtnGPGAchievment()
  {
    // PassADPause is set before every game-service UI call in this class.
    Global.GameMgr.PassADPause = true;
    Global.GameServiceMgr.ShowAchievmentsUI();
  }
  public void OnBtnLeadboardFromScoreRanking()
  {
    Global.GameMgr.PassADPause = true;
    Global.GameServiceMgr.ShowLeaderBoard(CGameServiceManager.LeaderBoardGlobalID.ScoreRanking);
  }

  public void OnBtnLeadboardFromStageRanking()
  {
    Global.GameMgr.PassADPause = true;
    Global.GameServiceMgr.ShowLeaderBoard(CGameServiceManager.LeaderBoardGlobalID.StageRanking);
  }

  public void OnBtnLeadboardFromThemaMissionScoreRanking()
  {
    Global.GameMgr.PassADPause = true;
    Global.GameServiceMgr.ShowLeaderBoard(CGameServiceManager.LeaderBoardGlobalID.ThemaMissionScoreRanking);
  }

  /// <summary>
  /// Used by OnActive, StartGame and EndGame; it must be assigned before the window is used.
  /// </summary>
  public CBalloon Balloon;
    private static MsgBoxEvent eh;
}
