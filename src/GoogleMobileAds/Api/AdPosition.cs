/*
 * Lists the screen anchors a banner ad can be placed at in the Google Mobile Ads Unity API.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The banner position used by banner ad initializer.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
