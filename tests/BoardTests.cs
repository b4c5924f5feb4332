// Jobs 3 and 4 (swipe, game over and result) and the board rules they rest on: slide and merge once per direction,
// the game-over check (CBackupPan.CheckEndGame) and the undo history with its limit.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    [Fact]
    public void SwipeMergesOnceScoresAndAddsOnePiece()
    {
        var game = TestGame.Play();
        Board.Set("1 1 1 . / 2 . 2 . / . . . . / . . . .");
        string screen = game.Command("swipe left");
        Board.AssertMovedTo("2 1 . . / 3 . . . / . . . . / . . . .", Board.Shown(screen));
        Assert.Equal("15", Board.Label(screen, "Score"));
        Assert.Equal("0", Board.Label(screen, "BestScore"));
    }

    [Fact]
    public void SwipeThatMovesNothingChangesNothing()
    {
        var game = TestGame.Play();
        Board.Set("1 2 . . / 3 . . . / . . . . / . . . .");
        string screen = game.Command("swipe left");
        Assert.Equal("1 2 . . / 3 . . . / . . . . / . . . .", Board.Shown(screen));
        Assert.False(Board.Window.mRestore.isEnabled);
        // Input is released: the next swipe moves.
        Board.AssertMovedTo(". . 1 2 / . . . 3 / . . . . / . . . .", Board.Shown(game.Command("swipe right")));
    }

    // A piece above level 11 carries one effect: a move returns the old model's effect to its pool, so a reused model gets one.
    [Fact]
    public void HighPieceKeepsOneEffectAsItMoves()
    {
        var game = TestGame.Play();
        Board.Set("12 . . . / . . . . / . . . . / . . . .");
        game.Command("swipe right");
        var model = Global.PanMgr.pans[0][3].decoControl.model.transform;
        Assert.Equal(1, Enumerable.Range(0, model.childCount).Count(i => model.GetChild(i).name == "FX_eff"));
    }

    // A swipe that only merges holds input until its merge has ended: a quick second swipe is dropped.
    [Fact]
    public void MergeOnlySwipeHoldsInputUntilItsTurnEnds()
    {
        var game = TestGame.Play();
        Board.Set("0 0 . . / . . . . / . . . . / 2 . . .");
        var centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        GameHost.Touch(centre, centre + Vector3.left * 200f);
        GameHost.Touch(centre, centre + Vector3.up * 200f);
        Board.AssertMovedTo("1 . . . / . . . . / . . . . / 2 . . .", Board.Shown(game.Command("show")));
    }

    // Levels above 8 advance the theme step; 10 and above raise the clear count (by 1, 11 by 2 ... 14 by 5).
    [Theory]
    [InlineData(7, 8, 1)]
    [InlineData(8, 9, 1)]
    [InlineData(9, 10, 2)]
    [InlineData(11, 12, 4)]
    public void HighMergesAdvanceThemeStepAndClearCount(int level, int step, int clearCount)
    {
        var game = TestGame.Play();
        Board.Set(level + " " + level + " . . / . . . . / . . . . / . . . .");
        string screen = game.Command("swipe left");
        Assert.Equal(step, Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep[0]);
        Assert.Equal(clearCount.ToString(), Board.Label(screen, "ClearCount"));
    }

    [Fact]
    public void FullBoardWithNoMoveWarnsThenEndsInResult()
    {
        var game = TestGame.Play();
        UnityEngine.Random.InitState(3);
        Board.Set("2 3 2 . / 4 3 2 3 / 9 2 3 2 / 4 3 2 3");
        Global.PanMgr.Score = 100;
        Global.PanMgr.SavePanSaveData();
        string screen = game.Command("swipe right");
        Assert.Contains("No space left", screen);
        game.Command("click MsgBox/OK");
        screen = game.Command("swipe left");
        Assert.Contains("  Title: Good", screen);
        Assert.Equal("100", Board.Label(screen, "Result"));
        Assert.Equal("770", Board.Label(screen, "Bonus"));
        Assert.Equal("870", Board.Label(screen, "Total"));
        Assert.Equal("13", Board.Label(screen, "CoinCount"));
        Assert.Equal("13", Board.Label(screen, "Coin"));
        Assert.Equal("870", Board.Label(screen, "BestScore"));
        Assert.DoesNotContain("[MainMenuWindow]", screen);
        Assert.Equal(new[] { true, false, false }, Board.Window.Stars.Select(s => s.enabled));
        Assert.False(Board.Window.GetItem.activeSelf);
        Assert.True(Global.PanMgr.FireWork.gameObject.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString(CPanSaveDataMgr.SaveKeyName));
    }

    [Fact]
    public void FullBoardWithAMoveLeftGoesOn()
    {
        var game = TestGame.Play();
        Board.Set("2 3 2 3 / 4 2 3 4 / 9 3 2 5 / 4 2 1 .");
        string screen = game.Command("swipe down");
        Assert.DoesNotContain("No space left", screen);
        string full = Board.Shown(screen);
        Assert.DoesNotContain(".", full);
        screen = game.Command("swipe up");
        Assert.Equal(full, Board.Shown(screen));
        Assert.Null(Board.Label(screen, "Title"));
        Assert.StartsWith("4 2 4 ", Board.Shown(game.Command("swipe left")).Split(" / ")[1]);
    }

    // Each direction merges a pair once, then slides; the last case merges without sliding and still ends the turn.
    [Theory]
    [InlineData("left", "0 0 0 0 / 1 0 0 . / 2 . 2 2 / 3 3 4 4", "1 1 . . / 1 1 . . / 3 2 . . / 4 5 . .", 70)]
    [InlineData("right", "0 0 0 0 / . 0 0 1 / 2 2 . 2 / 4 4 3 3", ". . 1 1 / . . 1 1 / . . 2 3 / . . 5 4", 70)]
    [InlineData("up", "0 . 5 . / 0 14 . . / 0 . 5 . / 0 14 5 .", "1 14 6 . / 1 14 5 . / . . . . / . . . .", 80)]
    [InlineData("down", "1 3 . . / 1 . . . / 2 . . . / . 3 . .", ". . . . / . . . . / 2 . . . / 2 4 . .", 25)]
    [InlineData("left", "5 5 . . / . . . . / . . . . / 2 . . 2", "6 . . . / . . . . / . . . . / 3 . . .", 90)]
    public void SlideAndMergeOncePerDirection(string direction, string before, string after, int score)
    {
        var game = TestGame.Play();
        Board.Set(before);
        string screen = game.Command("swipe " + direction);
        Board.AssertMovedTo(after, Board.Shown(screen));
        Assert.Equal(score, Global.PanMgr.Score);
    }

    // CheckEndGame runs after the swipe in `dir` moved nothing; true means no move is left. A merge with no slide after it is a move.
    [Theory]
    [InlineData("14 1 0 1 / 14 0 1 0 / 0 1 0 1 / 1 0 1 0", EDirection.Right, true)]
    [InlineData("0 1 0 1 / 1 0 1 0 / 0 1 0 1 / 0 2 3 4", EDirection.Left, false)]
    [InlineData("0 1 0 1 / 1 0 1 0 / 0 1 0 1 / 1 0 3 3", EDirection.Up, false)]
    [InlineData("0 1 0 1 / 1 0 1 0 / 3 3 0 1 / 1 0 1 0", EDirection.Down, false)]
    [InlineData(". . . . / 0 1 0 1 / 1 0 1 0 / 0 1 0 1", EDirection.Down, false)]
    [InlineData("0 1 0 1 / 1 0 1 0 / 0 1 0 1 / 0 2 3 4", EDirection.Down, false)]
    [InlineData("5 5 0 1 / 1 0 1 0 / 0 1 0 1 / 1 0 1 0", EDirection.None, false)]
    [InlineData("0 1 0 1 / 1 0 1 0 / 0 1 0 1 / 1 0 1 0", EDirection.None, true)]
    public void CheckEndGameFindsAnyMoveLeft(string board, EDirection dir, bool over)
    {
        var backup = new CBackupPan();
        backup.CopyBackupPan(Board.Plain(board));
        Assert.Equal(over, backup.CheckEndGame(dir));
    }

    [Fact]
    public void UndoHistoryKeepsTheNewestMaxRestoreCnt()
    {
        var backup = new CBackupPan();
        var pans = Board.Plain(". . . . / . . . . / . . . . / . . . .");
        for (int i = 0; i <= GlobalValue.MaxRestoreCnt; ++i)
        {
            pans[0][0].numTableIdx = i;
            backup.CopyRestorePan(pans);
            pans[0][0].numTableIdx = 9;
            backup.CommitRestorePan();
        }
        for (int i = GlobalValue.MaxRestoreCnt; i > 0; --i)
        {
            Assert.True(backup.RestorePan(pans));
            Assert.Equal(i, pans[0][0].numTableIdx);
        }
        Assert.False(backup.IsRestore);
        Assert.False(backup.RestorePan(pans));
        Assert.Equal(1, pans[0][0].numTableIdx);
    }
}

