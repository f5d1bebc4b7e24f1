using UnityEngine;

/// <summary>
/// Lives, their cap and the stage failure count, kept in PlayerPrefs.
/// </summary>
public class LifeManager
{
    public const int DEFAULT_MAX_LIVES = 5;

    const string KEY_LIVES = "Lives";
    const string KEY_MAX_LIVES = "MaxLives";
    const string KEY_FAILED_TIMES = "StageFailedTimes";
    const string KEY_FIRST_FAILED_TRAINED = "FirstFailedTrained";

    private static LifeManager _instance;

    public static LifeManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new LifeManager();
        }
        return _instance;
    }

    public int MaxLives
    {
        get { return PlayerPrefs.GetInt(KEY_MAX_LIVES, DEFAULT_MAX_LIVES); }
    }

    /// <summary>
    /// A new player starts with full lives.
    /// </summary>
    public int Lives
    {
        get { return PlayerPrefs.GetInt(KEY_LIVES, MaxLives); }
    }

    public void UseLife()
    {
        SetLives(Lives - 1);
    }

    /// <summary>
    /// One life more, for a friend's gift; never past the cap.
    /// </summary>
    public void AddLife()
    {
        if (Lives < MaxLives)
        {
            SetLives(Lives + 1);
        }
    }

    /// <summary>
    /// Sets the new cap and refills the lives to it.
    /// </summary>
    public void ExpandMaxLivesTo(int n)
    {
        PlayerPrefs.SetInt(KEY_MAX_LIVES, n);
        SetLives(n);
    }

    public void NotifyStageFailed()
    {
        PlayerPrefs.SetInt(KEY_FAILED_TIMES, PlayerPrefs.GetInt(KEY_FAILED_TIMES, 0) + 1);
        PlayerPrefs.Save();
    }

    public bool IsFirstFailling()
    {
        return PlayerPrefs.GetInt(KEY_FAILED_TIMES, 0) == 1;
    }

    public bool IsFirstFailedTrained()
    {
        return PlayerPrefs.GetInt(KEY_FIRST_FAILED_TRAINED, 0) == 1;
    }

    public void SetFirstFailedTrained()
    {
        PlayerPrefs.SetInt(KEY_FIRST_FAILED_TRAINED, 1);
        PlayerPrefs.Save();
    }

    private void SetLives(int n)
    {
        PlayerPrefs.SetInt(KEY_LIVES, n);
        PlayerPrefs.Save();
    }
}
