#region

using System;
using GoogleMobileAds.Api;

#endregion

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface is implemented by all Google Native ad loaders. It abstracts the functions of
    /// loading native ads, which are displayed in mediation ad units.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when a Native ad request fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when a native ad of type CustomTemplate is loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        ///  Sends the ad request to Google Adshandler.
        /// </summary>
        ///
        /// <param name="request">Represents an ad request.</param>
        void LoadAd(AdRequest request);
    }
}
