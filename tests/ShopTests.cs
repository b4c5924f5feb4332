// Job 15 (shop) and the rules it rests on: the coin checks of the coin-priced items, the store answering through IAPManager.
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>User data as saved (base64 BinaryFormatter text, locally or in the cloud).</summary>
    public static UserSaveData Decode(string saved)
    {
        // Turns the text back into bytes with base64 decoding, then lets BinaryFormatter rebuild
        // the UserSaveData object, so asserts can read stored values as fields.
        return (UserSaveData)new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(saved)));
    }

    /// <summary>
    /// Reads the stored save key rather than the live object, so asserts on its result check what
    /// was actually written to PlayerPrefs.
    /// </summary>
    static UserSaveData Saved()
    {
        return Decode(PlayerPrefs.GetString(UserDataManager.SaveKeyName));
    }

    static int InventoryCount(UserSaveData data)
    {
        // Sums each theme's count map and then adds the themes together; for example, {100:1,
        // 101:1} and an empty theme give 2.
        return data.Inventory.Values.Sum(objects => objects.Values.Sum());
    }

    [Fact]
    public void Shop_BuysWithCoins_RefusesWhenShort_StoreAnswersUnpaid_Closes()
    {
        // Coins are set after login so that the shop reads 1000. Under the asserts below, the undo
        // purchase costs 450 (1000 - 450 = 550), and the remaining 550 is too little for the
        // upgrade.
        var game = TestGame.Play();
        Global.userDataMgr.userSaveData.Coin = 1000;
        game.Command("click MainMenuWindow/ShopBtn");
        Assert.Contains("Text: Purchase done", game.Command("click ShopWindow/Items/UndoBtn"));
        game.Command("click MsgBoxCash/OK");
        Assert.Contains("Text: Not enough coins", game.Command("click ShopWindow/Items/UpgradeBtn"));
        game.Command("click MsgBox/OK");
        // Coin0 goes through the store, which answers unpaid by default, so a failure box appears
        // and no cash box does.
        string screen = game.Command("click ShopWindow/Coin0");
        Assert.Contains("Text: The purchase was not completed.", screen);
        Assert.DoesNotContain("[MsgBoxCash]", screen);
        game.Command("click MsgBox/OK");
        screen = game.Command("click ShopWindow/CloseBtn");
        Assert.DoesNotContain("[ShopWindow]", screen);
        // Closing the shop must turn swipe detection back on.
        Assert.True(Global.PanMgr.swipeDector.enabled);
        Assert.Contains("Coin: 550", screen);
        // Matches the Restore entry's line, followed on the next line by its count of 6.
        Assert.Matches(@"ModeDef/Restore\)[^\n]*\n\s*Count: 6", screen);
        Assert.Equal(550, Saved().Coin);
        Assert.Equal(6, Saved().Items[EITEM_TYPE.UNDO]);
    }

    [Fact]
    public void Shop_RandomBox_TakesCoins_ThemeObjectAddedWhenBoxClosed()
    {
        var game = TestGame.Play();
        // 750 coins end at 0 after the box, so the random box takes all 750 here.
        Global.userDataMgr.userSaveData.Coin = 750;
        int before = InventoryCount(Global.userDataMgr.userSaveData);
        game.Command("click MainMenuWindow/ShopBtn");
        Assert.Contains("[MsgBoxPoint]", game.Command("click ShopWindow/Items/RandomBoxBtn"));
        game.Command("click MsgBoxPoint/OK");
        // Checked after MsgBoxPoint/OK, so the saved inventory shows the theme object only once
        // the box is closed.
        Assert.Equal(0, Saved().Coin);
        Assert.Equal(before + 1, InventoryCount(Saved()));
    }

    // The clean item checks its own price: exactly enough buys one, one coin less is refused and keeps the coins.
    [Theory]
    [InlineData("CleanBtn", 450, EITEM_TYPE.CHANGE)]
    public void Shop_ItemPrice_IsCheckedAgainstCoins(string button, int price, EITEM_TYPE item)
    {
        var game = TestGame.Play();
        var data = Global.userDataMgr.userSaveData;
        int count = data.Items[item];
        // One coin below the price is the boundary case that must be refused.
        data.Coin = price - 1;
        game.Command("click MainMenuWindow/ShopBtn");
        Assert.Contains("Not enough coins", game.Command("click ShopWindow/Items/" + button));
        // A refusal changes neither the coins nor the item count in memory.
        Assert.Equal(price - 1, data.Coin);
        Assert.Equal(count, data.Items[item]);

        game.Command("click MsgBox/OK");
        // Set on the same live object the shop reads, so no save or reload is needed.
        data.Coin = price;
        Assert.Contains("Purchase done", game.Command("click ShopWindow/Items/" + button));
        Assert.Equal(0, Saved().Coin);
        Assert.Equal(count + 1, Saved().Items[item]);
    }

    // The store answers unpaid unless told otherwise (the shop test above); IAPManager grants on a paid answer.
    [Fact]
    public void Store_GrantsCoinsWhenPaid()
    {
        var game = TestGame.Play();
        game.Command("click MainMenuWindow/ShopBtn");
        // Must be called before the click, so that the store's next answer is paid.
        Billing.Store.PayNextPurchase();
        string screen = game.Command("click ShopWindow/Coin0");
        Assert.DoesNotContain("The purchase was not completed.", screen);
        Assert.Contains("[MsgBoxCash]", screen);
        // A paid Coin0 leaves 1000 coins and shows the cash box in place of the failure text.
        Assert.Equal(1000, Global.userDataMgr.userSaveData.Coin);
    }
}
