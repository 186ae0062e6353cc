/*
 * Contract for a platform Mobile Ads client, which initialises with an app ID and sets the app's
 * ad volume or mute state.
 */
#region


#endregion

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        /// <summary>
        /// Sets the system's app volume to the specified value.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Specifies whether the app volume should be muted.
        /// </summary>
        void SetApplicationMuted(bool muted);
    }
}
