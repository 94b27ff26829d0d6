// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.AdRequest and its Builder (SDK not available here).
using GoogleMobileAds.Api.Mediation;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddMediationExtras(MediationExtras extras)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
