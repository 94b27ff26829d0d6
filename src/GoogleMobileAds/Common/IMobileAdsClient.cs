/*
 * Platform hooks that initialize the ads SDK with an app id and set the app's audio volume or mute
 * state.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);
    }
}
