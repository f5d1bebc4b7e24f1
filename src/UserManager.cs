using UnityEngine;

/// <summary>
/// The player's stage and balances, kept in PlayerPrefs.
/// </summary>
public class UserManager
{
    public const string KEY_STAGE = "UserStage";
    public const string KEY_CORNS = "UserCorns";
    public const string KEY_DIAMONDS = "UserDiamonds";

    private static UserManager _instance;

    public static UserManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UserManager();
        }
        return _instance;
    }

    /// <summary>
    /// A new player starts at stage 1.
    /// </summary>
    public int Stage
    {
        get { return PlayerPrefs.GetInt(KEY_STAGE, 1); }
    }

    public int Corns
    {
        get { return PlayerPrefs.GetInt(KEY_CORNS, 0); }
    }

    public int Diamonds
    {
        get { return PlayerPrefs.GetInt(KEY_DIAMONDS, 0); }
    }

    /// <summary>
    /// Callers check the balance first.
    /// </summary>
    public void UseCorns(int n)
    {
        AddCorns(-n);
    }

    public void UseDiamonds(int n)
    {
        AddDiamonds(-n);
    }

    public void AddCorns(int n)
    {
        PlayerPrefs.SetInt(KEY_CORNS, Corns + n);
        PlayerPrefs.Save();
    }

    public void AddDiamonds(int n)
    {
        PlayerPrefs.SetInt(KEY_DIAMONDS, Diamonds + n);
        PlayerPrefs.Save();
    }
}
