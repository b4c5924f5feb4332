/*
 * Sells the BuyProductIdx products through Billing's Store. The constructor registers each enum
 * name as a product id, and GetPrice and Buy pass the name on. Purchase and restore results come
 * back as product id strings, which Grant parses back into the enum. Grant adds coins or items, or
 * opens a theme, on the user's save data, shows a cash message box and saves. It then refreshes
 * the play window's coin and item displays if that window is active. An unpaid purchase only shows
 * the failure message.
 */
using System;
using UnityEngine;
using Billing;

/// <summary>
/// In-app products through the store. Starts itself: the product list is requested at creation,
/// so the shop can read prices when it opens.
/// </summary>
public class IAPManager
{
    public enum BuyProductIdx
    {
        coin_1,
        coin_2,
        coin_3,
        package_farmer,
        package_themaclera1,
        package_themaclera2,
        package_themaclera3,
        package_themaclera4,
        package_themaclera5,
        package_themaclera6,
        package_themaclera7,
        package_themaclera8,
        package_themaclera9,
        package_themaclera10,
        package_themaclera11,
    }

    // 결제 실패 안내 문구
    private const uint PurchaseFailTextId = 704;

    public IAPManager()
    {
        // The product ids are exactly the enum member names, which Grant's Enum.Parse depends on
        // to map them back.
        Store.Initialize(Enum.GetNames(typeof(BuyProductIdx)));
    }

    public string GetPrice(BuyProductIdx idx)
    {
        return Store.GetPrice(idx.ToString());
    }

    public void Buy(BuyProductIdx idx)
    {
        Store.Purchase(idx.ToString(), OnPurchase);
    }

    public void RestorePurchases()
    {
        Store.RestorePurchases(delegate(string[] productIds)
        {
            for (int i = 0; i < productIds.Length; ++i)
            {
                // Each restored id goes through Grant on its own, so each one gets its own message
                // box and save.
                Grant(productIds[i]);
            }
        });
    }

    private void OnPurchase(string productId, bool paid)
    {
        if (!paid)
        {
            Global.WindowMgr.CreateMsgBox(Global.DataMgr.GetInterFaceText(PurchaseFailTextId), EMSG_BOX_STYLE.OK_ONLY, null, null);
            return;
        }

        Grant(productId);
    }

    private void Grant(string productId)
    {
        // Enum.Parse throws for an id that is not a BuyProductIdx member name.
        BuyProductIdx idx = (BuyProductIdx)Enum.Parse(typeof(BuyProductIdx), productId);
        UserSaveData saveData = Global.userDataMgr.userSaveData;
        string strMsg = Global.DataMgr.GetInterFaceText(700);

        switch (idx)
        {
            // 코인 상품: 1000 / 3000 / 5000 코인
            case BuyProductIdx.coin_1:
            case BuyProductIdx.coin_2:
            case BuyProductIdx.coin_3:
                int coin = idx == BuyProductIdx.coin_1 ? 1000 : (idx == BuyProductIdx.coin_2 ? 3000 : 5000);
                saveData.AddCoin(coin);
                Global.WindowMgr.CreateMsgBoxCash(strMsg, CMsgBoxCash.ECASH_TYPE.Coin, coin, null);
                break;
            // 패키지: 아이템 3종 각 10개
            case BuyProductIdx.package_farmer:
                saveData.AddItem(EITEM_TYPE.UNDO, 10);
                saveData.AddItem(EITEM_TYPE.UPGRADE, 10);
                saveData.AddItem(EITEM_TYPE.CHANGE, 10);
                Global.WindowMgr.CreateMsgBoxCash(strMsg, CMsgBoxCash.ECASH_TYPE.Package, 0, null);
                break;
            // 테마 패키지 n: 테마 n-1 을 연다 (랜덤 박스와 같은 방식)
            default:
                // Enum subtraction gives the offset: package_themaclera3 (6) minus
                // package_themaclera1 (4) is theme 2, and package_themaclera11 gives 10, the last
                // of MaxThema's 11 slots in IsNew.
                int themaIdx = idx - BuyProductIdx.package_themaclera1;
                saveData.CheckOpenThemaPanAndPage(themaIdx);
                GlobalValue.IsNew[themaIdx] = true;
                Global.WindowMgr.CreateMsgBoxCash(strMsg, CMsgBoxCash.ECASH_TYPE.Thema, themaIdx, null);
                break;
        }

        Global.userDataMgr.SaveData();

        CPlayGameWindow w = Global.WindowMgr.GetActiveWindow<CPlayGameWindow>(EWINDOW_ID.WINDOW_ID_PLAY_GAME);
        if (w != null)
        {
            w.UpdateDataCoin();
            w.UpdateItemCount();
        }
    }
}
