/*
 * A singleton kept across scenes that manages banner, interstitial and rewarded-video ads and
 * starts the Facebook SDK. Start requests all three ad types. The "ADS" PlayerPrefs flag blocks
 * banners and interstitials but not rewarded video. Interstitials are throttled by
 * timecallshowinter against GlobalVariable.timerad, and a granted reward resets the same
 * timestamp. A fresh interstitial or rewarded ad is requested after each show attempt.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation;
using UnityEngine.Events;
using System;


public class ShowAdmob : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;

    private RewardBasedVideoAd rewardAd;


    /// <summary>
    /// Time.time of the last interstitial attempt or reward. ShowInterstitial stays silent until
    /// GlobalVariable.timerad seconds have passed since then.
    /// </summary>
    private float timecallshowinter;

    private bool rewardBasedEventHandlersSet;

    public void settimeshowad(float time)
    {
        timecallshowinter = time;
    }

    /// <summary>
    /// Falls back to searching the scene when Awake has not yet assigned the instance.
    /// </summary>
    public static ShowAdmob Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = FindObjectOfType(typeof(ShowAdmob)) as ShowAdmob;

            return mInstance;
        }
    }
    static ShowAdmob mInstance = null;

    void Awake()
    {
        // Later copies, such as those created when a scene reloads, destroy themselves so the
        // first one survives.
        if (mInstance)
        {
            Destroy(gameObject);
            return;
        }

        mInstance = this;

        DontDestroyOnLoad(gameObject);

       
        // Starting the timer here makes the first interstitial also wait timerad seconds. The
        // exception is an Awake at time 0, where the > 0 test lets the first call through.
        timecallshowinter = Time.time;

        if (!Facebook.Unity.FB.IsInitialized)
            Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity, null);
        else
            Facebook.Unity.FB.ActivateApp();
    }
    void OnInitComplete() { }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("OnHideUnity");
    }


    public void SetAdmobGoogle()
    {
        // A stored value of 1 sets the removal flag that RequestBanner, RequestInterstitial and
        // the banner show/hide methods check.
        GlobalVariable.isremoveads = PlayerPrefs.GetInt("ADS", 0) == 1 ? true : false;

        RequestBanner();

        RequestInterstitial();

        RequestRewardVideoAds();
    }

    void Start()
    {
        SetAdmobGoogle();
    }

    void Update()
    {

    }

    private void RequestBanner()
    {
        if (GlobalVariable.isremoveads)
            return;

        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(GlobalVariable.banneradmob, AdSize.SmartBanner, AdPosition.Top);
        // Register for ad events.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }


    public void RequestInterstitial()
    {
        if (GlobalVariable.isremoveads)
            return;

        // Initialize an InterstitialAd.

        if (GlobalVariable.mediationadmob)
            interstitial = new InterstitialAd(GlobalVariable.mediationinteradmob);
        else interstitial = new InterstitialAd(GlobalVariable.interadmob);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    /// <summary>
    /// Attaches logging handlers and the reward handler to the shared RewardBasedVideoAd instance,
    /// then starts the first load.
    /// </summary>
    public void RequestRewardVideoAds()
    {
        // Get singleton reward based video ad reference.
        this.rewardAd = RewardBasedVideoAd.Instance;


        // Called when an ad request has successfully loaded.
        rewardAd.OnAdLoaded += (sender, args) =>
        {
            print("OnAdLoaded");
        };
        // Called when an ad request failed to load.
        rewardAd.OnAdFailedToLoad += (sender, args) =>
        {
            print("OnAdFailedToLoad");
        };
        // Called when an ad is shown.
        rewardAd.OnAdOpening += (sender, args) =>
        {
            print(" OnAdOpening ");
        };
        // Called when the ad starts to play.
        rewardAd.OnAdStarted += (sender, args) =>
        {
            print(" OnAdStarted ");
        };
        // Called when the ad is closed.
        rewardAd.OnAdClosed += (sender, args) =>
        {
            print("OnAdClosed  ");
        };
        // Called when the ad click caused the user to leave the application.
        rewardAd.OnAdLeavingApplication += (sender, args) =>
        {
            print(" OnAdLeavingApplication ");
        };
        // Called when the user should be rewarded for watching a video.
        rewardAd.OnAdRewarded += (sender, args) =>
        {
            HandleRewardBasedVideoRewarded(sender, args);
        };

        initmobvistarewarded();
    }

    /// <summary>
    /// A reward restarts the interstitial wait and runs the callback passed to the latest ShowAd.
    /// </summary>
    void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {
        settimeshowad(Time.time);
        onSuccessEvent.Invoke();

    }

    private UnityEvent onSuccessEvent;
    /// <summary>
    /// The callback is stored before showing. A new load is requested whether or not an ad was
    /// ready, so a later call may find one loaded.
    /// </summary>
    public void ShowAd(UnityEvent onSuccessEvent)
    {
        this.onSuccessEvent = onSuccessEvent;

        if (rewardAd.IsLoaded())
        {
            rewardAd.Show();

            initmobvistarewarded();
        }
        else
        {
            initmobvistarewarded();
        }
    }

    private void initmobvistarewarded()
    {
        MobvistaMediationExtras mobvista = new MobvistaMediationExtras();
        AdRequest adRequest = new AdRequest.Builder()
        .AddMediationExtras(mobvista)
        .Build();

        // Loads with Mobvista mediation extras into the ad unit held in
        // GlobalVariable.mediationrewardedvideoadmob.
        rewardAd.LoadAd(adRequest, GlobalVariable.mediationrewardedvideoadmob);
    }


    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    public void hideBanner()
    {
        if (bannerView != null)
            if (!GlobalVariable.isremoveads)
                bannerView.Hide();
    }
    public void showBanner()
    {
        if (bannerView != null)
            if (!GlobalVariable.isremoveads)
                bannerView.Show();
    }

    public void ShowInterstitial()
    {


        if (GlobalVariable.isremoveads)
            return;

        // Example: with timerad 30, a last call at 100 and a current time of 120, the elapsed 20
        // seconds is under 30, so nothing is shown.
        if (timecallshowinter > 0 && (Time.time - timecallshowinter) < GlobalVariable.timerad)
            return;

        // The timestamp updates before the load check, so an attempt with no ad ready also
        // restarts the wait.
        timecallshowinter = Time.time;


        if (interstitial.IsLoaded())
        {
            interstitial.Show();

            RequestInterstitial();
        }
        else
        {
            print("Interstitial is not ready yet.");
            RequestInterstitial();
        }
    }

    /// <summary>
    /// Shows the banner as soon as it loads, unless ads were removed in the meantime.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        if (GlobalVariable.isremoveads)
            return;

        bannerView.Show();
        print("HandleAdLoaded event received.");
    }


    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }
}
