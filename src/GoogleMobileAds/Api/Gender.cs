/*
 * Gender values for the ads API, with Unknown as an option.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
