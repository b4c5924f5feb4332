// Job 19 (save and resume) and the rules it rests on: user data and board round trips, corrupt saves.
// Uses Board (BoardTests.cs) to set the board.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Theory]
    [InlineData("pause")]
    [InlineData("quit")]
    public void LeavingSaves_NextStartResumesBoardCoinsItemsScore(string leave)
    {
        string prefs = TestGame.NewPrefsFile();
        var game = TestGame.Play(prefs);
        // Two 2 pieces merge on the swipe, giving the moved board and a score of 10 to check after
        // the restart.
        Board.Set("2 2 . . / . . . . / . . . . / . . . .");
        string before = game.Command("swipe left");
        Global.userDataMgr.userSaveData.Coin = 321;
        Global.userDataMgr.userSaveData.Items[EITEM_TYPE.UNDO] = 2;
        // An ad time written under another locale does not make the save count as corrupt.
        Global.userDataMgr.userSaveData.ADrewardVideoTime = "2026. 12. 13. 오후 11:00:00";
        // Pause and quit both save the board, the user data and the score.
        game.Command(leave);

        // A new run from the same preferences file must show the same board and values.
        string after = TestGame.Play(prefs).Show();

        Assert.Contains("Score: 10", before);
        Assert.Equal(Board.Shown(before), Board.Shown(after));
        Assert.Contains("Score: 10", after);
        Assert.Contains("Coin: 321", after);
        Assert.Contains("Count: 2", after);
        // The undo button is usable after the restart, so the history of the last swipe was saved
        // too.
        Assert.Contains("(PlayGameWindow/ModeDef/Restore)\n", after);
    }

    [Fact]
    public void Resume_ShowsInterstitialOnlyWhenThePauseTimerAllows()
    {
        var game = TestGame.Play();

        game.Command("pause");
        // A pause just now leaves the pause timer unexpired, so resuming shows no interstitial.
        Assert.DoesNotContain("interstitial shown", ConsoleLog.During(() => game.Command("resume")));

        // The pause time is set one second in the past, then saved and loaded again so the next
        // resume reads it.
        Global.userDataMgr.userSaveData.ADinterstitialTimePause = DateTime.Now.AddSeconds(-1).ToString();
        Global.userDataMgr.SaveData();
        Global.userDataMgr.LoadData();
        Assert.Contains("interstitial shown", ConsoleLog.During(() => game.Command("resume")));
    }

    [Theory]
    [InlineData("UserSaveData")]
    [InlineData("PanSaveData")]
    public void CorruptSave_StartsFresh(string key)
    {
        string prefs = TestGame.NewPrefsFile();
        // The preferences hold a string under the save key that does not load as save data.
        File.WriteAllText(prefs, "{\"strings\":{\"" + key + "\":\"AAEAAAD/////\"}}");
        var game = TestGame.Play(prefs);

        // The corrupt save is dropped and a fresh start follows: no coins, 5 undo items and a new
        // two-piece board.
        Assert.Contains("Coin: 0", game.Show());
        Assert.Equal(5, Global.userDataMgr.userSaveData.Items[EITEM_TYPE.UNDO]);
        Assert.Equal(2, Global.PanMgr.GetPanCount());
    }

    [Fact]
    public void UserData_RoundTripKeepsInventoryCollectionPagesStepsAndTimers()
    {
        TestGame.Boot();
        var data = Global.userDataMgr.userSaveData;
        data.Inventory[1] = new Dictionary<int, int> { { 101, 2 } };
        data.CollectThemaObject[1] = new List<int> { 101, 102 };
        data.OpenThemaPage[1] = 3;
        data.ThemaPans[0][1] = 101;
        data.BestScores[0] = 77;
        data.ClearStage = 4;
        Global.userDataMgr.userSaveDataThemaStep.AddNextThemaStep(2);
        // Setting the reward video timer makes IsRewardVideo false after loading.
        Global.userDataMgr.SetLastADrewardVideoTimer();

        // A new manager loads from the stored save, so every value below went through the save.
        var loaded = new UserDataManager();
        loaded.LoadData();

        Assert.Equal(2, loaded.userSaveData.Inventory[1][101]);
        Assert.Equal(new List<int> { 101, 102 }, loaded.userSaveData.CollectThemaObject[1]);
        Assert.Equal(3, loaded.userSaveData.OpenThemaPage[1]);
        Assert.Equal(101, loaded.userSaveData.ThemaPans[0][1]);
        Assert.Equal(77, loaded.userSaveData.BestScores[0]);
        // ClearStage is unsigned, so the expected value is 4u.
        Assert.Equal(4u, loaded.userSaveData.ClearStage);
        // The clean item was not touched, so its starting count of 5 survives the round trip.
        Assert.Equal(5, loaded.userSaveData.Items[EITEM_TYPE.CLEAN]);
        Assert.True(loaded.userSaveDataThemaStep.OpenThemaStep.ContainsKey(2));
        Assert.False(loaded.IsRewardVideo);
    }
}
