/// <summary>
/// The ad banner. There is no ad service here, so no ad is ever shown.
/// </summary>
public class AdBannerManager
{
    public static bool WillDisplayAD()
    {
        return false;
    }
}
