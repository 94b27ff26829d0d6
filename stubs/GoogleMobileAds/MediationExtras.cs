// Stand-in for the Google Mobile Ads SDK's MediationExtras and its Mobvista adapter's MobvistaMediationExtras (SDK not available here).
namespace GoogleMobileAds.Api.Mediation
{
    public abstract class MediationExtras { }

    public class MobvistaMediationExtras : MediationExtras { }
}
