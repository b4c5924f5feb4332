// Jobs 11 (theme bar), 12 (theme mission), 13 (theme steps), 14 (collection), and the theme rules they rest on:
// which themes are open, when a mission page counts as cleared. Uses Board (BoardTests.cs) to set the board.
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ThemaTests
{
    /// <summary>
    /// Re-read on each access because every TestGame.Play resets statics and builds a new
    /// userDataMgr.
    /// </summary>
    static UserSaveData Data { get { return Global.userDataMgr.userSaveData; } }

    /// <summary>
    /// Returns the active window with that id as T, so tests can inspect fields behind the screen
    /// text.
    /// </summary>
    static T Window<T>(EWINDOW_ID id) where T : CWindow
    {
        return Global.WindowMgr.GetActiveWindow<T>(id);
    }

    [Fact]
    public void ThemeBarOpensAndClosesWithSwipesOffWhileOpen()
    {
        var game = TestGame.Play();
        // Board text lists rows separated by slashes, with dots for empty cells.
        Board.Set(". 1 . . / . . . . / . . . . / . . . .");
        game.Command("click ThemaWindow/Slide/OpenBtn");
        Assert.True(Window<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW).BG.activeSelf);
        // While the bar is open, a left swipe must leave the board exactly as it was set.
        string screen = game.Command("swipe left");
        Assert.Equal(". 1 . . / . . . . / . . . . / . . . .", Board.Shown(screen));

        game.Command("click ThemaWindow/Slide/OpenBtn");
        Assert.False(Window<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW).BG.activeSelf);
        // After the bar closes, the same swipe moves the 1 to the left edge.
        Board.AssertMovedTo("1 . . . / . . . . / . . . . / . . . .", Board.Shown(game.Command("swipe left")));
    }

    // A theme is open when it has a page entry and the theme before it has a page above 0 (theme 0 checks itself).
    [Theory]
    [InlineData("0:1", 1, false)]
    [InlineData("0:1 1:0 2:0", 2, false)]
    [InlineData("0:0", 0, false)]
    [InlineData("0:1 1:0", 1, true)]
    public void ThemeCellOpensOnlyAfterThePreviousTheme(string pages, int thema, bool open)
    {
        var game = TestGame.Play();
        // Selects theme 5, which no case clicks, so the answer comes only from the open rule.
        Data.SelectThemaIdx = 5;
        // Parses "theme:page" pairs into a map: "0:1 1:0" gives {0:1, 1:0}. Traced: theme 1 in
        // "0:1" has no entry, so it is closed; theme 2 in "0:1 1:0 2:0" has a previous theme at
        // page 0, so it is closed; theme 0 in "0:0" is at page 0, so it is closed; theme 1 in "0:1
        // 1:0" is open.
        Data.OpenThemaPage = pages.Split(' ').ToDictionary(p => int.Parse(p.Split(':')[0]), p => int.Parse(p.Split(':')[1]));
        // The cells must be refreshed after the map is replaced, or the click would answer from
        // the old data.
        Window<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW).UpdateDataCell();
        string screen = game.Command("click ThemaCell" + thema + "/Icon");
        Assert.Equal(open ? "Change the theme?" : "Finish theme " + thema + " first", Board.Label(screen, "Text"));
    }

    [Fact]
    public void OpenThemeIsSelectedAndTheBoardModelsChange()
    {
        var game = TestGame.Play();
        Data.OpenThemaPage[1] = 0;
        Window<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW).UpdateDataCell();
        game.Command("click ThemaWindow/Slide/OpenBtn");
        // Picks the first board cell that holds a number and keeps its model, so the theme change
        // can be seen as a new model object.
        var cell = Global.PanMgr.pans.SelectMany(r => r.pan).First(p => p.numTableIdx >= 0);
        var model = cell.decoControl.model;
        game.Command("click ThemaCell1/Icon");
        string screen = game.Command("click MsgBox/Yes");
        Assert.Equal(1, Data.SelectThemaIdx);
        Assert.NotSame(model, cell.decoControl.model);
        Assert.NotNull(GameHost.Find("ThemaCell1/Select"));
        Assert.Null(GameHost.Find("ThemaCell0/Select"));
        Assert.Contains("Watch a video to restart", screen);
        game.Command("click MsgBox/No");
        Assert.Equal(2, Global.PanMgr.GetPanCount());
    }

    [Fact]
    public void MissionPagesTurnAndSlotsTakeAndGiveBackOwnedObjects()
    {
        var game = TestGame.Play();
        // Two owned objects of theme 0, which the selector shows as Icon0 and Icon1.
        Data.AddThemaObject(0, 100);
        Data.AddThemaObject(0, 101);
        string screen = game.Command("click MainMenuWindow/MissionBtn");
        Assert.Equal("Page 1", Board.Label(screen, "Page"));
        Assert.DoesNotContain("(ThemaMissionWindow/Left)", screen);
        screen = game.Command("click ThemaMissionWindow/Right");
        Assert.Equal("Page 2", Board.Label(screen, "Page"));
        // Page 2 shows no Min label, while page 1 shows "10+".
        Assert.Null(Board.Label(screen, "Min"));
        screen = game.Command("click ThemaMissionWindow/Left");
        Assert.Equal("10+", Board.Label(screen, "Min"));

        // Clicking a slot opens the selector, which lists the owned objects.
        screen = game.Command("click ThemaMissionWindow/Slot0");
        Assert.Contains("(ThemaMissionWindow/Selector/Icon1)", screen);
        screen = game.Command("click Selector/Icon0");
        // Placing one object gives 30 points, lights every star of the slot, and takes it out of
        // the inventory, so 2 becomes 1.
        Assert.Equal("30", Board.Label(screen, "Point"));
        Assert.Equal("30", Board.Label(screen, "Placed"));
        var slot = Window<CThemaMissionWindow>(EWINDOW_ID.WINDOW_ID_THEMA_MISSION).ThemaPanObjects[0];
        Assert.All(slot.stars, s => Assert.True(s.gameObject.activeInHierarchy));
        Assert.Equal(1, Data.Inventory[0].Values.Sum());

        // Emptying a filled slot asks first. Yes returns the object, so the inventory is back to
        // 2, and marks the slot -1.
        game.Command("click ThemaMissionWindow/Slot0");
        screen = game.Command("click MsgBox/Yes");
        Assert.Equal("0", Board.Label(screen, "Point"));
        Assert.Contains("(ThemaMissionWindow/Selector/Icon1)", screen);
        Assert.Equal(2, Data.Inventory[0].Values.Sum());
        Assert.Equal(-1, Data.ThemaPans[0][0]);

        // An owned object that the tables do not know is shown, and cannot be picked.
        Data.AddThemaObject(0, 999);
        screen = game.Command("click ThemaMissionWindow/Slot1");
        Assert.Contains("(ThemaMissionWindow/Selector/Icon2) off", screen);
    }

    [Fact]
    public void FilledPageClearsOpensTheNextAndGivesItsReward()
    {
        var game = TestGame.Play();
        // Ids 100 to 102 give one owned object for each of the page's three slots.
        for (int id = 100; id < 103; ++id)
            Data.AddThemaObject(0, id);
        game.Command("click MainMenuWindow/MissionBtn");
        string screen = null;
        for (int slot = 0; slot < 3; ++slot)
        {
            // Before each placement the clear message must still be absent; only the third
            // placement clears the page.
            Assert.DoesNotContain("Page cleared", screen ?? "");
            game.Command("click ThemaMissionWindow/Slot" + slot);
            screen = game.Command("click Selector/Icon0");
        }
        Assert.Contains("Text: Page cleared", screen);
        Assert.Contains("Text: Page 1: three stars", screen);
        // The cleared page records 3 stars, theme 1 opens at page 0 with its step, and the best
        // total is 90 (3 × 30).
        Assert.Equal(3, Data.OpenThemaPage[0]);
        Assert.Equal(0, Data.OpenThemaPage[1]);
        Assert.True(Global.userDataMgr.userSaveDataThemaStep.OpenThemaStep.ContainsKey(1));
        Assert.Equal(90, Data.BestTotalThemaMissionScore);
        Assert.Null(GameHost.Find("ThemaCell1/Lock"));

        game.Command("click MsgBoxPoint/OK");
        game.Command("click MsgBox/OK");
        screen = game.Command("click ThemaMissionWindow/Right");
        // With the reward boxes dismissed, page 2 now shows its Min label.
        Assert.Equal("10+", Board.Label(screen, "Min"));
        screen = game.Command("click MainMenuWindow/GameBtn");
        Assert.Equal("100", Board.Label(screen, "Coin"));
    }

    // A page is not cleared again once it has three stars, and the last page has no next page to open.
    [Theory]
    [InlineData(0, 3)]
    [InlineData(10, 1)]
    public void ClearedOrLastPageIsNotClearedAgain(int page, int state)
    {
        var game = TestGame.Play();
        // Case (0, 3) is a page that already has three stars; case (10, 1) is the last page. Ids
        // run from 100 + page*10, so page 10 uses 200 to 202.
        Data.OpenThemaPage[page] = state;
        Data.ThemaPans[page] = new List<int> { 100 + page * 10, 101 + page * 10, 102 + page * 10 };
        // Both cases return false, keep the page state unchanged, and show no box.
        Assert.False(Data.CheckClearThemaPan(page));
        Assert.Equal(state, Data.OpenThemaPage[page]);
        Assert.DoesNotContain("[MsgBox", game.Command("show"));
    }

    [Fact]
    public void StepsShowReachedLevelsWithNewMarksAndCloseToTheBoard()
    {
        var game = TestGame.Play();
        Board.Set(". 8 8 . / . . . . / . . . . / . . . .");
        game.Command("swipe left");
        string screen = game.Command("click PlayGameWindow/ModeDef/StepBtn");
        Assert.DoesNotContain("[PlayGameWindow]", screen);
        var steps = Window<CThemaStepWindow>(EWINDOW_ID.THEMA_STEP);
        // Exactly the first 10 steps are lit: index 9 is the last lit step and index 10 is the
        // first gray one.
        Assert.Equal(10, steps.ListSteps.Count(s => !s.isGray));
        Assert.True(steps.ListSteps[10].isGray && !steps.ListSteps[9].isGray);
        // Only the last reached step carries a new mark, and the first tab shows one too.
        Assert.True(steps.ListStepNews[9].activeSelf && steps.TabNews[0].activeSelf);
        Assert.Equal(1, steps.ListStepNews.Count(n => n.activeSelf));

        // The second tab shows all its steps gray, and the mark on step 9 goes off.
        game.Command("click ThemaStepWindow/Tab1");
        Assert.All(steps.ListSteps, s => Assert.True(s.isGray));
        Assert.False(steps.ListStepNews[9].activeSelf);

        screen = game.Command("click ThemaStepWindow/CloseBtn");
        Assert.Contains("[PlayGameWindow]", screen);
        Assert.DoesNotContain("[ThemaStepWindow]", screen);
        // Closing clears the tab's new mark and turns swipes back on.
        Assert.False(steps.TabNews[0].activeSelf);
        Assert.True(Global.PanMgr.swipeDector.enabled);
    }

    [Fact]
    public void CollectionShowsOwnedObjectsAndRefreshesAfterCloudData()
    {
        var game = TestGame.Play();
        // Collects object 101 of theme 0 before the window is first opened.
        Data.CheckCollectThemaObject(0, 101);
        string screen = game.Command("click MainMenuWindow/CollectionBtn");
        Assert.Contains("Name: Theme 11", screen);
        // Builds one character per icon, with cells ordered by theme: "." for gray and "o" for
        // owned. The 33 characters put object 101 second.
        Func<string> shown = () => string.Concat(Window<CCollectionWindow>(EWINDOW_ID.ID_COLLECTION).GetComponentsInChildren<CCollectionCell>()
            .OrderBy(c => c.ThemaIdx).SelectMany(c => c.SprIcon).Select(s => s.isGray ? "." : "o"));
        Assert.Equal(".o." + new string('.', 30), shown());

        // Builds a cloud copy that has 102 while local data does not: stamp the time, add 102,
        // serialize, then remove it again locally.
        Data.SaveDateTime();
        Data.CollectThemaObject[0].Add(102);
        string cloud = Convert.ToBase64String(Global.userDataMgr.ClassToByteArray());
        Data.CollectThemaObject[0].Remove(102);
        NPBinding.CloudServices.ChangeValueExternally(UserDataManager.SaveKeyNameCloud, cloud);
        // Accepting the box that follows the cloud change refreshes the open window, so 102 now
        // shows.
        game.Command("click MsgBox/OK");
        Assert.Equal(".oo" + new string('.', 30), shown());

        screen = game.Command("click CollectionWindow/CloseBtn");
        Assert.Contains("[PlayGameWindow]", screen);
        Assert.DoesNotContain("[CollectionWindow]", screen);

        // Opened again, it shows what was won since.
        Data.CheckCollectThemaObject(0, 100);
        game.Command("click MainMenuWindow/CollectionBtn");
        Assert.Equal("ooo" + new string('.', 30), shown());
    }
}
