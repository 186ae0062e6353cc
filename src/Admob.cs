using UnityEngine;
using UnityEngine.UI;

using System;
#if UNITY_ANDROID || UNITY_IOS  || UNITY_WP8
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
#endif

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class Admob : MonoBehaviour
{
    public static BannerView bannerView = null;
    public static InterstitialAd interstitial;
    public static bool admobBannerHidden = false;
    public static NativeExpressAdView nativeExpressAdView;
    private RewardBasedVideoAd rewardBasedVideo;
    private float deltaTime = 0.0f;

    private bool nativeAdLoaded = false;

    public static AdLoader adLoader;
    public const string TemplateId = "L006";
    public string bannerId;
    public string interstitialId;
    public string nativeId;



    public static string adBanner;

    public static string adInterstitial;

    public static string adNative;



    void Start()
    {
        adBanner = bannerId;
        adInterstitial = interstitialId;
        adNative = nativeId;

        RequestBanner();
        RequestInterstitial();
        hideBanner();

        hideNative();
    }

    public static void RequestNativeAd()
    {
        adLoader = new AdLoader.Builder(string.Empty).ForCustomNativeAd(TemplateId).Build();
        adLoader.LoadAd(createAdRequest());
    }

    public static void RequestBanner()
    {
        bannerView = new BannerView(adBanner, AdSize.Banner, AdPosition.Top);
        bannerView.LoadAd(createAdRequest());
        AdmobController.logAds = "sukses request banner";
        Debug.Log("create banner success");
    }

    public static void RequestInterstitial()
    {
        interstitial = new InterstitialAd(adInterstitial);
        interstitial.LoadAd(createAdRequest());
        AdmobController.logAds = "sukses request interstitial";
        Debug.Log("create interstitial success");
    }

    private static AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    public static void hideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public static void showBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
            AdmobController.logAds = "sukses show banner";
        }
    }
    public static void hideNative ()
    {
        if (nativeExpressAdView != null)
        {
            nativeExpressAdView.Hide();
        }
    }
    public static void showNative ()
    {
        if (nativeExpressAdView != null)
        {
            nativeExpressAdView.Show();
        }
    }

    public static void destroyBanner()
    {
        bannerView.Destroy();
    }

    public static void ShowInterstitial()
    {
        if (interstitial != null)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                AdmobController.logAds = "sukses show interstitial";
            }
            else
            {
                MonoBehaviour.print("Interstitial is not ready yet.");
            }
        }
    }

    public static void RequestNativeExpressAdView()
    {
        nativeExpressAdView = new NativeExpressAdView(adNative,
            new AdSize(320, 150), AdPosition.Center);
        // Called when an ad request has successfully loaded.
        nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
        // Called when an ad request failed to load.
        nativeExpressAdView.OnAdFailedToLoad += HandleNativeExpresseAdFailedToLoad;

        nativeExpressAdView.Hide();
        
        nativeExpressAdView.LoadAd(createAdRequest());
    }


    // Handle the ad LoadAd event.
    public void HandleAdLoaded(object sender, EventArgs args)
    {

    }

    // Handle the ad failed to load event.
    public static void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    // Handle the ad opened event.
    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    // Handle the ad closed event.
    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    // Handle the ad left application event.
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    // Handle the ad failed to load event.
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    // Handle the ad opened event.
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    // Handle the ad closed event.
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    // Handle the ad left application event.
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion
    public static void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        AdmobController.logAds = "native loaded";
    }

    // Handle the native express ad failed to load event.
    public static void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        AdmobController.logAds = "HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message;
    }

    // Handle the native express ad opened event.
    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        print("HandleNativeExpressAdAdOpened event received");
    }

    // Handle the native express ad closed event.
    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        print("HandleNativeExpressAdAdClosed event received");
    }

    // Handle the native express ad left application event.
    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleNativeExpressAdAdLeftApplication event received");
    }

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
