/*
 * Native ad kinds for the loaders; CustomTemplate is the only one.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
