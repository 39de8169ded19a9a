using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Identifies the custom template of the loaded ad. Its assets are then read by key through
        /// the methods below.
        /// </summary>
        string GetTemplateId();

        // Get the image as a byte array.
        byte[] GetImageByteArray(string key);

        // Get the names of each available asset key.
        List<string> GetAvailableAssetNames();

        // Returns the value of the asset with the given name.
        string GetText(string key);

        // This method tells the SDK that an ad based on the native template ad has been clicked.
        void PerformClick(string assetName);

        // Registers the view owning the ad assets with the SDK.
        void RecordImpression();
    }
}
