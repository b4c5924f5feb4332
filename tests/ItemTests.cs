// Jobs 5 to 8 (restart, undo, magic and clean items) and the item spending they rest on.
using System;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ItemTests
{
    const string Start = "0 0 . . / . . 2 . / . . . . / . . . .";

    static int Pieces(string shown) { return shown.Split(' ').Count(c => c != "." && c != "/"); }

    [Fact]
    public void RestartNoGoesOnPlaying()
    {
        var game = TestGame.Play();
        Board.Set(Start);
        Assert.Contains("Restart the game?", game.Command("click PlayGameWindow/ModeDef/RestartBtn"));
        // While the restart question is open, a swipe must leave the board exactly as Start, so
        // board input is held until the box closes.
        Assert.Equal(Start, Board.Shown(game.Command("swipe left")));
        // No closes the box without restarting, so the same Start board is still shown afterwards.
        string screen = game.Command("click MsgBox/No");
        Assert.DoesNotContain("[MsgBox]", screen);
        Assert.Equal(Start, Board.Shown(screen));
        // Play goes on after No: swiping left merges the two level 0 pieces of the top row into a
        // 1 and slides the 2 to the left edge.
        Board.AssertMovedTo("1 . . . / 2 . . . / . . . . / . . . .", Board.Shown(game.Command("swipe left")));
    }

    // Yes, then the rewarded-video offer: its yes shows the ad and a rewarded ad adds the bonus piece.
    [Theory]
    [InlineData("No", false, 2)]
    [InlineData("Yes", false, 3)]
    [InlineData("Yes", true, 2)]
    public void RestartYesOffersVideoThenNewBoard(string offer, bool skipReward, int pieces)
    {
        var game = TestGame.Play();
        Board.Set("5 5 6 . / . . . . / . . . . / . . . .");
        // The three rows cover both outcomes: Yes with a granted reward gives three pieces, while
        // Yes with a skipped reward gives two, the same as No.
        MobileAds.SkipReward = skipReward;
        game.Command("click PlayGameWindow/ModeDef/RestartBtn");
        Assert.Contains("Watch a video to restart with a bonus piece?", game.Command("click MsgBox/Yes"));
        // offer is "No" or "Yes", the two buttons of the video question.
        string screen = game.Command("click MsgBox/" + offer);
        Assert.DoesNotContain("[MsgBox]", screen);
        string shown = Board.Shown(screen);
        Assert.Equal(pieces, Pieces(shown));
        // The bonus piece is found by its table index, RewardVideoDecoObjectNumtableIdx, in the
        // shown text; it must be there exactly when three pieces are counted.
        Assert.Equal(pieces == 3, shown.Contains(GlobalValue.RewardVideoDecoObjectNumtableIdx.ToString()));
        Assert.DoesNotContain("5", shown);
        // A restart also puts the score back to 0, whichever answer was given.
        Assert.Equal(0, Global.PanMgr.Score);
        // The swipe direction depends on whether the top-left cell is empty; the board must
        // change, which shows the new board takes input.
        Assert.NotEqual(shown, Board.Shown(game.Command("swipe " + (shown.StartsWith(".") ? "up" : "down"))));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 3)]
    [InlineData(ShowResult.Skipped, 2)]
    public void RestartFromResultShowsVideo(ShowResult result, int pieces)
    {
        var game = TestGame.Play();
        // No two equal pieces touch in any row or column of this checkerboard, so the swipe can
        // neither move nor merge and the game ends on the result screen.
        Board.Set("0 1 0 1 / 1 0 1 0 / 0 1 0 1 / 1 0 1 0");
        Assert.Contains("Title", game.Command("swipe left"));
        // Finished gives the three-piece board with the bonus; Skipped gives the plain two-piece
        // board.
        Advertisement.NextResult = result;
        string screen = game.Command("click PlayGameWindow/ModeResult/RestartBtn");
        // Restarting from the result screen removes its Title label and returns to the default
        // mode's buttons.
        Assert.Null(Board.Label(screen, "Title"));
        Assert.Contains("(PlayGameWindow/ModeDef/RestartBtn)", screen);
        Assert.Contains("[MainMenuWindow]", screen);
        // The fireworks of the result screen must be switched off for the new game.
        Assert.False(Global.PanMgr.FireWork.gameObject.activeSelf);
        Assert.Equal(pieces, Pieces(Board.Shown(screen)));
    }

    [Fact]
    public void UndoRestoresTheBoardBeforeTheLastSwipe()
    {
        var game = TestGame.Play();
        Board.Set(Start);
        string screen = game.Command("swipe left");
        // A line that ends right after the button name marks the undo button as usable; " off"
        // after the name marks it as refused.
        Assert.Contains("(PlayGameWindow/ModeDef/Restore)\n", screen);
        screen = game.Command("click PlayGameWindow/ModeDef/Restore");
        Assert.Equal(Start, Board.Shown(screen));
        // The undo count starts at 5, so one undo leaves 4.
        Assert.Equal("4", Board.Window.mRestoreCount.text);
        // Only one step is kept: after a single undo the button is already off.
        Assert.Contains("(PlayGameWindow/ModeDef/Restore) off", screen);
        Assert.Equal(Start, Board.Shown(game.Command("click PlayGameWindow/ModeDef/Restore")));
        // The second click changes nothing and spends nothing, so the count is still 4.
        Assert.Equal(4, Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Undo]);
    }

    [Fact]
    public void UndoHistoryStartsEmptyOnANewBoard()
    {
        var game = TestGame.Play();
        Board.Set(Start);
        game.Command("swipe left");
        game.Command("swipe right");
        game.Command("click PlayGameWindow/ModeDef/RestartBtn");
        // Yes confirms the restart and the following No declines the video, giving a new board
        // without the bonus piece.
        game.Command("click MsgBox/Yes");
        game.Command("click MsgBox/No");
        Board.Set(Start);
        game.Command("swipe left");
        // The click spends one undo (5 to 4) and the button then goes off, so only the swipe made
        // after the restart was kept; the two earlier swipes are gone.
        Assert.Contains("(PlayGameWindow/ModeDef/Restore) off", game.Command("click PlayGameWindow/ModeDef/Restore"));
        Assert.Equal(4, Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Undo]);
    }

    [Fact]
    public void UndoWithNoItemChangesNothing()
    {
        var game = TestGame.Play();
        Board.Set(Start);
        string moved = Board.Shown(game.Command("swipe left"));
        // The item count is set to zero after the swipe, so there is a step to undo but nothing to
        // spend.
        Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Undo] = 0;
        Assert.Equal(moved, Board.Shown(game.Command("click PlayGameWindow/ModeDef/Restore")));
        // A refused undo leaves the count at 0 rather than taking it below zero.
        Assert.Equal(0, Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Undo]);
    }

    [Fact]
    public void MagicRaisesTheTappedPieceOnly()
    {
        var game = TestGame.Play();
        Board.Set("0 1 . . / . . 2 . / . . . . / . . 11 12");
        // Entering magic mode swaps in the ModeMagic buttons, shown here by its cancel button.
        string screen = game.Command("click PlayGameWindow/ModeDef/Magic");
        Assert.Contains("(PlayGameWindow/ModeMagic/CancelBtn)", screen);
        // The top-level piece, a locked level 11 piece and an empty cell refuse; the mode stays.
        game.Command("tap Pan33");
        game.Command("tap Pan32");
        screen = game.Command("tap Pan10");
        Assert.Contains("(PlayGameWindow/ModeMagic/CancelBtn)", screen);
        Assert.Equal("0 1 . . / . . 2 . / . . . . / . . 11 12", Board.Shown(screen));
        // Pan names give row then column from the top-left, counting from 0, so Pan12 is the 2 in
        // the second row; it rises to 3 and no other cell changes.
        screen = game.Command("tap Pan12");
        Assert.Equal("0 1 . . / . . 3 . / . . . . / . . 11 12", Board.Shown(screen));
        // The magic count drops from 5 to 4 only on this accepted tap; the three refused taps
        // spent nothing.
        Assert.Equal("4", Board.Window.mMagicCount.text);
        Assert.Contains("(PlayGameWindow/ModeDef/Magic)", screen);
        Assert.DoesNotContain("CancelBtn", screen);
        // Back in play: swipes slide again.
        Board.AssertMovedTo("0 1 . . / 3 . . . / . . . . / 11 12 . .", Board.Shown(game.Command("swipe left")));
    }

    [Fact]
    public void MagicCancelReturnsToPlay()
    {
        var game = TestGame.Play();
        Board.Set("0 1 . . / . . 2 . / . . . . / . . . .");
        game.Command("click PlayGameWindow/ModeDef/Magic");
        string screen = game.Command("click PlayGameWindow/ModeMagic/CancelBtn");
        Assert.DoesNotContain("CancelBtn", screen);
        // Cancel spends no item, so the count stays at 5.
        Assert.Equal("5", Board.Window.mMagicCount.text);
        Board.AssertMovedTo("0 1 . . / 2 . . . / . . . . / . . . .", Board.Shown(game.Command("swipe left")));
        game.Command("tap Pan00");
        // After cancel a tap no longer raises a piece: the top-left 0 keeps numTableIdx 0.
        Assert.Equal(0, Global.PanMgr.pans[0][0].numTableIdx);
    }

    [Fact]
    public void MagicWithNoItemIsRefused()
    {
        var game = TestGame.Play();
        // With no magic item left, the Magic button must not enter the mode.
        Global.userDataMgr.userSaveData.Items[EITEM_TYPE.MagicClick] = 0;
        string screen = game.Command("click PlayGameWindow/ModeDef/Magic");
        Assert.DoesNotContain("CancelBtn", screen);
        // The touch area stays enabled, so the board still takes input as in normal play.
        Assert.True(Global.PanMgr.TouchArea.enabled);
    }

    [Fact]
    public void CleanRemovesLevelZeroAndOnePieces()
    {
        var game = TestGame.Play();
        // Levels 0 and 1 are spread over three rows so that every such piece must be found, not
        // only those in one row.
        Board.Set("0 1 2 . / 1 . . 3 / . . 0 . / . . . .");
        string screen = game.Command("click PlayGameWindow/ModeDef/Clean");
        // The 0 and 1 pieces vanish where they stand; the 2 and 3 keep their cells and nothing
        // slides.
        Assert.Equal(". . 2 . / . . . 3 / . . . . / . . . .", Board.Shown(screen));
        // One clean item is spent, 5 to 4.
        Assert.Equal("4", Board.Window.mCleanCount.text);
        // Clean works at once, and its mode object is inactive afterwards.
        Assert.False(Board.Window.ModeClean.activeSelf);
    }

    // Nothing of level 0 or 1, or no clean item: refused, count kept. Only small pieces: one new piece after.
    [Theory]
    [InlineData("2 3 . . / . . . . / . . . . / . . . .", 5, "2 3 . . / . . . . / . . . . / . . . .", 5)]
    [InlineData("0 1 . . / . . . . / . . . . / . . . .", 0, "0 1 . . / . . . . / . . . . / . . . .", 0)]
    [InlineData("0 1 . . / . . . . / . . . . / . . . .", 5, null, 4)]
    public void CleanRefusesOrRefills(string board, int items, string after, int count)
    {
        var game = TestGame.Play();
        Board.Set(board);
        // The clean count is set per row before the click: 5 for the board without small pieces, 0
        // and then 5 for the board of only small pieces.
        Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Clean] = items;
        string shown = Board.Shown(game.Command("click PlayGameWindow/ModeDef/Clean"));
        // A null after marks the refill row; its empty expected board is compared through
        // AssertMovedTo rather than exact equality.
        if (after != null)
            Assert.Equal(after, shown);
        else
            Board.AssertMovedTo(". . . . / . . . . / . . . . / . . . .", shown);
        // The count stays 5 when there is nothing to clean, stays 0 when there is no item, and
        // becomes 4 when the clean is spent.
        Assert.Equal(count, Global.userDataMgr.userSaveData.Items[EITEM_TYPE.Clean]);
    }
}
