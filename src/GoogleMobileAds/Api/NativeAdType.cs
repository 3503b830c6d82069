namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the styles of ad that a NativeExpressAdView can be constructed from.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The ad will be built from a custom template.
        /// </summary>
        CustomTemplate,
    }
}
