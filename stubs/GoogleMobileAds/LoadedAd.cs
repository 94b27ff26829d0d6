// Stand-in for what the Google Mobile Ads SDK's interstitial and rewarded ads share (SDK not available here): every load succeeds at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public abstract class LoadedAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        private bool loaded;

        protected void Load()
        {
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Shown(string what)
        {
            loaded = false;
            Debug.Log(what + " ad shown");
        }
    }
}
