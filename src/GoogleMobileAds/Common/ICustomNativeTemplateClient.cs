using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{

    /// Wrapper for NativeTemplateAd functionality.
    public interface ICustomNativeTemplateClient
    {
        /// Gets the customNativeTemplateId associated with this custom native template ad.
        String GetTemplateId();

        /// Gets the image asset for the provided key as a byte[].
        /// <param name="key"> The custom native template key for the requested image asset</param>
        byte[] GetImageByteArray(string key);

        /// Gets the available asset names for native template ad
        /// <returns> All available asset templates in the ad</returns>
        List<String> GetAvailableAssetNames();

        /// Performs the click action by using the custom native template provided Id
        void PerformClick(string assetName);

        /// Records an event when the ad has been shown.
        void RecordImpression();

        /// Gets the Text for the provided key.
        /// <param name="key"> The native template key for the requested text asset</param>
        string GetText(string key);
    }
}
