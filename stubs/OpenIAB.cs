// Stand-in for the OpenIAB in-app billing plugin (namespace OnePF). There is no store here: the
// stand-in answers unpaid, so every purchase fails, unless a test's own call to
// ApproveNextPurchase lets the next purchase of that SKU succeed.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public class Options
    {
        public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
    }

    public class Purchase
    {
        public string Sku;
        public override string ToString() { return "Purchase " + Sku; }
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
    }

    public static class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
        public static event Action<string> transactionRestoredEvent;
        public static event Action restoreSucceededEvent;
        public static event Action<string> restoreFailedEvent;

        internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void BillingNotSupported(string error) { billingNotSupportedEvent?.Invoke(error); }
        internal static void PurchaseSucceeded(Purchase p) { purchaseSucceededEvent?.Invoke(p); }
        internal static void PurchaseFailed(int code, string error) { purchaseFailedEvent?.Invoke(code, error); }
        internal static void ConsumeSucceeded(Purchase p) { consumePurchaseSucceededEvent?.Invoke(p); }
        internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
    }

    public static class OpenIAB
    {
        static readonly Dictionary<string, string> skus = new Dictionary<string, string>();
        static readonly HashSet<string> approved = new HashSet<string>();
        static readonly HashSet<string> owned = new HashSet<string>();
        static bool ready;

        public static void mapSku(string sku, string storeName, string storeSku) { skus[sku] = storeSku; }

        /// <summary>
        /// Here init answers at once, raising billingSupportedEvent or billingNotSupportedEvent
        /// before it returns and judging only whether a Google Play key is given; OpenIAB itself
        /// connects to the store and reports through these events asynchronously.
        /// </summary>
        public static void init(Options options)
        {
            ready = options.storeKeys.ContainsKey(OpenIAB_Android.STORE_GOOGLE);
            if (ready) OpenIABEventManager.BillingSupported();
            else OpenIABEventManager.BillingNotSupported("no key for the store");
        }

        /// <summary>Only a test calls this: the next purchase of the SKU is paid.</summary>
        public static void ApproveNextPurchase(string sku) { approved.Add(sku); }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            if (!ready || !skus.ContainsKey(sku)) { OpenIABEventManager.PurchaseFailed(5, "unknown product " + sku); return; }
            if (!approved.Remove(sku)) { OpenIABEventManager.PurchaseFailed(1, "payment not made for " + sku); return; }
            owned.Add(sku);
            OpenIABEventManager.PurchaseSucceeded(new Purchase { Sku = sku });
        }

        public static void consumeProduct(Purchase purchase)
        {
            if (owned.Remove(purchase.Sku)) OpenIABEventManager.ConsumeSucceeded(purchase);
            else OpenIABEventManager.ConsumeFailed("item not owned: " + purchase.Sku);
        }

        /// <summary>Nothing listens for the inventory's answer; the query only needs a ready store.</summary>
        public static void queryInventory(string[] inAppSkus) { }

        public static void Reset() { skus.Clear(); approved.Clear(); owned.Clear(); ready = false; }
    }
}
