// Stand-in for an app store's in-app billing, used by the game's own IAPManager: every product costs
// the same price string; every purchase is answered unpaid unless a test calls Store.PayNextPurchase();
// restoring finds nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        private static Dictionary<string, string> s_Prices = new Dictionary<string, string>();
        private static bool s_bPayNext = false;

        public static void Initialize(IEnumerable<string> productIds)
        {
            foreach (string productId in productIds)
            {
                s_Prices[productId] = "$0.99";
            }
        }

        public static string GetPrice(string productId)
        {
            string price;
            s_Prices.TryGetValue(productId, out price);
            return price;
        }

        public static void Purchase(string productId, Action<string, bool> onDone)
        {
            bool paid = s_bPayNext;
            s_bPayNext = false;
            Debug.Log("Store: purchase of " + productId + (paid ? " paid" : " failed (unpaid)"));
            onDone(productId, paid);
        }

        public static void RestorePurchases(Action<string[]> onRestored)
        {
            onRestored(new string[0]);
        }

        // Test hook: the next purchase is paid.
        public static void PayNextPurchase()
        {
            s_bPayNext = true;
        }
    }
}
