/*
 * Runs the shop: it shows store prices, hands real-money purchases to Global.IAPMgr, and sells
 * items and a random theme object for in-game coins. Each coin purchase calls SubCoin first and
 * grants the reward only if that call returns true. Otherwise it shows a not-enough-coins message.
 * InitWindow fills the price labels and picks the starting tab from openMode, which the caller
 * sets before the window opens. Closing the window re-enables swipe detection and returns to the
 * play-game window.
 */
using UnityEngine;

public class CShopWindow : CWindow
{
    public enum EOPEN_MODE
    {
        None,
        Tab1,        
    }

    /// <summary>
    /// Only Tabs[0] and TabButtons[0] are read or changed by the tab handlers in this class.
    /// </summary>
    public GameObject[] Tabs;
    public UILabel[] Coins;
    public UILabel Package;

    /// <summary>
    /// Needs at least four labels: indices 0 to 3 receive the prices of coin_1, coin_2, coin_3 and
    /// package_farmer, in that order.
    /// </summary>
    public UILabel[] Prices;
    public UIButton[] TabButtons;

    /// <summary>
    /// InitWindow resets Tab1 back to None, so a requested tab applies to one opening only.
    /// </summary>
    public EOPEN_MODE openMode { get; set; }

    protected override void InitWindow()
    {
        Prices[0].text = Global.IAPMgr.GetPrice((IAPManager.BuyProductIdx)IAPManager.BuyProductIdx.coin_1);
        Prices[1].text = Global.IAPMgr.GetPrice((IAPManager.BuyProductIdx)IAPManager.BuyProductIdx.coin_2);
        Prices[2].text = Global.IAPMgr.GetPrice((IAPManager.BuyProductIdx)IAPManager.BuyProductIdx.coin_3);
        Prices[3].text = Global.IAPMgr.GetPrice((IAPManager.BuyProductIdx)IAPManager.BuyProductIdx.package_farmer);

        // For example, with openMode = Tab1, OnTab1 runs and hides Tabs[0] and greys its button,
        // if Tabs[0] was active.
        if(openMode == EOPEN_MODE.Tab1)
        {
            openMode = EOPEN_MODE.None;
            OnTab1();
        }
        else
        {
            // The default path only recolours the first tab button and leaves Tabs[0] active or
            // inactive as it was.
            TabButtons[0].defaultColor = Color.white;
        }
    }

    public void OnTab0()
    {
        // The activeSelf check turns repeated taps on an already-shown tab into no-ops. OnTab1
        // mirrors this check.
        if(false == Tabs[0].activeSelf)
        {
            Tabs[0].SetActive(true);
            TabButtons[0].defaultColor = Color.white;
        }
    }

    public void OnTab1()
    {
        if (Tabs[0].activeSelf)
        {
            Tabs[0].SetActive(false);
            TabButtons[0].defaultColor = Color.gray;
        }
    }

