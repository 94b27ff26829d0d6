// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.InterstitialAd (SDK not available here).
namespace GoogleMobileAds.Api
{
    public class InterstitialAd : LoadedAd
    {
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => Load();

        public void Show() => Shown("Interstitial");
    }
}
