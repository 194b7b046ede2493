namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native Ad types
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This type of ad comes in from AdMob.
        /// </summary>
        CustomTemplate
    }
}
