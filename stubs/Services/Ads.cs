// Stands in for the ad networks: Prime31's AdMob plugin, Chartboost and AdColony's ADCAdManager. No ad is ever ready.
using System;
using UnityEngine;

namespace Prime31
{
    public enum AdMobBanner
    {
        SMART_BANNER
    }

    public enum AdMobLocation
    {
        BottomLeft
    }

    /// <summary>
    /// AdMob calls. There is no network: every load fails and raises the manager's failed event.
    /// </summary>
    public static class AdMob
    {
        public static void createBanner(string publisherId, string adUnitId, AdMobBanner type, AdMobLocation placement)
        {
            AdMobAndroidManager.FailToReceiveAd("No fill for banner " + adUnitId);
        }

        public static bool isInterstitialReady()
        {
            return false;
        }

        public static void displayInterstitial()
        {
            Debug.Log("AdMob: no interstitial is ready to display");
        }

        public static void requestInterstitial(string publisherId, string adUnitId)
        {
            AdMobAndroidManager.FailToReceiveInterstitial("No fill for interstitial " + adUnitId);
        }
    }

    /// <summary>
    /// The events AdMob's answers arrive by.
    /// </summary>
    public static class AdMobAndroidManager
    {
        public static event Action<string> failedToReceiveAdEvent;
        public static event Action<string> interstitialFailedToReceiveAdEvent;
#pragma warning disable 67 // raised when an ad arrives, which never happens here
        public static event Action interstitialReceivedAdEvent;
#pragma warning restore 67

        internal static void FailToReceiveAd(string error)
        {
            if (failedToReceiveAdEvent != null)
            {
                failedToReceiveAdEvent(error);
            }
        }

        internal static void FailToReceiveInterstitial(string error)
        {
            if (interstitialFailedToReceiveAdEvent != null)
            {
                interstitialFailedToReceiveAdEvent(error);
            }
        }
    }
}

/// <summary>
/// Chartboost calls: nothing is ever cached, and caching more apps raises its failed event.
/// </summary>
public static class Chartboost
{
    public static event Action<string, string> didFailToCacheMoreAppsEvent;
#pragma warning disable 67 // raised when the more-apps page closes, which never opens here
    public static event Action<string, string> didFinishMoreAppsEvent;
#pragma warning restore 67

    public static void init(string appId, string appSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInFirstSession)
    {
        Debug.Log("Chartboost: init " + appId);
    }

    public static void cacheInterstitial(string location)
    {
        Debug.Log("Chartboost: no interstitial cached at " + location);
    }

    public static bool hasCachedInterstitial(string location)
    {
        return false;
    }

    public static void showInterstitial(string location)
    {
        Debug.Log("Chartboost: no interstitial to show at " + location);
    }

    public static void cacheMoreApps(string location)
    {
        if (didFailToCacheMoreAppsEvent != null)
        {
            didFailToCacheMoreAppsEvent("No more apps available", location);
        }
    }
}

/// <summary>
/// AdColony's manager: no video zone ever has an ad.
/// </summary>
public class ADCAdManager
{
    public static readonly ADCAdManager Instance = new ADCAdManager();

    public void ConfigureADCPlugin()
    {
        Debug.Log("AdColony: configured, no video zones available");
    }

    public static bool ShowVideoAdByZoneKey(string zoneKey, bool showPrePopup, bool showPostPopup)
    {
        Debug.Log("AdColony: no video ad ready in zone " + zoneKey);
        return false;
    }
}
