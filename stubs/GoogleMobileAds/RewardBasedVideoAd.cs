// Stand-in for the Google Mobile Ads SDK's GoogleMobileAds.Api.RewardBasedVideoAd (SDK not available here).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd : LoadedAd
    {
        private static RewardBasedVideoAd instance;

        static RewardBasedVideoAd()
        {
            StandIn.Engine.Resetting += () => instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                    instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        public event EventHandler<Reward> OnAdRewarded;

        // Never raised here: loads always succeed and a shown ad only reports its reward.
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad { add { } remove { } }
        public event EventHandler<EventArgs> OnAdOpening { add { } remove { } }
        public event EventHandler<EventArgs> OnAdStarted { add { } remove { } }
        public event EventHandler<EventArgs> OnAdClosed { add { } remove { } }
        public event EventHandler<EventArgs> OnAdLeavingApplication { add { } remove { } }

        public void LoadAd(AdRequest request, string adUnitId) => Load();

        /// <summary>
        /// Show rewards at once; the SDK raises OnAdRewarded only after the user has watched the
        /// video.
        /// </summary>
        public void Show()
        {
            Shown("Rewarded video");
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
        }
    }
}
