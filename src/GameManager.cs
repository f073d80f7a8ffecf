/// <summary>
/// The ad calls that scene changes make, handed to the scene's GoogleMobileAdsDemoScript.
/// </summary>
public static class GameManager
{
    public static void ShowBanner()
    {
        GoogleMobileAdsDemoScript.Instance.RequestBanner1();
    }

    public static void HideBanner()
    {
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
