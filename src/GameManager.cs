/// <summary>
/// The ad calls that scene changes make, handed to the scene's GoogleMobileAdsDemoScript.
/// </summary>
public static class GameManager
{
    // The ads object whose banner was asked for; a scene's own is asked for only 0.5 s after it starts.
    static GoogleMobileAdsDemoScript bannerOwner;

    public static void ShowBanner()
    {
        bannerOwner = GoogleMobileAdsDemoScript.Instance;
        GoogleMobileAdsDemoScript.Instance.RequestBanner1();
    }

    /// <summary>
    /// Hides the banner, unless none has been asked for on this scene's ads object yet.
    /// </summary>
    public static void HideBanner()
    {
        if (bannerOwner == GoogleMobileAdsDemoScript.Instance)
            GoogleMobileAdsDemoScript.Instance.HideBanner1();
    }

    /// <summary>
    /// Shows the loaded interstitial, then asks for the next one.
    /// </summary>
    public static void ShowInterStitial()
    {
        GoogleMobileAdsDemoScript.Instance.ShowInterstitial1();
        GoogleMobileAdsDemoScript.Instance.RequestInterstitial1();
    }
}
