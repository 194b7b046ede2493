/*
 * Defines the gender values Unknown, Male and Female used for ad targeting.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender values used for targeting.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
