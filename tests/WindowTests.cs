// Job 22 (message boxes) and the window manager's rules: id ranges, the display stack, box depths.
using UnityEngine;
using Xunit;

public class WindowTests
{
    /// <summary>
    /// Nullable so that null means the callback was never called; xUnit makes a new instance for
    /// each test, so it starts null every time.
    /// </summary>
    bool? m_Answer;

    void Answer(bool yes)
    {
        m_Answer = yes;
    }

    [Theory]
    [InlineData(EMSG_BOX_STYLE.OK, "OK", true)]
    [InlineData(EMSG_BOX_STYLE.YES_NO, "Yes", true)]
    [InlineData(EMSG_BOX_STYLE.YES_NO, "No", false)]
    public void MsgBox_ShowsTextAndItsButtons_AnswersTheCallback(EMSG_BOX_STYLE style, string button, bool answer)
    {
        var game = TestGame.Play();
        Global.WindowMgr.CreateMsgBox("Hello", style, null, Answer);
        string screen = game.Command("show");

        Assert.Contains("Text: Hello", screen);
        Assert.Contains("(MsgBox/" + button + ")", screen);
        // Only the YES_NO style shows a No button.
        Assert.Equal(style == EMSG_BOX_STYLE.OK, !screen.Contains("(MsgBox/No)"));
        Assert.DoesNotContain("[MsgBox]", game.Command("click MsgBox/" + button));
        Assert.Equal(answer, m_Answer);
    }

    [Fact]
    public void TimedMsgBox_CountsDownThenAnswersNo()
    {
        var game = TestGame.Play();
        // A 3-second timer shows "(2)" on the first show. After waiting 2 seconds the box is gone
        // and the callback got No.
        Global.WindowMgr.CreateMsgBox("Wait", 3f, EMSG_BOX_STYLE.YES_NO, null, Answer);

        Assert.Contains("Text: Wait (2)", game.Command("show"));
        Assert.Null(m_Answer);
        Assert.DoesNotContain("[MsgBox]", game.Command("wait 2"));
        Assert.False(m_Answer);
    }

    [Fact]
    public void CustomMsgBox_ShowsItsButtonTexts_AndLeavesTheDisplayStackOnClose()
    {
        var game = TestGame.Play();
        Global.WindowMgr.CreateMsgBoxCustom("Pick", "Sure", "Never", Answer);
        string screen = game.Command("show");

        Assert.Contains("Text: Pick", screen);
        Assert.Contains("Label: Sure", screen);
        Assert.Contains("Label: Never", screen);
        Assert.DoesNotContain("[MsgBoxCustom]", game.Command("click MsgBoxCustom/Yes"));
        Assert.True(m_Answer);
        // After the close, popping returns true, as it does right after login in the display-stack
        // test.
        Assert.True(Global.WindowMgr.PopDisplayStack(true));
    }

    [Fact]
    public void PointBox_ShowsRewardCount_OkAnswersYes()
    {
        var game = TestGame.Play();
        Global.WindowMgr.CreateMsgBoxPoint("Reward", "Take", 10, Answer);
        string screen = game.Command("show");

        Assert.Contains("Text: Reward", screen);
        Assert.Contains("Label: Take", screen);
        // A count of 10 is shown as "x100".
        Assert.Contains("Count: x100", screen);
        game.Command("click MsgBoxPoint/OK");
        Assert.True(m_Answer);
    }

    [Theory]
    [InlineData(CMsgBoxCash.ECASH_TYPE.Thema, "Type2")]
    [InlineData(CMsgBoxCash.ECASH_TYPE.Package, "Type3")]
    public void CashBox_ShowsThePanelOfItsKind(CMsgBoxCash.ECASH_TYPE kind, string panel)
    {
        var game = TestGame.Play();
        Global.WindowMgr.CreateMsgBoxCash("Bought", kind, 1, Answer);
        string screen = game.Command("show");

        Assert.Contains("Text: Bought", screen);
        foreach (var type in new[] { "Type1", "Type2", "Type3" })
            Assert.Equal(type == panel, GameHost.Find("MsgBoxCash/" + type) != null);
        game.Command("click MsgBoxCash/OK");
        Assert.True(m_Answer);
    }

    [Fact]
    public void BlockRewardBox_GoToMissionOpensTheMissionAndAnswersNo()
    {
        var game = TestGame.Play();
        Global.WindowMgr.CreateMsgBoxBlockReward(100, Answer);
        // The mission button closes the box, opens the mission window in place of the play window,
        // and answers No.
        string screen = game.Command("click MsgBoxBlockReward/MissionBtn");

        Assert.DoesNotContain("[MsgBoxBlockReward]", screen);
        Assert.Contains("[ThemaMissionWindow]", screen);
        Assert.DoesNotContain("[PlayGameWindow]", screen);
        Assert.False(m_Answer);
    }

