/*
 * Requests and shows Google Mobile Ads banner, interstitial and rewarded video ads, and logs every
 * ad lifecycle event they raise. Start takes the shared rewarded video instance and subscribes its
 * handlers. Each Request method creates or reuses an ad object, subscribes handlers and loads it
 * with the request from createAdRequest. The Show methods display an ad only once IsLoaded reports
 * true, so a Request call has to come first and finish loading. The handlers only print; none of
 * them changes game state.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AD : MonoBehaviour
{
    /// <summary>
    /// Assigned by RequestBanner; each call replaces it with a new view.
    /// </summary>
    private BannerView bannerView;
    /// <summary>
    /// Null until RequestInterstitial runs, and ShowInterstitial reads it without a null check, so
    /// that order is required.
    /// </summary>
    private InterstitialAd interstitial;
    /// <summary>
    /// Shared singleton assigned in Start, so RequestRewardBasedVideo and ShowRewardBasedVideo
    /// depend on Start having run.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Smoothed frame time, updated every frame by Update.
    /// </summary>
    private float deltaTime = 0.0f;

    /// <summary>
    /// Static, so one value is shared by every instance of this component.
    /// </summary>
    private static string outputMessage = string.Empty;

    /// <summary>
    /// Write-only: there is no getter, so callers can set the message but cannot read it back
    /// through this property.
    /// </summary>
    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    /// <summary>
    /// Only subscribes handlers and does not load an ad; RequestRewardBasedVideo has to be called
    /// before anything can be shown.
    /// </summary>
    void Start()
    {
        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded; 
        // Called when an ad request failed to load.
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Worked example: with a stored value of 0.020 and a frame time of 0.016, the result is 0.020
    /// + (0.016 - 0.020) * 0.1 = 0.0196, so each frame moves the average by a tenth of the gap.
    /// </summary>
    void Update()
    {
        // Calculate simple moving average for time to render screen. 0.1 factor used as smoothing
        // value.
        this.deltaTime += ( Time.deltaTime - this.deltaTime ) * 0.1f;
    }


    //banner
    private void RequestBanner()
    {
        string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";

        // Create a smart banner at the top of the screen.
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        // Each handler is attached to the new view object, so a later call to RequestBanner
        // attaches a fresh set to its new view.
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;
        // Load a banner ad.
        this.bannerView.LoadAd(this.createAdRequest());

    }


    /// <summary>
    /// Builds a new InterstitialAd on every call and overwrites the field. Loading is asynchronous:
    /// HandleInterstitialLoaded reports when it is ready, and ShowInterstitial checks IsLoaded
    /// before showing.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    /// <summary>
    /// Shared by all three ad formats, so they carry the same targeting: the simulator and one
    /// device ID registered as test devices, the keyword "game", fixed gender and birthday values,
    /// child-directed treatment off, and one extra key/value pair.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new System.DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }

    /// <summary>
    /// Unlike the banner and interstitial, the rewarded video takes its unit ID at load time rather
    /// than at construction, because it reuses the singleton from Start.
    /// </summary>
    private void RequestRewardBasedVideo()
    {
		string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";

        // Load the rewarded video ad.
        this.rewardBasedVideo.LoadAd(this.createAdRequest(), adUnitId);
    }

    public void ShowInterstitial()
    {
        // When the ad is not ready this only logs a message; it does not start a new load.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    private void ShowRewardBasedVideo()
    {
        // Same rule as ShowInterstitial: no show and no reload until the singleton reports a
        // loaded ad.
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet.");
        }
        
    }

    #region banner ad callback methods
    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    /// <summary>
    /// args.Message carries the SDK's failure reason, which is the only detail logged.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, System.EventArgs args)
    {
        print("HandleAdClosing event received");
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

    #region interstitial ad callback methods
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
        print("HandleInterstitialClosing event received");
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

    #region RewardBasedVideo callback handlers

    /// <summary>
    /// The rewarded video handlers stay subscribed to the singleton for the object's lifetime,
    /// because Start never removes them.
    /// </summary>
    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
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
        print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward is only read and logged; no coins or other game state are granted here.
        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion

}
