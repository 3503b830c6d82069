using GoogleMobileAds.Api;

// Interface implemented by plugin specific implementations of MobileAds.
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        // Initializes and starts the MobileAds service.
	    void Initialize(string appId);
		/// <summary>
		/// Volume is a fraction from 0 to 1; muting is set separately.
		/// </summary>
		void SetApplicationVolume(float volume);
		void SetApplicationMuted(bool muted);

    }
}
