using UnityEngine;

/// <summary>
/// One-time rewards the player has been given, kept in PlayerPrefs.
/// </summary>
public class UserRewardManager
{
    public const string KEY_REVIEW_REWARDED = "ReviewRewarded";

    private static UserRewardManager _instance;

    public static UserRewardManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UserRewardManager();
        }
        return _instance;
    }

    public bool ReviewRewarded
    {
        get { return PlayerPrefs.GetInt(KEY_REVIEW_REWARDED, 0) == 1; }
    }
}
