/*
 * Runs a sliding-merge board game on a grid of cells reached as pans[y][x], where each cell holds
 * a table index, or GlobalValue.INVALID_VALUE when it is empty. A swipe locks input, slides and
 * merges cells in one direction, starts one animation for each piece that moves, and counts their
 * callbacks. When the last callback arrives, the models are rebuilt, a new tile of index 0 or 1 is
 * spawned and input is released. Before each move the board is copied into backupPan for the undo
 * item, while the magic-click and clean items change cells directly. CPanSaveDataMgr keeps the
 * board, score and undo snapshots in PlayerPrefs as Base64 text of BinaryFormatter output, and a
 * finished game clears that save so the next load starts fresh.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

public class CPanManager : MonoBehaviour
{
    /// <summary>
    /// Board rows; pans[y][x] reaches a cell, with y running over GlobalValue.MaxVerticalLine and x
    /// over MaxHorizontalLine. Some loops use these constants and others use pans.Length and each
    /// row's pan.Length, so the array sizes must match the constants.
    /// </summary>
    public CPanArray[] pans;
    public float PanMoveTime;
    public BoxCollider TouchArea;
    public CParticleEffect FireWork;

    /// <summary>
    /// Set once in Awake to 1 / PanMoveTime; in float math a PanMoveTime of zero gives positive
    /// infinity rather than an exception.
    /// </summary>
    public float inverseMoveTime { get; set; }

    private Transform mTransform;
    public SwipeDetector swipeDector;
    /// <summary>
    /// Filled lazily by the playGameWindow property and stays null until that property is first
    /// read.
    /// </summary>
    private CPlayGameWindow mPlayGameWindow = null;
    /// <summary>
    /// True blocks swipes. It is true from Awake until a game starts, while a move's animations
    /// run, after a game over, and while the full-board message or the block reward message is
    /// open.
    /// </summary>
    private bool InputPass;
    /// <summary>
    /// CurCallbackCount counts finished move animations and EndCallbackCount counts the animations
    /// started for the current swipe; both are reset at each accepted swipe.
    /// </summary>
    private int CurCallbackCount;
    private int EndCallbackCount;
    /// <summary>
    /// Set by CheckSumBlock when a merge reaches index 10 or more; EndTurn consumes it to open the
    /// block reward message instead of unlocking input.
    /// </summary>
    private bool IsOpenBlockMsg;
    private CBackupPan backupPan = new CBackupPan();
    /// <summary>
    /// Switches the end-of-turn sound between effect 200 and effect 201 on each turn.
    /// </summary>
    private bool SoundOneTwo = true;
    /// <summary>
    /// Scratch list of empty cells for RandomCreateDeco; it is created once with capacity PanMax
    /// and cleared on each call.
    /// </summary>
    private List<CPanObject> mList = new List<CPanObject>(GlobalValue.PanMax);
    private CPanSaveDataMgr mPanSvaeDataMgr = new CPanSaveDataMgr();


    /// <summary>
    /// Looks up the active play window on first use and caches it for later reads.
    /// </summary>
    private CPlayGameWindow playGameWindow
    {
        get
        {
            if (mPlayGameWindow == null)
            {
                mPlayGameWindow = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PlayGame);
            }
            return mPlayGameWindow;
        }
    }

    /// <summary>
    /// Locks input until LoadAndPlayGame or PlayGame starts a game, publishes this manager through
    /// Global.PanMgr and subscribes to the static SwipeDetector events.
    /// </summary>
    private void Awake()
    {
        InputPass = true;
        Global.PanMgr = this;
        inverseMoveTime = 1 / PanMoveTime;
        mTransform = transform;

        SwipeDetector.OnSwipe += OnSwipeMoveObject;
        SwipeDetector.OnClick += OnUseItemUpgradeClick;
    }

    /// <summary>
    /// Clears the global reference and unsubscribes from the static events; without the
    /// unsubscribe, the static delegates would keep calling into this destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        Global.PanMgr = null;

        SwipeDetector.OnSwipe -= OnSwipeMoveObject;
        SwipeDetector.OnClick -= OnUseItemUpgradeClick;
    }

    /// <summary>
    /// Handles a click while magic mode is on. It spends one MagicClick item, raises the clicked
    /// cell's table index by one and returns to swipe mode. The board is stored through
    /// SaveCommitUseItemPan before the change. With no items left, it only logs and leaves magic
    /// mode.
    /// </summary>
    private void OnUseItemUpgradeClick(CPanObject panObject)
    {
        int num = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.MagicClick];
        if (num == 0)
        {
            Debug.LogWarning("Error Check Upgrade Mode");
            UseItemMagicMode(false);
            playGameWindow.SetMode(CPlayGameWindow.EMODE.Def);
            return;
        }
        SaveCommitUseItemPan();
        --num;
        Global.userDataMgr.userSaveData.Items[EITEM_TYPE.MagicClick] = num;
        mPlayGameWindow.UpdateItemCount();
        // The index is raised on the clicked object and then copied to the grid cell at its indexY
        // and indexX, so both hold the same value.
        ++panObject.numTableIdx;
        panObject.decoControl.ChangeModel(panObject.numTableIdx, false);
        pans[panObject.indexY][panObject.indexX].numTableIdx = panObject.numTableIdx;
        UseItemMagicMode(false);
        playGameWindow.SetMode(CPlayGameWindow.EMODE.Def);
    }

    /// <summary>
    /// Accepts one swipe at a time. A move that changes the board leaves input locked until
    /// EndCallback has seen every animation. A move that changes nothing either ends the game, when
    /// the board is full and backupPan.CheckEndGame agrees, or unlocks input at once.
    /// </summary>
    private void OnSwipeMoveObject(SwipeData swipeData)
    {
        // Swipes that arrive while input is locked are dropped, not queued.
        if (InputPass == true)
        {
            return;
        }
        InputPass = true;
        // Both counts start at zero before the Move call adds one for each animation it starts.
        CurCallbackCount = EndCallbackCount = 0;

        switch (swipeData.Direction)
        {
            case SwipeDirection.Up:
                {
                    // Move* returns true only if some piece slid or merged. If not, input is
                    // released here because EndTurn will not run for this swipe.
                    if (MoveUp() == false)
                    {
                        // The end-of-game test runs only when IsEmptyZero finds no empty cell, and
                        // it uses a fresh copy of the board made by CopyBackupPan.
                        if (IsEmptyZero())
                        {
                            backupPan.CopyBackupPan(pans);
                            if (backupPan.CheckEndGame(EDirection.Up))
                            {
                                // GameOver returns with input still locked, so further swipes are
                                // ignored until a new game unlocks it.
                                GameOver();
                                return;
                            }
                        }
                        InputPass = false;
                    }
                }
                break;
            case SwipeDirection.Down:
                {
                    if (MoveDown() == false)
                    {
                        if (IsEmptyZero())
                        {
                            backupPan.CopyBackupPan(pans);
                            if (backupPan.CheckEndGame(EDirection.Down))
                            {
                                GameOver();
                                return;
                            }
                        }
                        InputPass = false;
                    }
                }
                break;
            case SwipeDirection.Left:
                {
                    if (MoveLeft() == false)
                    {
                        if (IsEmptyZero())
                        {
                            backupPan.CopyBackupPan(pans);
                            if (backupPan.CheckEndGame(EDirection.Left))
                            {
                                GameOver();
                                return;
                            }
                        }
                        InputPass = false;
                    }
                }
                break;
            case SwipeDirection.Right:
                {
                    if (MoveRight() == false)
                    {
                        if (IsEmptyZero())
                        {
                            backupPan.CopyBackupPan(pans);
                            if (backupPan.CheckEndGame(EDirection.Right))
                            {
                                GameOver();
                                return;
                            }
                        }
                        InputPass = false;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Ends the game. It switches the window to result mode, drops the undo snapshots, clears the
    /// stored save, reports the highest table index on the board as the result and starts the
    /// firework if it is not already showing.
    /// </summary>
    private void GameOver()
    {
        playGameWindow.SetMode(CPlayGameWindow.EMODE.Result);
        playGameWindow.EndGame();
        backupPan.ClearRestorePan();
        // Clears the PlayerPrefs save and blocks SaveData until the next PlayGame, so the finished
        // board cannot be written back.
        mPanSvaeDataMgr.EndGame();
        // Read from the live grid, which GameOver does not change, so clearing the save first does
        // not affect it.
        var lastTableIndex = GetPanLastNumTableIdx();
        ResultGetItem(lastTableIndex);
        playGameWindow.ResultScore(lastTableIndex);

        // Play FireWork
        if (FireWork.gameObject.activeSelf == false)
        {
            FireWork.gameObject.SetActive(true);
            FireWork.Play();
        }
    }

    /// <summary>
    /// Hides the firework object; GameOver shows it again the next time a game ends.
    /// </summary>
    public void StopFireWork()
    {
        if (FireWork.gameObject.activeSelf == true)
            FireWork.gameObject.SetActive(false);
    }

    private void ResultGetItem(int LastNumTableIdx)
    {
        mPlayGameWindow.UpdateUIGetItem(-1);
    }

    /// <summary>
    /// Resumes a stored game when LoadData succeeds. It copies every stored cell index into the
    /// grid and its model, hands the stored undo snapshots to backupPan and unlocks input. Without
    /// a usable save it starts a new game instead. LoadData has to run before anything reads the
    /// save manager's data, and this method calls it first.
    /// </summary>
    public void LoadAndPlayGame()
    {
        if (mPanSvaeDataMgr.LoadData())
        {
            for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
            {
                for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
                {
                    pans[y][x].numTableIdx = mPanSvaeDataMgr.GetNumTableIdx(y, x);
                    pans[y][x].decoControl.ChangeModel(pans[y][x].numTableIdx);
                }
            }
            // The restore button follows backupPan.IsRestore, so it is enabled only if the loaded
            // snapshots allow an undo.
            backupPan.SetRestorePan(mPanSvaeDataMgr.GetRestorePan());
            InputPass = false;
            playGameWindow.UpdateDataScore();
            playGameWindow.SetEnableRestore(backupPan.IsRestore);
            playGameWindow.StartGame();
        }
        else
        {
            PlayGame(false);
        }
    }

    /// <summary>
    /// Starts a fresh game. It re-enables saving, empties the undo history, unlocks input, places
    /// the opening tiles and resets the score through Global.ScoreAction.
    /// </summary>
    public void PlayGame(bool AddRewardVideoItem = false)
    {
        // This must come before any SaveData in the new game, because after GameOver SaveData is
        // skipped until this runs.
        mPanSvaeDataMgr.PlayGame();
        backupPan.ClearRestorePan();
        InputPass = false;
        InitStartData(AddRewardVideoItem);
        Global.ScoreAction.PlayGame();
        playGameWindow.UpdateDataScore();
        playGameWindow.StartGame();
    }

    /// <summary>
    /// Asks whether to watch a video ad. Yes only shows the ad; No starts a normal game with no
    /// extra tile.
    /// </summary>
    public void PlayGameAndShowRewardVideoMsgBox()
    {
        Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(907), EMSG_BOX_STYLE.YesNo, null, delegate (bool bYes)
        {
            if (bYes)
            {
                Global.AdMob.ShowAd(ADMob_advertisingType.video);
            }
            else
            {
                PlayGame(false);
            }
        });
    }

    /// <summary>
    /// Clears every cell, then places one tile of index 0 or 1 (Random.Range with int bounds
    /// excludes the upper bound) and a second tile in a different row and a different column. With
    /// AddRewardVideoItem, a third tile of RewardVideoDecoObjectNumtableIdx goes to a cell that
    /// shares no row or column with the first two. Each placement retries random cells until its
    /// rule holds, so the grid needs at least two rows and two columns, or three of each for the
    /// reward tile.
    /// </summary>
    private void InitStartData(bool AddRewardVideoItem)
    {
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                pans[y][x].numTableIdx = GlobalValue.INVALID_VALUE;
                // Only cells that already have a model are reset to empty.
                if (pans[y][x].decoControl.model != null)
                    pans[y][x].decoControl.ChangeModel(GlobalValue.INVALID_VALUE);

            }
        }

        int postX = UnityEngine.Random.Range(0, GlobalValue.MaxHorizontalLine);
        int postY = UnityEngine.Random.Range(0, GlobalValue.MaxVerticalLine);
        int value = UnityEngine.Random.Range(0, 2);
        pans[postY][postX].numTableIdx = value;
        pans[postY][postX].decoControl.ChangeModel(value);

        int postX2;
        int postY2;
        while (true)
        {
            postX2 = UnityEngine.Random.Range(0, GlobalValue.MaxHorizontalLine);
            postY2 = UnityEngine.Random.Range(0, GlobalValue.MaxVerticalLine);
            // Both coordinates must differ. Example: with the first tile at x=1, y=2, the cell
            // x=3, y=2 is rejected because it shares the row, and x=3, y=0 is accepted.
            if (postX != postX2 && postY != postY2)
            {
                value = UnityEngine.Random.Range(0, 2);
                pans[postY2][postX2].numTableIdx = value;
                pans[postY2][postX2].decoControl.ChangeModel(value);
                break;
            }
        }

        if (AddRewardVideoItem)
        {
            while (true)
            {
                int postX3 = UnityEngine.Random.Range(0, GlobalValue.MaxHorizontalLine);
                int postY3 = UnityEngine.Random.Range(0, GlobalValue.MaxVerticalLine);
                if (postX != postX3 && postY != postY3 && postX2 != postX3 && postY2 != postY3)
                {
                    pans[postY3][postX3].numTableIdx = GlobalValue.RewardVideoDecoObjectNumtableIdx;
                    pans[postY3][postX3].decoControl.ChangeModel(GlobalValue.RewardVideoDecoObjectNumtableIdx);
                    break;
                }
            }
        }

        // A new game has no undo step, so the restore button starts disabled.
        playGameWindow.SetEnableRestore(false);
    }

    /// <summary>
    /// Returns true only when no cell holds INVALID_VALUE, that is, when the board is full; it
    /// stops at the first empty cell it finds.
    /// </summary>
    private bool IsEmptyZero()
    {
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                if (pans[y][x].numTableIdx == GlobalValue.INVALID_VALUE)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Releases input. EndTurn leaves input locked when it opens the block reward message, and this
    /// public method can clear that lock.
    /// </summary>
    public void UnlockInputPass()
    {
        InputPass = false;
    }

    public void LockInputPass()
    {
        InputPass = true;
    }

    /// <summary>
    /// Called once per finished move animation. When the number of finished animations reaches the
    /// number started, it plays one of two alternating sounds and runs EndTurn. Example: a swipe
    /// that merges one pair and slides two pieces starts three animations, so EndTurn runs on the
    /// third call.
    /// </summary>
    private void EndCallback()
    {
        if ((++CurCallbackCount) >= EndCallbackCount)
        {
            if (SoundOneTwo)
                Global.SoundAction.PlaySFX(200);
            else
                Global.SoundAction.PlaySFX(201);
            SoundOneTwo = !SoundOneTwo;

            EndTurn();
        }
    }



    /// <summary>
    /// Finishes a turn after all animations. It rebuilds the models from the grid values and spawns
    /// one new tile. Then it either opens the block reward message, leaving input locked, or
    /// unlocks input. If the board is then full and CheckEndGame with EDirection.None reports an
    /// end, input is locked again until the player closes the message box; the game itself ends
    /// only on a later swipe that moves nothing.
    /// </summary>
    private void EndTurn()
    {
        UpdateDataDeco();
        RandomCreateDeco();

        if (IsOpenBlockMsg)
        {
            IsOpenBlockMsg = false;
            Global.userDataMgr.OpenMsgBoxFromBlockReward();
        }
        else
        {
            InputPass = false;
        }

        // pan full
        if (IsEmptyZero())
        {
            backupPan.CopyBackupPan(pans);
            if (backupPan.CheckEndGame(EDirection.None))
            {
                InputPass = true;
                Global.WindowMgr.CreateMsgBox(
                    Global.DataMgr.GetInterFaceText(123), 
                    EMSG_BOX_STYLE.OK,
                    null,
                    delegate(bool bYes)
                {
                    InputPass = false;
                });
            }
        }
    }

    /// <summary>
    /// Slides every row toward x = 0 in two passes. The first pass merges each occupied cell with
    /// the next occupied cell to its right when both hold the same index other than clearNumIndex;
    /// the kept cell's index goes up by one. The second pass pulls each empty cell's nearest
    /// occupied neighbour on the right into it. Example: row [0, empty, 0, 1] merges into [1,
    /// empty, empty, 1] and compacts to [1, 1, empty, empty]. The new 1 and the old 1 do not merge
    /// in the same swipe. Grid values change at once; models only animate.
    /// </summary>
    private bool MoveLeft()
    {
        // The board before the move is copied for undo here, and that copy is committed only if
        // the move changes something.
        SaveTempRestorePan();

        bool moveCheck = false;
        bool MergeCheck = false;

        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine - 1; ++x)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    var value = pans[y][x].numTableIdx;
                    for (int x2 = x + 1; x2 < GlobalValue.MaxHorizontalLine; ++x2)
                    {
                        if (value == pans[y][x2].numTableIdx && value != GlobalValue.clearNumIndex)
                        {
                            pans[y][x].numTableIdx += 1;
                            CheckSumBlock(pans[y][x].numTableIdx);
                            pans[y][x2].numTableIdx = GlobalValue.INVALID_VALUE;
                            // sum marks a cell whose value came from a merge, so UpdateDataDeco
                            // rebuilds it with the merge flag; the flag travels with the value
                            // during compaction.
                            pans[y][x].sum = true;

                            // A non-zero score from AddScoreFromSum is written on the kept cell's
                            // number text.
                            var scroe = Global.ScoreAction.AddScoreFromSum(pans[y][x].numTableIdx);
                            if (scroe != 0)
                            {
                                pans[y][x].decoControl.textNumber.text = scroe.ToString();
                            }
                            mPlayGameWindow.UpdateDataScore();

                            MergeCheck = true;
                            ++EndCallbackCount;
                            // The removed cell's model animates into the kept cell's model. Every
                            // started animation raises EndCallbackCount, so EndCallback knows when
                            // the turn is over.
                            pans[y][x2].decoControl.model.MoveTarget(EDirection.Left, pans[y][x].GetModel(), EndCallback);
                            break;
                        }
                        else if (pans[y][x2].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            // Stops at the first occupied cell with another value; empty cells in
                            // between are skipped, so a tile merges only with its nearest occupied
                            // neighbour.
                            break;
                        }
                    }
                }
            }
            for (int x = 0; x < GlobalValue.MaxHorizontalLine - 1; ++x)
            {
                if (pans[y][x].numTableIdx == GlobalValue.INVALID_VALUE)
                {
                    for (int x2 = x + 1; x2 < GlobalValue.MaxHorizontalLine; ++x2)
                    {
                        if (pans[y][x2].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            pans[y][x].numTableIdx = pans[y][x2].numTableIdx;
                            pans[y][x2].numTableIdx = GlobalValue.INVALID_VALUE;
                            if(pans[y][x2].sum)
                            {
                                pans[y][x2].sum = false;
                                pans[y][x].sum = true;
                            }
                            ++EndCallbackCount;
                            // The moving model is sent to the target cell's position. The grid
                            // values are already moved, and EndTurn rebuilds the models from them.
                            pans[y][x2].decoControl.model.Move(EDirection.Left, pans[y][x].GetPos(), EndCallback);
                            moveCheck = true;
                            break;
                        }
                    }
                }
            }
        }

        // Only a move that changed the board becomes an undo step, and only then is the restore
        // button enabled.
        if(MergeCheck || moveCheck)
        {
            SaveCommitRestorePan();
        }

        return MergeCheck || moveCheck;
    }

    /// <summary>
    /// Mirror of MoveLeft toward the last column. Merges scan from x = MaxHorizontalLine - 1 down
    /// to 1 and look left for a partner; compaction fills each empty cell from its nearest occupied
    /// neighbour on the left. Example: row [1, 1, 1, empty] merges at x=2 into [1, empty, 2,
    /// empty], then compacts to [empty, empty, 1, 2].
    /// </summary>
    private bool MoveRight()
    {
        SaveTempRestorePan();

        bool moveCheck = false;
        bool MergeCheck = false;

        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = GlobalValue.MaxHorizontalLine - 1; x >= 1; --x)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    var value = pans[y][x].numTableIdx;
                    for (int x2 = x - 1; x2 >= 0; --x2)
                    {
                        if (value == pans[y][x2].numTableIdx && value != GlobalValue.clearNumIndex)
                        {
                            pans[y][x].numTableIdx += 1;
                            CheckSumBlock(pans[y][x].numTableIdx);
                            pans[y][x2].numTableIdx = GlobalValue.INVALID_VALUE;
                            pans[y][x].sum = true;

                            var scroe = Global.ScoreAction.AddScoreFromSum(pans[y][x].numTableIdx);
                            if (scroe != 0)
                            {
                                pans[y][x].decoControl.textNumber.text = scroe.ToString();
                            }
                            mPlayGameWindow.UpdateDataScore();

                            MergeCheck = true;
                            ++EndCallbackCount;
                            pans[y][x2].decoControl.model.MoveTarget(EDirection.Right, pans[y][x].GetModel(), EndCallback);
                            break;
                        }
                        else if (pans[y][x2].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            break;
                        }
                    }
                }
            }
            for (int x = GlobalValue.MaxHorizontalLine - 1; x >= 1; --x)
            {
                if (pans[y][x].numTableIdx == GlobalValue.INVALID_VALUE)
                {
                    for (int x2 = x - 1; x2 >= 0; --x2)
                    {
                        if (pans[y][x2].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            pans[y][x].numTableIdx = pans[y][x2].numTableIdx;
                            pans[y][x2].numTableIdx = GlobalValue.INVALID_VALUE;
                            if (pans[y][x2].sum)
                            {
                                pans[y][x2].sum = false;
                                pans[y][x].sum = true;
                            }
                            ++EndCallbackCount;
                            pans[y][x2].decoControl.model.Move(EDirection.Right, pans[y][x].GetPos(), EndCallback);
                            moveCheck = true;
                            break;
                        }
                    }
                }
            }
        }

        if(MergeCheck || moveCheck)
        {
            SaveCommitRestorePan();
        }
        
        return MergeCheck || moveCheck;
    }

    /// <summary>
    /// Same two-pass scheme, applied to each column and moving toward y = 0. Merges pair each
    /// occupied cell with the next occupied cell at a larger y, and compaction then pulls values
    /// toward row 0.
    /// </summary>
    private bool MoveUp()
    {
        SaveTempRestorePan();

        bool moveCheck = false;
        bool MergeCheck = false;

        for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
        {
            for (int y = 0; y < GlobalValue.MaxVerticalLine - 1; ++y)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    var value = pans[y][x].numTableIdx;
                    for (int y2 = y + 1; y2 < GlobalValue.MaxVerticalLine; ++y2)
                    {
                        if (value == pans[y2][x].numTableIdx && value != GlobalValue.clearNumIndex)
                        {
                            pans[y][x].numTableIdx += 1;
                            CheckSumBlock(pans[y][x].numTableIdx);
                            pans[y2][x].numTableIdx = GlobalValue.INVALID_VALUE;
                            pans[y][x].sum = true;

                            var scroe = Global.ScoreAction.AddScoreFromSum(pans[y][x].numTableIdx);
                            if (scroe != 0)
                            {
                                pans[y][x].decoControl.textNumber.text = scroe.ToString();
                            }
                            mPlayGameWindow.UpdateDataScore();

                            MergeCheck = true;
                            ++EndCallbackCount;
                            pans[y2][x].decoControl.model.MoveTarget(EDirection.Up, pans[y][x].GetModel(), EndCallback);
                            break;
                        }
                        else if (pans[y2][x].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            break;
                        }
                    }
                }
            }
            for (int y = 0; y < GlobalValue.MaxVerticalLine - 1; ++y)
            {
                if (pans[y][x].numTableIdx == GlobalValue.INVALID_VALUE)
                {
                    for (int y2 = y + 1; y2 < GlobalValue.MaxVerticalLine; ++y2)
                    {
                        if (pans[y2][x].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            pans[y][x].numTableIdx = pans[y2][x].numTableIdx;
                            pans[y2][x].numTableIdx = GlobalValue.INVALID_VALUE;
                            if (pans[y2][x].sum)
                            {
                                pans[y2][x].sum = false;
                                pans[y][x].sum = true;
                            }
                            ++EndCallbackCount;
                            pans[y2][x].decoControl.model.Move(EDirection.Up, pans[y][x].GetPos(), EndCallback);
                            moveCheck = true;
                            break;
                        }
                    }
                }
            }
        }
        if (MergeCheck || moveCheck)
        {
            SaveCommitRestorePan();
        }
        return MergeCheck || moveCheck;
    }

    /// <summary>
    /// Same two-pass scheme, applied to each column and moving toward larger y. Merges start at y =
    /// MaxVerticalLine - 1 and look toward smaller y, and compaction fills each empty cell from its
    /// nearest occupied cell at a smaller y.
    /// </summary>
    private bool MoveDown()
    {
        SaveTempRestorePan();

        bool moveCheck = false;
        bool MergeCheck = false;

        for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
        {
            for (int y = GlobalValue.MaxVerticalLine - 1; y >= 1; --y)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    var value = pans[y][x].numTableIdx;
                    for (int y2 = y - 1; y2 >= 0; --y2)
                    {
                        if (value == pans[y2][x].numTableIdx && value != GlobalValue.clearNumIndex)
                        {
                            pans[y][x].numTableIdx += 1;
                            CheckSumBlock(pans[y][x].numTableIdx);
                            pans[y2][x].numTableIdx = GlobalValue.INVALID_VALUE;
                            pans[y][x].sum = true;

                            var scroe = Global.ScoreAction.AddScoreFromSum(pans[y][x].numTableIdx);
                            if (scroe != 0)
                            {
                                pans[y][x].decoControl.textNumber.text = scroe.ToString();
                            }
                            mPlayGameWindow.UpdateDataScore();

                            MergeCheck = true;
                            ++EndCallbackCount;
                            pans[y2][x].decoControl.model.MoveTarget(EDirection.Down, pans[y][x].GetModel(), EndCallback);
                            break;
                        }
                        else if (pans[y2][x].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            break;
                        }
                    }
                }
            }
            for (int y = GlobalValue.MaxHorizontalLine - 1; y >= 1; --y)
            {
                if (pans[y][x].numTableIdx == GlobalValue.INVALID_VALUE)
                {
                    for (int y2 = y - 1; y2 >= 0; --y2)
                    {
                        if (pans[y2][x].numTableIdx != GlobalValue.INVALID_VALUE)
                        {
                            pans[y][x].numTableIdx = pans[y2][x].numTableIdx;
                            pans[y2][x].numTableIdx = GlobalValue.INVALID_VALUE;
                            if (pans[y2][x].sum)
                            {
                                pans[y2][x].sum = false;
                                pans[y][x].sum = true;
                            }
                            ++EndCallbackCount;
                            pans[y2][x].decoControl.model.Move(EDirection.Down, pans[y][x].GetPos(), EndCallback);
                            moveCheck = true;
                            break;
                        }
                    }
                }
            }
        }
        if (MergeCheck || moveCheck)
        {
            SaveCommitRestorePan();
        }
        return MergeCheck || moveCheck;
    }

    /// <summary>
    /// Applies the side effects of a merge result. Indices of 10 or more flag the block reward
    /// message and add to ClearStage: 11 adds 2, 12 adds 3, 13 adds 4, 14 adds 5, and 10 or
    /// anything above 14 adds 1. The new total is shown and reported to the stage leaderboard.
    /// Indices above 8 also go to the theme step check for the selected theme. Example: a merge
    /// reaching 12 adds 3 and also runs the theme check.
    /// </summary>
    private void CheckSumBlock(int numTableIdx)
    {
        if (numTableIdx >= 10)
        {
            IsOpenBlockMsg = true;

            uint blockStep = 1;
            switch (numTableIdx)
            {
                case 11:
                    blockStep = 2;
                    break;
                case 12:
                    blockStep = 3;
                    break;
                case 13:
                    blockStep = 4;
                    break;
                case 14:
                    blockStep = 5;
                    break;
            }
            Global.userDataMgr.userSaveData.ClearStage += blockStep;
            playGameWindow.UpdateDataClearStage();
            Global.GameServiceMgr.ReportLeaderboard(CGameServiceManager.LeaderBoardGlobalID.StageRanking, Global.userDataMgr.userSaveData.ClearStage);
        }

        if (numTableIdx > 8)
        {
            Global.userDataMgr.userSaveDataThemaStep.CheckThemaStep(Global.userDataMgr.userSaveData.SelectThemaIdx, numTableIdx);
        }
    }

    /// <summary>
    /// Rebuilds every cell's model from its grid value. Merged cells get the merge flag, which also
    /// clears sum; other occupied cells are rebuilt plainly; empty cells are set to INVALID_VALUE.
    /// </summary>
    private void UpdateDataDeco()
    {
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    if (pans[y][x].sum == true)
                    {
                        pans[y][x].sum = false;
                        pans[y][x].decoControl.ChangeModel(pans[y][x].numTableIdx, true);
                    }
                    else
                    {
                        pans[y][x].decoControl.ChangeModel(pans[y][x].numTableIdx);
                    }
                }
                else
                {
                    pans[y][x].decoControl.ChangeModel(GlobalValue.INVALID_VALUE);
                }
            }
        }
    }

    /// <summary>
    /// Puts a new tile on a random empty cell. The tile gets index 1 when Random.Range(0, 100)
    /// gives 80 to 99, about one time in five, and index 0 otherwise. It does nothing on a full
    /// board. The model is taken from pans at the cell's indexY and indexX, so those fields must
    /// match the cell's place in the grid.
    /// </summary>
    public void RandomCreateDeco()
    {
        mList.Clear();
        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                if (pans[y][x].numTableIdx == GlobalValue.INVALID_VALUE)
                {
                    mList.Add(pans[y][x]);
                }
            }
        }

        if (mList.Count == 0)
            return;

        int index = UnityEngine.Random.Range(0, mList.Count);
        CDecoControl decoControl = pans[mList[index].indexY][mList[index].indexX].decoControl;
        int value = 0;
        if (UnityEngine.Random.Range(0, 100) > 79)
        {
            value = 1;
        }
        mList[index].numTableIdx = value;
        decoControl.ChangeModel(value);
    }

    /// <summary>
    /// Copies the current board into backupPan as a pending undo step before a move.
    /// </summary>
    private void SaveTempRestorePan()
    {
        backupPan.CopyRestorePan(pans);
    }

    /// <summary>
    /// Commits the pending step so it can be undone, and enables the restore button.
    /// </summary>
    private void SaveCommitRestorePan()
    {
        backupPan.CommitRestorePan();
        playGameWindow.SetEnableRestore(true);
    }

    /// <summary>
    /// Stores the board through CommitCurPan before an item changes it.
    /// </summary>
    private void SaveCommitUseItemPan()
    {
        backupPan.CommitCurPan(pans);
    }

    /// <summary>
    /// Undoes one step when an Undo item is held and backupPan.RestorePan succeeds; only then is an
    /// item spent and the models rebuilt. The restore button is turned off once backupPan reports
    /// nothing left to restore. In every other case it returns false without spending anything.
    /// </summary>
    public bool UseItemFromRestore()
    {
        var num = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Undo];
        if (num <= 0)
            return false;
        if (backupPan.RestorePan(pans))
        {
            --num;
            Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Undo] = num;
            mPlayGameWindow.UpdateItemCount();
            UpdateDataDeco();
            if (backupPan.IsRestore == false)
            {
                mPlayGameWindow.SetEnableRestore(false);
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Switches between click mode for the magic item and normal swipe mode. Enabling needs at
    /// least one MagicClick item and returns false otherwise. It turns off the touch collider, puts
    /// the detector in click mode and marks cells: cells holding the highest index and cells
    /// holding 11 get SelectModelMode, and the rest get SelectMode. Disabling always succeeds and
    /// calls both methods on every occupied cell.
    /// </summary>
    public bool UseItemMagicMode(bool enable)
    {
        if (enable)
        {
            var num = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.MagicClick];
            if (num <= 0)
                return false;

            TouchArea.enabled = false;
            swipeDector.detecorMode = EDETECTOR_MODE.Click;

            // Starting at -1 lets any non-negative index on the board become the highest; when
            // several cells tie, all of them are treated as highest.
            int topTableIndex = -1;
            for (int y = 0; y < pans.Length; ++y)
            {
                for (int x = 0; x < pans[y].pan.Length; ++x)
                {
                    if (pans[y][x].numTableIdx > topTableIndex)
                    {
                        topTableIndex = pans[y][x].numTableIdx;
                    }
                }
            }

            Global.ShaderManager.SelectMode(enable);
            for (int y = 0; y < pans.Length; ++y)
            {
                for (int x = 0; x < pans[y].pan.Length; ++x)
                {
                    if (pans[y][x].numTableIdx > -1)
                    {
                        // 잠금 아이템은 아예 바꿀 수 없다
                        if (pans[y][x].numTableIdx != 11)
                        {
                            if (pans[y][x].numTableIdx != topTableIndex)
                                pans[y][x].SelectMode(enable);
                            else
                                pans[y][x].SelectModelMode(enable);
                        }
                        else
                        {
                            pans[y][x].SelectModelMode(enable);
                        }
                    }
                }
            }
        }
        else
        {
            TouchArea.enabled = true;
            swipeDector.detecorMode = EDETECTOR_MODE.Swipe;

            Global.ShaderManager.SelectMode(enable);
            for (int y = 0; y < pans.Length; ++y)
            {
                for (int x = 0; x < pans[y].pan.Length; ++x)
                {
                    if (pans[y][x].numTableIdx > -1)
                    {
                        pans[y][x].SelectMode(enable);
                        pans[y][x].SelectModelMode(enable);
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Removes every tile of index 0 or 1 and spends one Clean item. Returns false without spending
    /// anything when no item is held or no such tile exists. If the board ends up empty, one new
    /// tile is spawned so play can continue.
    /// </summary>
    public bool UseItemCleanMode()
    {
        var num = Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Clean];
        if (num <= 0)
            return false;

        // 지울 블록이 있는지 검색
        bool hasClearBlock = false;
        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                if (pans[y][x].numTableIdx == 0 || pans[y][x].numTableIdx == 1)
                {
                    hasClearBlock = true;
                    break;
                }
            }
            if (hasClearBlock)
                break;
        }

        if (hasClearBlock)
        {
            // The board is stored before the tiles are removed, the same way the magic item path
            // stores it.
            SaveCommitUseItemPan();
            for (int y = 0; y < pans.Length; ++y)
            {
                for (int x = 0; x < pans[y].pan.Length; ++x)
                {
                    if (pans[y][x].numTableIdx == 0 || pans[y][x].numTableIdx == 1)
                    {
                        pans[y][x].numTableIdx = GlobalValue.INVALID_VALUE;
                        pans[y][x].decoControl.ChangeModel(GlobalValue.INVALID_VALUE);
                    }
                }
            }

            --num;
            Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Clean] = num;
            mPlayGameWindow.UpdateItemCount();

            if (GetPanCount() == 0)
                RandomCreateDeco();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts the occupied cells.
    /// </summary>
    public int GetPanCount()
    {
        int count = 0;
        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    ++count;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Rebuilds the models of all occupied cells for the selected theme. It despawns them, clears
    /// the shared materials and the dynamic pool, preloads the pool for SelectThemaIdx, then calls
    /// ResetModel on each occupied cell. Grid values are not changed.
    /// </summary>
    public void RestModelAll()
    {
        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    pans[y][x].decoControl.DespawnModel();
                }
            }
        }

        Global.ShaderManager.ClearModelSharedMaterial();
        Global.DynamicPoolMgr.ForceDelecte();
        Global.DynamicPoolMgr.PreloadFromDeco(Global.userDataMgr.userSaveData.SelectThemaIdx);

        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                if (pans[y][x].numTableIdx != GlobalValue.INVALID_VALUE)
                {
                    pans[y][x].decoControl.ResetModel();
                }
            }
        }
    }

    /// <summary>
    /// Returns the highest table index on the board, or -1 if every cell holds a smaller value;
    /// GameOver uses it as the result.
    /// </summary>
    public int GetPanLastNumTableIdx()
    {
        int topNumTableIdx = -1;
        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                if (pans[y][x].numTableIdx > topNumTableIdx)
                {
                    topNumTableIdx = pans[y][x].numTableIdx;
                }
            }
        }
        return topNumTableIdx;
    }

    /// <summary>
    /// Adds up GlobalValue.GetSocreBonusTable over every cell, empty ones included, so that table
    /// must accept INVALID_VALUE.
    /// </summary>
    public int GetPanScoreBonus()
    {
        int total = 0;
        for (int y = 0; y < pans.Length; ++y)
        {
            for (int x = 0; x < pans[y].pan.Length; ++x)
            {
                total = total + GlobalValue.GetSocreBonusTable(pans[y][x].numTableIdx);
            }
        }

        return total;
    }

    /// <summary>
    /// Score lives in the save data, so it is saved and loaded with the board; LoadData must have
    /// run before it is read.
    /// </summary>
    public int Score
    {
        get { return mPanSvaeDataMgr.Score; }
        set { mPanSvaeDataMgr.Score = value; }
    }

    /// <summary>
    /// Writes the board and the current undo snapshots to PlayerPrefs; this is skipped after a game
    /// over until the next PlayGame.
    /// </summary>
    public void SavePanSaveData()
    {
        mPanSvaeDataMgr.SaveData(pans, backupPan.GetRestorePan());
    }
}

/// <summary>
/// Wraps one undo snapshot in its own serializable object so that an array of snapshots can be
/// stored.
/// </summary>
[Serializable]
public class CRestorePan
{
    public int[,] restorePan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];
}

/// <summary>
/// Stored form of a game: the score, the board indices by [y, x] and the undo snapshots, which are
/// null after EndGame.
/// </summary>
[Serializable]
public class CPanSaveData
{
    public int mScore = 0;
    public CRestorePan[] RestorePan;
    public int[,] Pan = new int[GlobalValue.MaxVerticalLine, GlobalValue.MaxHorizontalLine];
}

/// <summary>
/// Owns the stored game. LoadData must run first, because it is the only place mPanSaveData is
/// created; Score, GetNumTableIdx, SaveData and EndGame all read it. IsClearState blocks saving
/// between EndGame and PlayGame.
/// </summary>
public class CPanSaveDataMgr
{
    public static readonly string SaveKeyName = "PanSaveData";
    private CPanSaveData mPanSaveData;

    /// <summary>
    /// Limits what LoadData will deserialize. The names of CPanSaveData and CRestorePan, with or
    /// without a trailing [], return null, which leaves the formatter to resolve the type itself.
    /// Any other name throws SerializationException, which LoadData catches and treats as no save.
    /// </summary>
    private sealed class PanSaveDataBinder : System.Runtime.Serialization.SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            string name = typeName.EndsWith("[]") ? typeName.Substring(0, typeName.Length - 2) : typeName;
            if (name == typeof(CPanSaveData).FullName || name == typeof(CRestorePan).FullName)
                return null;
            throw new System.Runtime.Serialization.SerializationException("Unexpected type in pan save data: " + typeName);
        }
    }

    public int Score
    {
        get { return mPanSaveData.mScore; }
        set { mPanSaveData.mScore = value; }
    }

    public int GetNumTableIdx(int y, int x)
    {
        return mPanSaveData.Pan[y, x];
    }

    public CRestorePan[] GetRestorePan()
    {
        return mPanSaveData.RestorePan;
    }

    /// <summary>
    /// Reads the Base64 string stored under SaveKeyName, decodes it and deserializes a
    /// CPanSaveData. Returns true only when the read succeeds. A missing or empty string, including
    /// the empty one EndGame writes, or any decode or deserialize error, leaves a fresh
    /// CPanSaveData with score 0 and returns false.
    /// </summary>
    public bool LoadData()
    {
        var jsonStr = PlayerPrefs.GetString(SaveKeyName);
        if (string.IsNullOrEmpty(jsonStr))
        {
            mPanSaveData = new CPanSaveData();
            mPanSaveData.mScore = 0;
            return false;
        }

        // Unreadable or rejected data falls back to a fresh CPanSaveData and reports no save, so
        // the caller starts a new game.
        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new PanSaveDataBinder();
            System.IO.MemoryStream memory = new System.IO.MemoryStream(Convert.FromBase64String(jsonStr));
            mPanSaveData = (CPanSaveData)bf.Deserialize(memory);
        }
        catch(System.Exception e)
        {
            Debug.LogFormat("LoadData... {0}", e.Message);
            mPanSaveData = new CPanSaveData();
            mPanSaveData.mScore = 0;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Copies the grid into Pan, rebuilds RestorePan from the list, then serializes, Base64-encodes
    /// and writes the result to PlayerPrefs. A serialization error is only logged, so the stored
    /// string keeps its previous value.
    /// </summary>
    public void SaveData(CPanArray[] pans, List<int[,]> listRestorePan)
    {
        if (IsClearState)
            return;

        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                mPanSaveData.Pan[y, x] = pans[y][x].numTableIdx;
            }
        }

        // copy restore pan data
        mPanSaveData.RestorePan = new CRestorePan[listRestorePan.Count];
        for (int index = 0; index < listRestorePan.Count; ++index)
        {
            mPanSaveData.RestorePan[index] = new CRestorePan();
            for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
            {
                for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
                {
                    mPanSaveData.RestorePan[index].restorePan[y, x] = listRestorePan[index][y, x];
                }
            }
        }

        try
        {
            BinaryFormatter bf = new BinaryFormatter();
            System.IO.MemoryStream memory = new System.IO.MemoryStream();
            bf.Serialize(memory, mPanSaveData);
            var jsonData = System.Convert.ToBase64String(memory.GetBuffer());
            PlayerPrefs.SetString(SaveKeyName, jsonData);
            PlayerPrefs.Save();
        }
        catch (System.Exception e)
        {
            Debug.LogFormat("RestorePan SaveData {0}", e.Message);
        }
    }

    /// <summary>
    /// True after EndGame and false after PlayGame; it starts false.
    /// </summary>
    private bool IsClearState { get; set; }

    public void PlayGame()
    {
        IsClearState = false;
    }

    /// <summary>
    /// Marks every cell empty, drops the undo snapshots, stores an empty string so LoadData reports
    /// no save, and blocks SaveData until PlayGame runs.
    /// </summary>
    public void EndGame()
    {
        for (int y = 0; y < GlobalValue.MaxVerticalLine; ++y)
        {
            for (int x = 0; x < GlobalValue.MaxHorizontalLine; ++x)
            {
                mPanSaveData.Pan[y, x] = GlobalValue.INVALID_VALUE;
            }
        }

        mPanSaveData.RestorePan = null;

        PlayerPrefs.SetString(SaveKeyName, string.Empty);
        PlayerPrefs.Save();
        IsClearState = true;
    }
}
