using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// LoadAd returns nothing; the outcome arrives only through the two events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Client callback fired on ad loader failure.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Client callback fired on successful custom native template ad load.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Starts fetching an ad.
        void LoadAd(AdRequest request);
    }
}
