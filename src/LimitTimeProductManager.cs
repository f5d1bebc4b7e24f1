/*
 * Records in PlayerPrefs whether the limit-time package has been bought, behind a lazily created
 * singleton; IAPConnection calls SetOfferBought after a paid package, and IsOfferEnable reads the
 * flag back.
 */
using UnityEngine;

/// <summary>
/// The limit-time offer: on until its package is bought.
/// </summary>
public class LimitTimeProductManager
{
    const string KEY_LIMIT_PACKAGE_BOUGHT = "LimitPackageBought";

    private static LimitTimeProductManager _instance;

    public bool OfferNotifyed;

    public static LimitTimeProductManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LimitTimeProductManager();
        }
        return _instance;
    }

    public bool IsOfferEnable()
    {
        // No stored value, or any value other than 1, leaves the offer on.
        return PlayerPrefs.GetInt(KEY_LIMIT_PACKAGE_BOUGHT, 0) != 1;
    }

    public void SetOfferBought()
    {
        PlayerPrefs.SetInt(KEY_LIMIT_PACKAGE_BOUGHT, 1);
        PlayerPrefs.Save();
    }
}
