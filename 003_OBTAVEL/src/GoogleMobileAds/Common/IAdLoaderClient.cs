using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    /// <summary>
    /// AdLoaderClient interface.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when a custom native template ad is received.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Occurs when an ad could not be loaded.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Loads an ad for an ad unit with a list of selectable native ad
        /// formats.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
