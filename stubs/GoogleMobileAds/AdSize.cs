// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.AdSize (SDK not available here).
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }
}
