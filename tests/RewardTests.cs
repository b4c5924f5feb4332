// Jobs 9 (block reward) and 10 (balloon reward), and the reward rules they rest on: REWARD rows granted,
// a theme's full collection rewarded once. Uses Board (BoardTests.cs) to set the board.
using System.Linq;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests
{
    /// <summary>
    /// Reads userSaveData each time, so it follows the data of whichever run was started last.
    /// </summary>
    static UserSaveData Data { get { return Global.userDataMgr.userSaveData; } }

    static int Owned(int thema)
    {
        // Sums the counts of every object owned in the theme, or 0 when the theme has no inventory
        // entry; an inventory of {101: 2, 102: 1} gives 3.
        return Data.Inventory.ContainsKey(thema) ? Data.Inventory[thema].Values.Sum() : 0;
    }

    [Fact]
    public void MergeToTenOpensBlockRewardWithAThemeObjectAndLocksInputUntilOk()
    {
        var game = TestGame.Play();
        // Two 9 pieces merge into a 10 on the swipe, which opens the block reward box.
        Board.Set(". 9 9 . / . . . . / . . . . / . . . .");
        string screen = game.Command("swipe left");
        Assert.Contains("(MsgBoxBlockReward/ChallengeBtn)", screen);
        // The reward puts one object of theme 0 in the inventory and one entry in its collection.
        Assert.Equal(1, Owned(0));
        Assert.Single(Data.CollectThemaObject[0]);
        var saved = new UserDataManager();
        // A fresh manager loading the save finds the object, so the reward is saved when given.
        saved.LoadData();
        Assert.Equal(1, saved.userSaveData.Inventory[0].Values.Sum());
        string board = Board.Shown(screen);
        // While the reward box is open a swipe leaves the board unchanged.
        Assert.Equal(board, Board.Shown(game.Command("swipe right")));

        screen = game.Command("click MsgBoxBlockReward/OK");
        Assert.DoesNotContain("[MsgBoxBlockReward]", screen);
        // After OK the board takes swipes again.
        Assert.NotEqual(board, Board.Shown(game.Command("swipe right")));

        // The next one goes to the mission; both boxes leave the box count.
        Board.Set(". 9 9 . / . . . . / . . . . / . . . .");
        game.Command("swipe left");
        // The mission button closes the box and opens the mission window.
        screen = game.Command("click MsgBoxBlockReward/MissionBtn");
        Assert.Contains("[ThemaMissionWindow]", screen);
        // Neither reward box is left in the popup count.
        Assert.Equal(0, Global.WindowMgr.GetPopupCount());
    }

    // Challenge: a watched video draws a second object (seed 1) or fails (seed 0); an unwatched one says so.
    [Theory]
    [InlineData(ShowResult.Finished, 1, "RewardText: You won a second object", 2)]
    [InlineData(ShowResult.Finished, 0, "RewardText: Fail", 1)]
    [InlineData(ShowResult.Skipped, 0, "Text: The video is not ready", 1)]
    public void ChallengeWatchesAVideoForASecondObject(ShowResult result, int seed, string shown, int owned)
    {
        var game = TestGame.Play();
        Board.Set(". 9 9 . / . . . . / . . . . / . . . .");
        game.Command("swipe left");
        Advertisement.NextResult = result;
        // The seed fixes the random draw: in these rows seed 1 wins the second object and seed 0
        // fails.
        UnityEngine.Random.InitState(seed);
        string screen = game.Command("click MsgBoxBlockReward/ChallengeBtn");
        Assert.Contains(shown, screen);
        // The challenge button leaves the box only after a finished video; after a skipped one it
        // stays to try again.
        Assert.Equal(result == ShowResult.Finished, !screen.Contains("(MsgBoxBlockReward/ChallengeBtn)"));
        // Reward2 exists only when the second object was won.
        Assert.Equal(owned == 2, GameHost.Find("MsgBoxBlockReward/Reward2") != null);
        Assert.Equal(owned, Owned(0));
    }

    // The balloon's video gives coins (seed 1) or an item (seed 0), then stays away, also after a restart;
    // a video not watched gives nothing and the balloon comes back.
    [Theory]
    [InlineData(ShowResult.Finished, 1, "Text: You got coins")]
    [InlineData(ShowResult.Finished, 0, "Text: You got an item")]
    [InlineData(ShowResult.Skipped, 0, null)]
    public void BalloonVideoGivesCoinsOrAnItemThenCoolsDown(ShowResult result, int seed, string shown)
    {
        // A preferences file is kept so the reward and cooldown can be checked after a restart.
        string prefs = TestGame.NewPrefsFile();
        var game = TestGame.Play(prefs);
        Advertisement.NextResult = result;
        UnityEngine.Random.InitState(seed);
        string screen = game.Command("click PlayGameWindow/Balloon/Button");
        if (shown == null)
        {
            // A video that was not watched shows no cash box, keeps the balloon and gives no
            // coins.
            Assert.DoesNotContain("[MsgBoxCash]", screen);
            Assert.Contains("(PlayGameWindow/Balloon/Button)", screen);
            Assert.Equal(0, Data.Coin);
            return;
        }
        Assert.Contains(shown, screen);
        Assert.DoesNotContain("(PlayGameWindow/Balloon/Button)", screen);
        screen = game.Command("click MsgBoxCash/OK");
        // Starting data holds 0 coins and 15 items in total, so gained counts what the balloon
        // added; 40 coins and 15 items give 40.
        int gained = Data.Coin + Data.Items.Values.Sum() - 15;
        Assert.True(gained > 0);
        Assert.Equal(Data.Coin.ToString(), Board.Label(screen, "Coin"));
        Assert.Equal(Data.Items[EITEM_TYPE.UNDO].ToString(), Board.Label(screen, "Count"));

        // A second click right away shows no cash box.
        screen = game.Command("click PlayGameWindow/Balloon/Button");
        Assert.DoesNotContain("[MsgBoxCash]", screen);
        game.Command("pause");
        game = TestGame.Play(prefs);
        // The gain was saved at pause and loads unchanged in the new run.
        Assert.Equal(gained, Data.Coin + Data.Items.Values.Sum() - 15);
        // A second after the restart the balloon is still not back.
        Assert.DoesNotContain("(PlayGameWindow/Balloon/Button)", game.Command("wait 1"));
    }

    // REWARD rows: a coin row adds its count; an id with no row grants nothing.
    [Theory]
    [InlineData(10, EUPDATE_UI_TYPE.UpDataCoin, 100)]
    [InlineData(99, EUPDATE_UI_TYPE.None, 0)]
    public void RewardRowsGrantTheirCount(int rewardId, EUPDATE_UI_TYPE update, int coins)
    {
        TestGame.Play();
        // Row 10 adds 100 coins and asks for a coin update; id 99 has no row, so nothing is
        // granted and no update is asked for.
        Assert.Equal(update, Data.AddRewardItem(rewardId));
        Assert.Equal(coins, Data.Coin);
        // Items are untouched in both rows: the 15 of the starting data.
        Assert.Equal(15, Data.Items.Values.Sum());
    }

    [Fact]
    public void FullCollectionOfAThemeGivesItsRewardOnce()
    {
        var game = TestGame.Play();
        Assert.False(Data.CheckCollectThemaObject(1, 110));
        // Collecting the same object twice counts once and completes nothing.
        Assert.False(Data.CheckCollectThemaObject(1, 110));
        Assert.False(Data.CheckCollectThemaObject(1, 111));
        Assert.DoesNotContain("[MsgBoxPoint]", game.Command("show"));
        // Object 112 completes theme index 1, which the message shows as Theme 2, with a reward of
        // 100.
        Assert.True(Data.CheckCollectThemaObject(1, 112));
        string screen = game.Command("show");
        Assert.Contains("Text: Theme 2 collection complete", screen);
        Assert.Contains("Count: x100", screen);
        screen = game.Command("click MsgBoxPoint/OK");
        // The 100 coins are added when OK closes the box.
        Assert.Equal("100", Board.Label(screen, "Coin"));
        // Collecting 112 again returns false, so the theme's reward is not given twice.
        Assert.False(Data.CheckCollectThemaObject(1, 112));
    }
}
