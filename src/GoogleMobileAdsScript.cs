/*
 * Requests ads from the Google Mobile Ads plugin from a component that survives scene loads. Start
 * loads a bottom banner and an interstitial at once. Native express and rewarded video ads load
 * only when their public request methods are called. Each request builds its ad object from the
 * Inspector fields, attaches this component's handlers and loads with an empty AdRequest, and the
 * handlers only log the event. ShowInterstitial shows the current interstitial if it has loaded
 * and then replaces it with a new request.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;
/// <summary>
/// Keeps ad unit IDs and sizes in one place and exposes the component through a static Instance;
/// requests the banner, interstitial, native express and rewarded video ads with their handlers
/// attached, and shows the interstitial.
/// </summary>
public class GoogleMobileAdsScript: MonoBehaviour
{

    /// <summary>
    /// The values double as indexes into the sizes array in RequestBanner, so they must stay 0 to 4
    /// with no gaps, and a new member needs a matching array entry.
    /// </summary>
    public enum BannerAdType
    {
        SmartBanner = 0,
        Universal_Banner_320x50 = 1,
        Tablets_IAB_MRect_300x250 = 2,
        Tablets_IAB_Banner_468x60  = 3,
        Tablets_IAB_LeaderBoard_728x90 = 4
    }

    [Tooltip("Select the Banner Ad Type")]
    public BannerAdType bannerAdType;
    [Tooltip("Enter Banner Ad ID here")]
    public string bannerAdId;
    [Tooltip("Enter Interstitial Ad ID here")]
    public string interstitialAdId;
    [Tooltip("Enter Native Express Ad view ID here")]
    public string nativeExpressAdViewID;
    [Tooltip("Enter Native Express Ad Width Ranges from 280 to 1200")]
    [Range(280,1200)]
    public int nativeAdIdWidth;
    [Tooltip("Enter Native Express Ad Height Ranges from 80 to 1200")]
    [Range(80, 1200)]
    public int nativeAdIdHeight;
    public string rewardedAdID;
    /// <summary>
    /// Set in Awake, so it is null until an active copy has awoken, and a later active copy
    /// overwrites it.
    /// </summary>
    public static GoogleMobileAdsScript Instance;
    BannerView bannerView;
    InterstitialAd interstitial;
    NativeExpressAdView nativeExpressAdView;
    RewardBasedVideoAd rewardBasedVideo;
    void Awake()
    {
        // Keeps this component, with its ad references, across scene loads.
        DontDestroyOnLoad(gameObject);
        if(gameObject.activeInHierarchy)
        {
            Instance = this;
        }
   
    }
    void Start ()
    {
        RequestBanner();
        RequestInterstitial();
    }
   void Update ()
    {
	}
    void RequestBanner()
    {
        // In the order of BannerAdType.
        AdSize[] sizes = { AdSize.SmartBanner, AdSize.Banner, AdSize.MediumRectangle, AdSize.IABBanner, AdSize.Leaderboard };
        // For example, bannerAdType Tablets_IAB_MRect_300x250 has value 2, so sizes[2] gives
        // AdSize.MediumRectangle; a value outside 0 to 4 throws IndexOutOfRangeException.
        bannerView = new BannerView(bannerAdId, sizes[(int)bannerAdType], AdPosition.Bottom);
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // The handlers are attached before LoadAd so they are in place when this request's load
        // events arrive.
        bannerView.LoadAd(new AdRequest.Builder().Build());
    }
    public void RequestInterstitial()
    {
        // Each call builds a new InterstitialAd and the field then refers only to it, so
        // ShowInterstitial always works on the latest request.
        interstitial = new InterstitialAd(interstitialAdId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
    public void RequestNativeExpressAdView()
    {
        // The Range attributes limit width to 280–1200 and height to 80–1200 only through the
        // Inspector slider; values set from code are passed to AdSize unchanged.
        nativeExpressAdView = new NativeExpressAdView(nativeExpressAdViewID, new AdSize(nativeAdIdWidth, nativeAdIdHeight), AdPosition.Bottom);
        nativeExpressAdView.OnAdLoaded += HandleNativeExpressAdLoaded;
        nativeExpressAdView.OnAdOpening += HandleNativeExpressAdOpened;
        nativeExpressAdView.OnAdClosed += HandleNativeExpressAdClosed;
        nativeExpressAdView.OnAdLeavingApplication += HandleNativeExpressAdLeftApplication;
        nativeExpressAdView.LoadAd(new AdRequest.Builder().Build());
    }
    public void RequestRewardBasedVideo()
    {
        // The rewarded video ad is one for the app, so its handlers are attached once.
        if (rewardBasedVideo == null)
        {
            // Without the null guard, each repeat call would add another copy of each handler to
            // the shared object, and each event would print once per call made.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }
        // Loading runs on every call with rewardedAdID; unlike the other formats, the ad unit ID
        // goes to LoadAd rather than to a constructor.
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), rewardedAdID);
    }
   public void ShowInterstitial()
    {
        // Shows the one loaded, if any, then requests the next one.
        if (interstitial != null && interstitial.IsLoaded())
        {
            // Checking IsLoaded first skips an ad that is still loading or has failed, instead of
            // showing it.
            interstitial.Show();
        }
        // Runs even when nothing was shown, so a pending or failed interstitial is dropped and a
        // fresh one starts loading.
        RequestInterstitial();
    }
    //To Handle AdMob SDK ADS events
    #region AdEventHandlers

    #region BannerAdEventHandlers

    public  void HandleAdLoaded(object sender, System.EventArgs args)
    {
       // The banner handlers, like all the ones below, only write the event name to the Unity
       // console.
       print("HandleAdLoaded event received");
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    #endregion
    #region InterstitialAdEventHandlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
       print("HandleInterstitialLeftApplication event received");
    }
    #endregion
    #region NativeExpressAdEventHandlers

    public void HandleNativeExpressAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpressAdOpened(object sender, System.EventArgs args)
    {
        print("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, System.EventArgs args)
    {
        print("HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleNativeExpressAdAdLeftApplication event received");
    }
    #endregion
    #region RewardedAdEventHandlers

    /// <summary>
    /// These handlers sit on the shared rewarded object, so they fire for every load made through
    /// RequestRewardBasedVideo.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Closing only logs and requests no new rewarded ad, so the next one needs another
        // RequestRewardBasedVideo call.
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
    #endregion
}
