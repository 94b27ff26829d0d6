// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.BannerView (SDK not available here).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        /// <summary>
        /// LoadAd raises OnAdLoaded at once; the SDK loads asynchronously.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            Debug.Log("Banner ad shown");
        }

        public void Hide()
        {
            Debug.Log("Banner ad hidden");
        }
    }
}
