// Jobs 16 (options), 17 (leaderboards, achievements) and 20 (cloud save), and the rules they rest on:
// the language switch, reports only while signed in, the cloud value's save time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class OptionTests
{
    /// <summary>Opens the options and signs in to the game service there; the options stay open.</summary>
    static string SignIn(GameHost game)
    {
        game.Command("click PlayGameWindow/ModeDef/OptionBtn");
        // Sign in asks a question first; its Yes signs in and the options window stays open.
        game.Command("click OptionWindow/SigninBtn");
        return game.Command("click MsgBox/Yes");
    }

    /// <summary>Fills page 1 of the theme mission: two slots set, the third attached in the mission window.</summary>
    static void ClearMissionPage(GameHost game)
    {
        // Slots 0 and 1 of page 1 get objects 100 and 101 and slot 2 is left empty (-1).
        Global.userDataMgr.userSaveData.ThemaPans[0] = new List<int> { 100, 101, -1 };
        // Object 102 is added to theme 0, so the mission window's selector has an object for the
        // empty slot.
        Global.userDataMgr.userSaveData.AddThemaObject(0, 102);
        game.Command("click MainMenuWindow/MissionBtn");
        game.Command("click ThemaMissionWindow/Slot2");
        // Attaching the object in Selector Icon0 to Slot2 fills the last slot and clears the page.
        game.Command("click ThemaMissionWindow/Selector/Icon0");
    }

    [Fact]
    public void Options_SoundSaved_SignInOut_LogoutResetsData_CloseReturnsToBoard()
    {
        // A fresh preferences file lets the test read what the sound button wrote.
        string prefs = TestGame.NewPrefsFile();
        var game = TestGame.Play(prefs);
        Assert.Contains("Label: Sound on", game.Command("click PlayGameWindow/ModeDef/OptionBtn"));
        Assert.Contains("Label: Sound off", game.Command("click OptionWindow/SoundBtn"));
        // The sound setting is written to the preferences file as soon as it changes, with SE 0
        // for off.
        Assert.Contains("\"SE\":0", File.ReadAllText(prefs));
        string screen = game.Command("click OptionWindow/CloseBtn");
        Assert.Contains("[PlayGameWindow]", screen);
        Assert.DoesNotContain("[OptionWindow]", screen);

        // Coins set before logout show that logging out resets them to 0.
        Global.userDataMgr.userSaveData.Coin = 300;
        game.Command("click ThemaWindow/Slide/OpenBtn");
        screen = SignIn(game);
        Assert.Contains("Label: Google Play: Local Player", screen);
        Assert.Contains("(OptionWindow/LogoutBtn)", screen);
        game.Command("click OptionWindow/LogoutBtn");
        screen = game.Command("click MsgBox/Yes");
        Assert.Contains("Text: Signed out", screen);
        // Logging out resets the user data: the 300 coins become 0.
        Assert.Contains("Coin: 0", screen);
        Assert.Contains("[PlayGameWindow]", screen);
        Assert.DoesNotContain("[OptionWindow]", screen);
        Assert.DoesNotContain("GPGBtn", screen);
        Assert.False(Global.WindowMgr.GetActiveWindow<CThemaWindow>(EWINDOW_ID.THEMA_WINDOW).BG.activeSelf);
        Assert.False(NPBinding.GameServices.LocalUser.IsAuthenticated);
        // The sign-in button is back with no " off" mark after its name.
        Assert.Contains("(OptionWindow/SigninBtn)\n", game.Command("click PlayGameWindow/ModeDef/OptionBtn"));
    }

    // Yes saves the language and closes the game, and the next start reads the texts of that language; no changes nothing.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Language_PickedAndConfirmed_IsSavedAndTextsReloadOnNextStart(bool confirm)
    {
        string prefs = TestGame.NewPrefsFile();
        var game = TestGame.Play(prefs);
        game.Command("click PlayGameWindow/ModeDef/OptionBtn");
        game.Command("click OptionWindow/LanguageBtn");
        game.Command("click LanguagePopup/KOR");
        string screen = game.Command(confirm ? "click MsgBox/Yes" : "click MsgBox/No");
        // Yes makes the game quit; No keeps it running.
        Assert.Equal(confirm, game.Quit);
        // Yes saves language 1 to the preferences, No keeps the default 0.
        Assert.Equal(confirm ? 1 : 0, PlayerPrefs.GetInt("Language", 0));

        // A new start from the same preferences file shows whether the choice was kept.
        game = TestGame.Play(prefs);
        screen = game.Command("click PlayGameWindow/ModeDef/OptionBtn");
        Assert.Contains(confirm ? "Label: 한국어" : "Label: English", screen);
        Assert.Equal(confirm, screen.Contains("Title: 이용약관"));
        if (!confirm)
            return;

        // Every language the popup offers has its own table: a start in it shows no missing text.
        foreach (ELANGUAGE_TYPE type in Enum.GetValues(typeof(ELANGUAGE_TYPE)))
        {
            // Each language value is written straight into the preferences before a fresh start,
            // without going through the popup.
            PlayerPrefs.SetInt("Language", (int)type);
            PlayerPrefs.Save();
            game = TestGame.Play(prefs);
            string options = game.Command("click PlayGameWindow/ModeDef/OptionBtn");
            Assert.Contains("[OptionWindow]", options);
            // "Err-INTERFACE" in the options text would mean a label found no text in that
            // language's table.
            Assert.DoesNotContain("Err-INTERFACE", options);
        }
    }

    [Fact]
    public void SignIn_WithoutGameService_ShowsMessage()
    {
        var game = TestGame.Play();
        // With the game service unavailable, sign-in shows a message and leaves the player a
        // guest.
        NPBinding.GameServices.Available = false;
        game.Command("click PlayGameWindow/ModeDef/OptionBtn");
        string screen = game.Command("click OptionWindow/SigninBtn");
        Assert.Contains("[MsgBox]", screen);
        Assert.Contains("Label: Guest", screen);
        Assert.False(NPBinding.GameServices.LocalUser.IsAuthenticated);
    }

    [Fact]
    public void GameService_GetsScoresAndAchievements_AndItsScreensAreAskedFor()
    {
        string prefs = TestGame.NewPrefsFile();
        // Signing in is done in one run; the next Play from the same preferences starts already
        // signed in.
        SignIn(TestGame.Play(prefs));
        // Signed in at the next start: the play window shows the account's service button only.
        var game = TestGame.Play(prefs);
        // The service button opens its panel, which has no GameCenterBtn.
        Assert.DoesNotContain("GameCenterBtn", game.Command("click PlayGameWindow/GPGBtn"));
        game.Command("click PlayGameWindow/GPGActive/AchievementBtn");
        game.Command("click PlayGameWindow/GPGActive/StageRankingBtn");
        ClearMissionPage(game);
        // Only the two buttons asked for screens, in click order; clearing the mission page adds
        // none.
        Assert.Equal(new[] { "Achievements", "Leaderboard:StageRanking" }, NPBinding.GameServices.ShownUI);
        // Clearing the page while signed in reports a mission ranking score of 90 and full
        // progress of 100 for the first mission achievement.
        Assert.Contains(("ThemaMissionScoreRanking", 90L), NPBinding.GameServices.ReportedScores);
        Assert.Contains(("ThemaMission1Clear", 100d), NPBinding.GameServices.ReportedProgress);
    }

    [Fact]
    public void GameService_GetsNothing_WhileNotSignedIn()
    {
        var game = TestGame.Play();
        ClearMissionPage(game);
        // The page is cleared in play, yet no score or progress goes to the service while signed
        // out.
        Assert.Contains("Page cleared", game.Show());
        Assert.Empty(NPBinding.GameServices.ReportedScores);
        Assert.Empty(NPBinding.GameServices.ReportedProgress);
    }

    [Fact]
    public void CloudSave_EachSaveGoesUp_NewerValueTakenIn_RevertedOnSigningInAfterLogout()
    {
        string prefs = TestGame.NewPrefsFile();
        var game = TestGame.Play(prefs);
        SignIn(game);
        game.Command("click OptionWindow/CloseBtn");
        Global.userDataMgr.userSaveData.Coin = 777;
        // Pausing saves, and while signed in the save also goes up to the cloud.
        game.Command("pause");
        game.Command("resume");
        string cloud = NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameCloud);
        // The cloud string is read back through ShopTests.Decode and carries the 777 coins.
        Assert.Equal(777, ShopTests.Decode(cloud).Coin);
        // The theme step data goes up under its own cloud key.
        Assert.NotEmpty(NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameThemaStepCloud));

        Global.userDataMgr.userSaveData.Coin = 5;
        // Local coins are changed to 5 without saving, then the cloud value is changed from
        // outside to the saved 777 string.
        NPBinding.CloudServices.ChangeValueExternally(UserDataManager.SaveKeyNameCloud, cloud);
        // The change brings up a message box; after OK the 777 from the cloud replaces the unsaved
        // 5.
        Assert.Contains("Coin: 777", game.Command("click MsgBox/OK"));

        game.Command("click PlayGameWindow/ModeDef/OptionBtn");
        game.Command("click OptionWindow/LogoutBtn");
        // Logging out resets the local coins to 0.
        Assert.Contains("Coin: 0", game.Command("click MsgBox/Yes"));
        cloud = NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameCloud);

        // Next start: the cloud still holds the value saved at logout, and signing in again takes it back.
        game = TestGame.Play(prefs);
        // The cloud string read after logout is put back in the new run's cloud before signing in.
        NPBinding.CloudServices.SetString(UserDataManager.SaveKeyNameCloud, cloud);
        Assert.Contains("Coin: 0", game.Show());
        string screen = SignIn(game);
        // Signing in takes the cloud value in, so the 777 coins return and the options window
        // closes.
        Assert.Contains("Coin: 777", screen);
        Assert.DoesNotContain("[OptionWindow]", screen);
    }

    [Fact]
    public void CloudSave_OlderCloudValue_IsNotTakenIn()
    {
        var game = TestGame.Play();
        SignIn(game);
        game.Command("click OptionWindow/CloseBtn");
        Global.userDataMgr.userSaveData.Coin = 777;
        // SaveData while signed in also writes the cloud value, so the cloud holds the 777 save.
        Global.userDataMgr.SaveData();
        string older = NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameCloud);
        Thread.Sleep(1100);    // the save time is kept to the second
        Global.userDataMgr.userSaveData.Coin = 5;
        Global.userDataMgr.SaveData();
        // The older 777 value is pushed back from outside, after the newer save of 5.
        NPBinding.CloudServices.ChangeValueExternally(UserDataManager.SaveKeyNameCloud, older);
        // A cloud value older than the local save is not taken in, so the coins stay 5.
        Assert.Contains("Coin: 5", game.Command("show"));
    }

    [Fact]
    public void CloudSave_NothingGoesUp_WhileNotSignedIn()
    {
        var game = TestGame.Play();
        game.Command("pause");
        // Pausing still saves locally while signed out.
        Assert.NotEmpty(PlayerPrefs.GetString(UserDataManager.SaveKeyName));
        // Nothing is written under the cloud key, so reading it gives null.
        Assert.Null(NPBinding.CloudServices.GetString(UserDataManager.SaveKeyNameCloud));
    }
}