    [Fact]
    public void StackedBoxes_TakeRisingDepths_AndGiveThemBackOnClose()
    {
        var game = TestGame.Play();
        var first = Global.WindowMgr.CreateMsgBox("One", EMSG_BOX_STYLE.OK, null, null);
        var second = Global.WindowMgr.CreateMsgBox("Two", EMSG_BOX_STYLE.OK, null, null);

        // A box's depth is 201 plus the number of open popups: 0 gives 201 and 1 gives 202. After
        // the first box closes one popup is left, so the third box again gets 202.
        Assert.Equal(201, first.GetDepth());
        Assert.Equal(202, second.GetDepth());
        first.OnBtnOK();
        Assert.Equal(1, Global.WindowMgr.GetPopupCount());
        Assert.Equal(202, Global.WindowMgr.CreateMsgBox("Three", EMSG_BOX_STYLE.OK, null, null).GetDepth());

        var waiting = Global.WindowMgr.WaitingWindow.GetComponent<UIPanel>();
        game.Command("key escape");
        // While the escape box is up, the waiting window sits at that box's depth; answering No
        // returns it to 1000.
        Assert.Equal(202, waiting.depth);
        game.Command("click MsgBox/No");
        Assert.Equal(1000, waiting.depth);
    }

    [Theory]
    [InlineData(EWINDOW_ID.WINDOW_ID_SHOP, true)]
    [InlineData(EWINDOW_ID.WINDOW_PRIVACY, true)]
    [InlineData(EWINDOW_ID.ID_LOADING, false)]
    [InlineData(EWINDOW_ID.WINDOW_MSGBOX_CUSTOM, false)]
    public void DynamicWindows_LoadOnlyInsideTheIdRanges_OncePerId(EWINDOW_ID id, bool loads)
    {
        TestGame.Play();
        // Shop and privacy load, while the loading and custom-box ids return null. A loaded window
        // hangs under the main UI root and is reused for its id until it is destroyed.
        var window = Global.WindowMgr.GetDynamicWindow<CWindow>(id);

        Assert.Equal(loads, window != null);
        if (!loads)
            return;
        Assert.Same(Global.WindowMgr.Win_Root.m_MainUIRoot.transform, window.transform.parent);
        Assert.Same(window, Global.WindowMgr.GetDynamicWindow<CWindow>(id));
        Global.WindowMgr.DestroyDynamicWindow(id);
        Assert.NotSame(window, Global.WindowMgr.GetDynamicWindow<CWindow>(id));
    }

    [Fact]
    public void DisplayStack_BackClosesPopupsFirst_HidesBaseScreens_WaitingWindowBlocks()
    {
        TestGame.Play();
        var mgr = Global.WindowMgr;
        // Right after login, popping the stack returns true.
        Assert.True(mgr.PopDisplayStack(true));

        var shop = mgr.GetDynamicWindow<CWindow>(EWINDOW_ID.WINDOW_ID_SHOP);
        mgr.AddDisplayWindow(EWINDOW_ID.WINDOW_ID_SHOP, shop);
        var box = mgr.CreateMsgBoxCustom("Pick", "Sure", "Never", Answer);

        mgr.WaitingWindow.Play();
        // While the waiting window plays, popping is refused and the box's callback is not called.
        Assert.False(mgr.PopDisplayStack(true));
        Assert.Null(m_Answer);
        mgr.WaitingWindow.Stop(0f);

        // The first pop closes the box, which answers No, and leaves the shop active; the second
        // pop hides the shop.
        Assert.False(mgr.PopDisplayStack(true));
        Assert.False(m_Answer);
        Assert.True(shop.IsActive());
        Assert.False(mgr.PopDisplayStack(true));
        Assert.False(shop.IsActive());
    }

    [Fact]
    public void DisplayStack_TargetedRemovalKeepsTheOthersInOrder()
    {
        TestGame.Play();
        var mgr = Global.WindowMgr;
        var shop = mgr.GetDynamicWindow<CWindow>(EWINDOW_ID.WINDOW_ID_SHOP);
        var option = mgr.GetDynamicWindow<CWindow>(EWINDOW_ID.EW_OPTION_WINDOW);
        mgr.AddDisplayWindow(EWINDOW_ID.WINDOW_ID_SHOP, shop);
        mgr.AddDisplayWindow(EWINDOW_ID.EW_OPTION_WINDOW, option);
        // An entry with a null window is accepted on the stack.
        mgr.AddDisplayWindow(EWINDOW_ID.ID_COLLECTION, null);

        // A targeted pop of the option window returns true but leaves it active; after
        // RemoveDisplayStack and a general pop, only the shop is hidden.
        Assert.True(mgr.PopDisplayStack(false, EWINDOW_ID.EW_OPTION_WINDOW));
        mgr.RemoveDisplayStack();
        mgr.PopDisplayStack(true);

        Assert.True(option.IsActive());
        Assert.False(shop.IsActive());
    }
}
