// Stand-in for the Google Mobile Ads SDK's AdFailedToLoadEventArgs and CustomNativeEventArgs (named by src/GoogleMobileAds/Common/IAdLoaderClient.cs).
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
