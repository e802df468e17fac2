// Stand-in for the ad, billing and analytics SDK. Nothing is paid: ads are on, every purchase
// answers unpaid (onPurchaseFail), interstitials and analytics events are only logged.
using System;
using UnityEngine;

namespace AMEvents
{
    public static class Ad
    {
        public static class Banner
        {
            // Only a test's own call turns ads off.
            public static bool adDisabled;

            public static event Action Click;

            public static bool IsAdDisabled() { return adDisabled; }

            // The player taps the banner (reported by the host).
            public static void ReportClick()
            {
                Engine.Log("ad: banner tapped");
                if (Click != null) Click();
            }
        }

        public static class Interstitial
        {
            public static event Action Impression;

            public static void ShowInterstitial()
            {
                Engine.Log("ad: interstitial shown");
                if (Impression != null) Impression();
            }
        }
    }
}

// Counts game time since the last RefreshTimer; an ad is ready once the delay has passed.
public static class AdDelayCounter
{
    public const float Delay = 30f;
    static float refreshedAt;

    public static bool AdReady { get { return Time.time - refreshedAt >= Delay; } }

    public static void RefreshTimer(bool weHaveShownInterstitial) { refreshedAt = Time.time; }
}

public static class IAPMyDemo
{
    public static event Action onPurchaseFail;
    public static event Action OnRemoveAdsInAppPurchased;

    // The store answers every purchase unpaid.
    public static void BuyRemoveAds()
    {
        Engine.Log("billing: remove ads not paid");
        if (onPurchaseFail != null) onPurchaseFail();
    }
}

public static class AnalyticsEvent
{
    public static void Send(string name) { Engine.Log("analytics: " + name); }
}
