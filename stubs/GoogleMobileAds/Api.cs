// Stand-in for the Google Mobile Ads plug-in (not the ad service): no ad network here; every load succeeds
// at once, a shown ad is used up, and each step is logged.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class BannerView
    {
        readonly string _unit;

        public event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// The size and position are ignored here. The real plug-in places and sizes the banner by
        /// them.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _unit = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("Banner loaded: " + _unit);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            Debug.Log("Banner shown");
        }

        public void Hide()
        {
            Debug.Log("Banner hidden");
        }
    }

    public class InterstitialAd
    {
        readonly string _unit;
        bool _loaded;

        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId)
        {
            _unit = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        public void Show()
        {
            Debug.Log("Interstitial shown: " + _unit);
            _loaded = false;
        }

        public void Destroy()
        {
            Debug.Log("Interstitial destroyed: " + _unit);
            _loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        bool _loaded;

        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// Loading succeeds at once, inside the call. The real plug-in loads over the network and
        /// may raise OnAdFailedToLoad, which this stub never raises.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return _loaded;
        }

        /// <summary>Plays the ad to its end and rewards it; the ad is used up as it opens.</summary>
        public void Show()
        {
            _loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
