using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Asset lookups take names from GetAvailableAssetNames; PerformClick and RecordImpression
    /// report interaction with the displayed ad.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the template ID for this custom native template ad.
        string GetTemplateId();

        // Returns the bytes for the image.
        byte[] GetImageByteArray(string key);

        // Returns a List of the available asset names.
        List<string> GetAvailableAssetNames();

        // Returns the text for an asset.
        string GetText(string key);

        // Performs a click on a MUTE_THIS_AD node or clickable asset in the native templates UI.
        void PerformClick(string assetName);

        // Records an impression on a custom native template UI.
        void RecordImpression();
    }
}
