#region

using System.Collections.Generic;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface is implemented by all Google custom native templates. It abstracts the functions of
    /// loading individual assets for a custom native template ad.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the CustomNativeTemplate ID associated with this native ad.
        /// </summary>
        ///
        /// <returns>A string that's equal to CustomNativeTemplate ID </returns>
        string GetTemplateId();

        /// <summary>
        /// Returns the key value associated with this CustomNativeTemplate.
        /// </summary>
        /// 
        /// <returns>A byte array associated with a key in this CustomNativeTemplate </returns>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets a list of available asset names in this CustomNativeTemplate.
        /// </summary>
        ///
        /// <returns>List of available assets</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the asset for the asset name string.
        /// </summary>
        ///
        /// <returns> Asset corresponding to the asset name string </returns>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the asset with the given name.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression for this native ad.
        /// </summary>
        void RecordImpression();
    }
}
