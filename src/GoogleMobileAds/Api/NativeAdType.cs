using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Type of known native ads.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Type of ad with publisher-defined layout, uses corresponding object in
        /// GoogleMobileAds.Api. In-depth tutorial found here:
        /// https://developers.google.com/admob/android/native-custom-templates.
        /// </summary>
        CustomTemplate
    }
}
