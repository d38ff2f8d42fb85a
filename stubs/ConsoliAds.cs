// Stand-in for the ads, analytics and in-app purchase SDK (ad and billing services).
// No network and no store: every call is logged; no ad is ever watched and nothing is ever paid.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; private set; }
    public IGSSInAppPurchases levelSelectionScript;
    public string productName { get { return Application.productName; } }

    // Never raised: no rewarded video is ever watched here.
    public static event Action onRewardedVideoAdCompletedEvent;

    static ConsoliAds() { Instance = new ConsoliAds(); }
}

public static class AdTypes
{
    public const int PAUSE = 0, GAMEPLAY = 1, MAINMENU = 2;
}

public enum PanelViewType { MASTERVIEW }

public static class ConsoliGSSUtills
{
    static void Log(string call) { Console.WriteLine("ConsoliGSSUtills." + call); }
    public static void showBanner() { Log("showBanner"); }
    public static void hideBanner() { Log("hideBanner"); }
    public static void showAd(int adType) { Log("showAd " + adType); }
    public static void showExitAd() { Log("showExitAd"); }
    public static void showRewardedVideo() { Log("showRewardedVideo"); }
    public static void logScreen(string screen) { Log("logScreen " + screen); }
    public static void sendFeedbackEmail() { Log("sendFeedbackEmail"); }
    public static void openRateApp() { Log("openRateApp"); }
    public static void showPanelView(PanelViewType view) { Log("showPanelView " + view); }
}

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseFailed(string sku);
}

public class GSSInAppPurchases : MonoBehaviour
{
    [Serializable]
    public class SKU { public string ID; }

    public static GSSInAppPurchases instance { get; private set; }
    public SKU[] SKUS;

    void Awake() { instance = this; }

    // There is no store: every purchase answers unpaid.
    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Console.WriteLine("GSSInAppPurchases.PurchaseItem " + sku + ": no store, not paid");
        listener.PurchaseFailed(sku);
    }
}
