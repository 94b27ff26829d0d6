/// <summary>
/// Ad settings read by ShowAdmob. The ad unit ids are Google's published test ids.
/// </summary>
public class GlobalVariable
{
    public static bool isremoveads;
    public static bool mediationadmob;
    public static string banneradmob = "ca-app-pub-3940256099942544/6300978111";
    public static string interadmob = "ca-app-pub-3940256099942544/1033173712";
    public static string mediationinteradmob = "ca-app-pub-3940256099942544/1033173712";
    public static string mediationrewardedvideoadmob = "ca-app-pub-3940256099942544/5224354917";
    // Seconds between two interstitials.
    public static float timerad = 30;
}
