// Jobs 1 (boot to login, terms window), 2 (enter play), 18 (back key), 21 (back to login).
using System;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void Boot_ShowsLoginPanelWithVersionAfterTablesLoad()
    {
        var game = TestGame.Boot();
        string screen = game.Show();

        // m_bIsLoad is set once the data tables have finished loading, before the login panel is
        // built.
        Assert.True(Global.DataMgr.m_bIsLoad);
        Assert.Contains("Version: Ver 1.0.0", screen);
        Assert.Contains("(LoginWindow/Login/StartBtn)", screen);
        Assert.Contains("Label: Touch Screen", screen);
        // A start without saved preferences shows no terms window.
        Assert.DoesNotContain("[TOSWindow]", screen);

        // A second load of the tables completes and holds each row once.
        bool loaded = false;
        // The callback sets loaded, so the check below also proves the callback was called.
        Global.DataMgr.LoadAsset(() => loaded = true);
        // The load completes over time, so the test waits before checking the flag.
        game.Command("wait 0.1");
        Assert.True(loaded && Global.DataMgr.m_bIsLoad);
        Assert.Equal(11, Global.DataMgr.GetThemaPageMax());
    }

    [Theory]
    [InlineData(ELOGO_TYPE.Lotus_Logo, 5.5f)]
    [InlineData(ELOGO_TYPE.Studio_Logo, 9f)]
    public void LogoSteps_ShowLoginPanelOnlyAfterTheLogos(ELOGO_TYPE logo, float seconds)
    {
        var game = TestGame.Boot();
        // The logo type is set before the login scene is run again, so the chosen logo sequence
        // plays.
        GlobalLocal.LogoType = logo;
        // A new data manager starts unloaded, so m_bIsLoad shows whether the tables were loaded
        // during the logos.
        Global.DataMgr = new CDataManager();
        UnityEngine.Object.Destroy(Global.WindowMgr.LoginWindowN.gameObject);
        UnityHost.Step();
        // Destroying the login window and completing the scene load again restarts the logo step
        // from scratch.
        Global.SceneMgr.CurSceneBase.CompleteLoadLevel();

        // Two seconds in, neither logo sequence has finished: no start button yet and the tables
        // are not loaded.
        Assert.DoesNotContain("(LoginWindow/Login/StartBtn)", game.Command("wait 2"));
        Assert.False(Global.DataMgr.m_bIsLoad);
        // The start button appears after 2 + 5.5 = 7.5 seconds for one logo type and 2 + 9 = 11
        // for the other.
        Assert.Contains("(LoginWindow/Login/StartBtn)", game.Command("wait " + seconds));
    }

    [Fact]
    public void FirstRunInKorean_TermsWindowRecordsAcceptanceAndDoesNotComeBack()
    {
        string prefs = TestGame.NewPrefsFile();
        // The preferences file sets Language to 1 before the first boot, which shows the terms
        // window.
        File.WriteAllText(prefs, "{\"ints\":{\"Language\":1}}");
        var game = TestGame.Boot(prefs);
        Assert.Contains("이용약관에 동의합니다", game.Show());

        // Accepting the first term leaves the window open; it closes only when the second is
        // accepted as well.
        Assert.Contains("[TOSWindow]", game.Command("click TOSWindow/Use"));
        Assert.DoesNotContain("[TOSWindow]", game.Command("click TOSWindow/Info"));
        // Acceptance is stored as 1 under tosName, which the next boot reads.
        Assert.Equal(1, PlayerPrefs.GetInt(CTOSWindow.tosName));

        game.Command("quit");
        // Booting again from the same preferences file must skip the terms window.
        Assert.DoesNotContain("[TOSWindow]", TestGame.Boot(prefs).Show());
    }

    [Fact]
    public void StartButton_EntersPlayOnceWithNewBoardAndBanner()
    {
        var game = TestGame.Boot();
        var start = GameHost.Find("LoginWindow/Login/StartBtn");
        string log = ConsoleLog.During(() =>
        {
            UICamera.SimulateClick(start);
            // Two clicks go in before the game settles, to show that entering play happens once.
            UICamera.SimulateClick(start);
            game.Settle();
        });
        string screen = game.Show();

        // One Login analytics event for the two clicks.
        Assert.Equal(1, FirebaseAnalytics.LoggedEvents.Count(e => e.Name == "Login"));
        Assert.Contains("banner requested", log);
        Assert.Equal(EMAP.PLAY_BATTLE, Global.SceneMgr.CurrentFieldID);
        Assert.DoesNotContain("[LoginWindow]", screen);
        Assert.Contains("[PlayGameWindow]", screen);
        Assert.Contains("[MainMenuWindow]", screen);
        Assert.Contains("[ThemaWindow]", screen);
        // The new board starts with two pieces.
        Assert.Equal(2, Global.PanMgr.GetPanCount());
    }

    [Fact]
    public void BackKey_AsksToQuit_NoClosesYesQuits()
    {
        var game = TestGame.Play();

        Assert.Contains("Text: Quit the game?", game.Command("key escape"));
        Assert.DoesNotContain("[MsgBox]", game.Command("click MsgBox/No"));
        // No closes the box without asking the host to quit.
        Assert.False(UnityHost.QuitRequested);

        game.Command("key escape");
        // Command returns "quit" once the game has asked to quit.
        Assert.Equal("quit", game.Command("click MsgBox/Yes"));
    }

    [Fact]
    public void BackKey_IgnoredBeforeTablesLoad()
    {
        var game = TestGame.Boot();
        // Marking the tables as unloaded makes the back key do nothing.
        Global.DataMgr.m_bIsLoad = false;

        Assert.DoesNotContain("[MsgBox]", game.Command("key escape"));
    }

    [Fact]
    public void BackToLogin_FromPlaySkipsLogoAndCanStartAgain()
    {
        var game = TestGame.Play();
        // The logo type is set, yet returning to login shows the start button straight away, so
        // the logo step is skipped.
        GlobalLocal.LogoType = ELOGO_TYPE.Studio_Logo;

        Global.GameMgr.BackToLogin();
        string screen = game.Command("show");

        Assert.Equal(EMAP.STARTING, Global.SceneMgr.CurrentFieldID);
        Assert.Contains("(LoginWindow/Login/StartBtn)", screen);
        Assert.DoesNotContain("[PlayGameWindow]", screen);
        Assert.DoesNotContain("[board]", screen);
        // Starting again from this login screen brings back a board.
        Assert.Contains("[board]", game.Command("click LoginWindow/Login/StartBtn"));
    }
}

/// <summary>What the game and the plugin stand-ins print to the console while an action runs.</summary>
public static class ConsoleLog
{
    public static string During(Action action)
    {
        // The old writer is kept so the finally can restore it even when action throws; otherwise
        // later output would keep landing in this log.
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(old); }
        return log.ToString();
    }
}