/// <summary>Boards written as rows of levels ('.' empty), rows split by '/'.</summary>
public static class Board
{
    public static CPlayGameWindow Window
    {
        get { return Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.PLAY_GAME); }
    }

    static int[][] Parse(string rows)
    {
        return rows.Split('/').Select(r => r.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(c => c == "." ? GlobalValue.INVALID_VALUE : int.Parse(c)).ToArray()).ToArray();
    }

    /// <summary>Puts the levels on the live board and shows their models.</summary>
    public static void Set(string rows)
    {
        var levels = Parse(rows);
        for (int y = 0; y < levels.Length; ++y)
            for (int x = 0; x < levels[y].Length; ++x)
            {
                var pan = Global.PanMgr.pans[y][x];
                pan.numTableIdx = levels[y][x];
                pan.decoControl.ChangeModel(pan.numTableIdx);
            }
    }

    /// <summary>A board of bare cells, for the rules that take the pans alone.</summary>
    public static CPanArray[] Plain(string rows)
    {
        return Parse(rows).Select(r => new CPanArray
        {
            pan = r.Select(v => { var p = new GameObject("Pan").AddComponent<CPanObject>(); p.numTableIdx = v; return p; }).ToArray()
        }).ToArray();
    }

    /// <summary>The board as the screen shows it.</summary>
    public static string Shown(string screen)
    {
        var lines = screen.Split('\n').Select(l => l.TrimEnd('\r'));
        var rows = lines.SkipWhile(l => l != "[board]").Skip(1).Take(GlobalValue.MaxVerticalLine);
        return string.Join(" / ", rows.Select(r => string.Join(" ", r.Split(' ', StringSplitOptions.RemoveEmptyEntries))));
    }

    /// <summary>The text of the first shown label of that name.</summary>
    public static string Label(string screen, string name)
    {
        var line = screen.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith("  " + name + ": "));
        return line == null ? null : line.Substring(name.Length + 4);
    }

    /// <summary>The board equals `expected` but for one new piece of level 0 or 1 in a cell left empty.</summary>
    public static void AssertMovedTo(string expected, string actual)
    {
        var e = Parse(expected).SelectMany(r => r).ToArray();
        var a = Parse(actual).SelectMany(r => r).ToArray();
        var diff = Enumerable.Range(0, e.Length).Where(i => e[i] != a[i]).ToArray();
        Assert.True(diff.Length == 1 && e[diff[0]] == GlobalValue.INVALID_VALUE && (a[diff[0]] == 0 || a[diff[0]] == 1),
            "expected " + expected + " and one new piece, shown " + actual);
    }
}
