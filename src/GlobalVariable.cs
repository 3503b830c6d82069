/// <summary>
/// Ad settings: the unit ids are the ad service's published test units; timerad is the least time
/// in seconds between two interstitials.
/// </summary>
public class GlobalVariable {
    public static string banneradmob = "ca-app-pub-3940256099942544/6300978111";
    public static string interadmob = "ca-app-pub-3940256099942544/1033173712";
    public static string mediationinteradmob = "ca-app-pub-3940256099942544/1033173712";
    public static string mediationrewardedvideoadmob = "ca-app-pub-3940256099942544/5224354917";
    public static bool mediationadmob = false;
    public static float timerad = 30;
}
