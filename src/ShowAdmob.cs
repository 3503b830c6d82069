/*
 * Keeps one persistent host for ads and the Facebook SDK across scenes. Awake enforces a single
 * instance and starts Facebook. Start then requests a top smart banner, an interstitial and a
 * rewarded video through Google Mobile Ads. Interstitials are throttled by comparing
 * timecallshowinter against GlobalVariable.timerad, and a granted reward also resets that clock.
 * Callers pass a UnityEvent to ShowAd, and it is invoked only when the reward callback fires. A
 * new rewarded ad is requested after every reward and whenever ShowAd finds none loaded.
 */
using UnityEngine;
using UnityEngine.Events;
using GoogleMobileAds.Api;
using System;
using Facebook.Unity;
using GoogleMobileAds.Common;

public class ShowAdmob : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardAd;
    private static ShowAdmob mInstance;
    private bool rewardBasedEventHandlersSet;


    /// <summary>
    /// Time.time of the last interstitial attempt or reward. A value of 0 turns off the throttle in
    /// ShowInterstitial.
    /// </summary>
    float timecallshowinter;
    public void settimeshowad(float time)
    {
        timecallshowinter = time;
    }

    /// <summary>
    /// Falls back to searching the scene when Awake has not yet registered an instance.
    /// </summary>
    public static ShowAdmob Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<ShowAdmob>();
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // A later copy destroys itself, so the first instance keeps its ads and event hooks.
        if (mInstance)
        {
            Destroy(gameObject);
            return;
        }
        mInstance = this;
        DontDestroyOnLoad(gameObject);
        // Starting the clock here delays the first interstitial by GlobalVariable.timerad seconds.
        // If Awake runs at time 0, the > 0 guard lets the first call through.
        timecallshowinter = Time.time;
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(OnInitComplete, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void OnInitComplete()
    {
    }

    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("OnHideUnity");
    }
    public void SetAdmobGoogle()
    {
        this.RequestBanner();
        this.RequestInterstitial();
        this.RequestRewardVideoAds();
    }
    void Start()
    {
        SetAdmobGoogle();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void RequestBanner()
    {
        // Shown by HandleAdLoaded once an ad arrives.
        bannerView = new BannerView(GlobalVariable.banneradmob, AdSize.SmartBanner, AdPosition.Top);
        bannerView.OnAdLoaded += HandleAdLoaded;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
    public void RequestInterstitial()
    {
        // The old interstitial is destroyed before a replacement is built with either the
        // mediation or the plain unit id.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        if (GlobalVariable.mediationadmob)
        {
            this.interstitial = new InterstitialAd(GlobalVariable.mediationinteradmob);
        }
        else
        {
            this.interstitial = new InterstitialAd(GlobalVariable.interadmob);
        }

        this.interstitial.OnAdLoaded += HandleInterstitialLoaded;

        // Load the interstitial with the request.
        this.interstitial.LoadAd(this.createAdRequest());
    }
    public void RequestRewardVideoAds()
    {
        // Subscribes to the plugin's shared rewarded-video instance, adding a fresh set of
        // handlers each time this runs.
        this.rewardAd = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        this.rewardAd.OnAdLoaded += (sender, args) =>
        {
            Debug.Log("OnAdLoaded");
        };
        // Called when an ad request failed to load.
        this.rewardAd.OnAdFailedToLoad += (sender, args) =>
        {
            Debug.Log("OnAdFailedToLoad");
        };
        // Called when an ad is shown.
        this.rewardAd.OnAdOpening += (sender, args) =>
        {
            Debug.Log(" OnAdOpening ");
        };
        // Called when the ad starts to play.
        this.rewardAd.OnAdStarted += (sender, args) =>
        {
            Debug.Log(" OnAdStarted ");
        };
        // Called when the ad is closed.
        this.rewardAd.OnAdClosed += (sender, args) =>
        {
            Debug.Log("OnAdClosed  ");
        };
        // Called when the ad click caused the user to leave the application.
        this.rewardAd.OnAdLeavingApplication += (sender, args) =>
        {
            Debug.Log(" OnAdLeavingApplication ");
        };
        // Called when the user should be rewarded for watching a video.
        this.rewardAd.OnAdRewarded += (sender, args) =>
        {
            // Requests the next rewarded ad before paying out.
            initmobvistarewarded();
            HandleRewardBasedVideoRewarded(sender, args);
        };
        initmobvistarewarded();
    }

    /// <summary>
    /// Restarts the interstitial throttle, so no interstitial can follow right after a reward, then
    /// runs the callback stored by ShowAd.
    /// </summary>
    private void HandleRewardBasedVideoRewarded(object sender, Reward e)
    {
        settimeshowad(Time.time);
        onSuccessEvent.Invoke();
    }

    private UnityEvent onSuccessEvent;
    public void ShowAd(UnityEvent onSuccessEvent)
    {
        this.onSuccessEvent = onSuccessEvent;
        // When no ad is ready, a load is requested and the event is not invoked for this call.
        if (this.rewardAd.IsLoaded())
        {
            this.rewardAd.Show();
        }
        else
        {
            initmobvistarewarded();
        }
    }
    void initmobvistarewarded(){
		AdRequest request  = new AdRequest.Builder().Build();
		this.rewardAd.LoadAd(request, GlobalVariable.mediationrewardedvideoadmob);
	}
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
    public void hideBanner()
    {
        if (bannerView != null)
        {

            bannerView.Hide();
        }
    }

    public void showBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }
    public void ShowInterstitial()
    {
        // Example: with timerad 30 and a last attempt at 100 s, a call at 120 s returns early,
        // while a call at 131 s proceeds.
        if (timecallshowinter > 0f && Time.time - timecallshowinter < GlobalVariable.timerad)
        {
            return;
        }
        timecallshowinter = Time.time;
        // A new interstitial is requested whether or not one was shown, and the attempt time is
        // stamped even when nothing could be shown.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            this.RequestInterstitial();
        }
        else
        {
            MonoBehaviour.print("Interstitial is not ready yet.");
            this.RequestInterstitial();
        }
    }
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        bannerView.Show();
        MonoBehaviour.print("HandleAdLoaded event received.");
    }
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

}