    public void OnBtnCoin0()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.coin_1);
    }

    public void OnBtnCoin1()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.coin_2);
    }

    public void OnBtnCoin2()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.coin_3);
    }

    public void OnBtnItemUndo()
    {
        // Costs 450 coins, the same as Clean, while Upgrade costs 800. The item is added only when
        // SubCoin reports that the deduction happened.
        if (Global.userDataMgr.userSaveData.SubCoin(450))
        {
            Global.userDataMgr.userSaveData.AddItem(EITEM_TYPE.Undo, GlobalValue.BuyItemCount);
            // Saves straight after the grant, so the coin loss and the new items are stored
            // together.
            Global.userDataMgr.SaveData();
            // The play-game window may not be open. In that case the refresh is skipped, and only
            // saved data reflects the purchase.
            CPlayGameWindow w = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.WINDOW_ID_PALY_GAME);
            if(w != null)
            {
                w.UpdateItemCount();
                w.UpdateDataCoin();
            }
            string strMsg = Global.DataMgr.GetInterFaceText(700);
            Global.WindowMgr.CreateMsgBoxCash(strMsg, CMsgBoxCash.ECASH_TYPE.ItemUndo, GlobalValue.BuyItemCount);

            Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.Buy_ItemUndo);
        }
        else
        {
            NeedMoneyMsg();
        }

    }

    public void OnBtnItemUpgrade()
    {
        if (Global.userDataMgr.userSaveData.SubCoin(800))
        {
            Global.userDataMgr.userSaveData.AddItem(EITEM_TYPE.Upgrade, GlobalValue.BuyItemCount);
            Global.userDataMgr.SaveData();
            CPlayGameWindow w = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.WINDOW_ID_PALY_GAME);
            if (w != null)
            {
                w.UpdateItemCount();
                w.UpdateDataCoin();
            }
            string strMsg = Global.DataMgr.GetInterFaceText(700);
            Global.WindowMgr.CreateMsgBoxCash(strMsg, CMsgBoxCash.ECASH_TYPE.ItemUpgrade, GlobalValue.BuyItemCount);
            Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.Buy_ItemUpgrade);
        }
        else
        {
            NeedMoneyMsg();
        }

    }

    public void OnBtnItemClean()
    {
        if (Global.userDataMgr.userSaveData.SubCoin(450))
        {
            Global.userDataMgr.userSaveData.AddItem(EITEM_TYPE.Clean, GlobalValue.BuyItemCount);
            Global.userDataMgr.SaveData();
            CPlayGameWindow w = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.WINDOW_ID_PALY_GAME);
            if (w != null)
            {
                w.UpdateItemCount();
                w.UpdateDataCoin();
            }
            string strMsg = Global.DataMgr.GetInterFaceText(700);
            Global.WindowMgr.CreateMsgBoxCash(strMsg, CMsgBoxCash.ECASH_TYPE.ItemClean, GlobalValue.BuyItemCount);
            Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.Buy_ItemClean);
        }
        else
        {
            NeedMoneyMsg();
        }

    }

    public void OnBtnPackage()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_farmer);
    }

    public void OnBtnRandomBox()
    {
        // Costs 750 coins. The coin label refreshes at once, but the theme object is added and
        // SaveData runs only inside the message-box callback.
        if (Global.userDataMgr.userSaveData.SubCoin(750))
        {
            int idxThemaIdx;
            CPlayGameWindow w = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.WINDOW_ID_PALY_GAME);
            if (w != null)
            {
                w.UpdateDataCoin();
            }
            // Returns the object id and writes the theme index through the out parameter. The
            // callback closure captures both values.
            int i_themaObjId = GlobalValue.GetRewardRandomBoxThemaObjectId(out idxThemaIdx);
            string strMsg1 = Global.DataMgr.GetInterFaceText(700);
            string strMsg2 = Global.DataMgr.GetInterFaceText(2);
            // The callback ignores bResult, so the reward is applied whichever way the box is
            // closed.
            Global.WindowMgr.CreateMsgBoxThemaObject(strMsg1, strMsg2, i_themaObjId, delegate(bool bResult) {
                Global.userDataMgr.userSaveData.AddThemaObject(idxThemaIdx, i_themaObjId);
                Global.userDataMgr.userSaveData.CheckOpenThemaPanAndPage(idxThemaIdx);
                Global.userDataMgr.userSaveData.CheckCollectThemaObject(idxThemaIdx, i_themaObjId);
                Global.userDataMgr.SaveData();
            });

            // Marks the theme as new at purchase time, before the callback has added the object.
            GlobalValue.IsNew[idxThemaIdx] = true;

            Global.FireBaseMgr.LogEvent(CFireBaseManager.LogType.Buy_RandomBox);
        }
        else
        {
            NeedMoneyMsg();
        }
    }

    /// <summary>
    /// Shared failure path for all four coin purchases. It shows interface text 703 in a box with a
    /// close button.
    /// </summary>
    void NeedMoneyMsg()
    {
        string strNeedMoneu = Global.DataMgr.GetInterFaceText(703);
        Global.WindowMgr.CreateMsgBox(strNeedMoneu, EMSG_BOX_STYLE.BTN_CLOSE);
    }

    /// <summary>
    /// OnBtnP0 to OnBtnP10 map to package_themaclera1 to package_themaclera11, so each number is
    /// the button index plus one.
    /// </summary>
    public void OnBtnP0()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera1);
    }

    public void OnBtnP1()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera2);
    }

    public void OnBtnP2()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera3);
    }

    public void OnBtnP3()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera4);
    }

    public void OnBtnP4()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera5);
    }

    public void OnBtnP5()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera6);
    }

    public void OnBtnP6()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera7);
    }

    public void OnBtnP7()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera8);
    }

    public void OnBtnP8()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera9);
    }

    public void OnBtnP9()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera10);
    }

    public void OnBtnP10()
    {
        Global.IAPMgr.Buy(IAPManager.BuyProductIdx.package_themaclera11);
    }

    public void OnBtnClose()
    {
        // Turns the pan manager's swipe detector back on before the shop hides and the play-game
        // window shows.
        Global.PanMgr.swipeDector.enabled = true;
        Global.WindowMgr.HideWindow(EWINDOW_ID.WINDOW_ID_SHOP);
        Global.WindowMgr.ShowPlayGameWindow();
    }
}
