/*
 * Gender values with explicit integer codes; Unknown is 0, which is also the enum's default value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender enum.
    /// </summary>
    public enum Gender : int
    {
        Male = 1,
        Female = 2,
        Unknown = 0
    }
}
