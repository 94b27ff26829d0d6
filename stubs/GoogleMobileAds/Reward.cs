// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.Reward (SDK not available here).
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs { }
}
