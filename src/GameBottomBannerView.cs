using UnityEngine;

/// <summary>
/// The in-game bottom banner's boosters. Counts are kept in PlayerPrefs; booster 1 is the magic
/// stick.
/// </summary>
public class GameBottomBannerView
{
    const string KEY_BOOST_NUM_PREFIX = "BoostNum";
    const string KEY_BOOST_HINT_SHOWN = "BoostHintShown";

    /// <summary>
    /// Where booster 1 sits in the bottom banner.
    /// </summary>
    public const int BOOST_1_POS_X = -220;
    public const int BOOST_1_POS_Y = -470;

    private static GameBottomBannerView _instance;

    public static GameBottomBannerView GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameBottomBannerView();
        }
        return _instance;
    }

    public int Boost1Num
    {
        get { return PlayerPrefs.GetInt(KEY_BOOST_NUM_PREFIX + 1, 0); }
    }

    public void AddBoostByNumberEx(int index, int n)
    {
        PlayerPrefs.SetInt(KEY_BOOST_NUM_PREFIX + index, PlayerPrefs.GetInt(KEY_BOOST_NUM_PREFIX + index, 0) + n);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Points once at the magic stick, the first time the player holds one.
    /// </summary>
    public void CheckBoostHint()
    {
        if (Boost1Num <= 0 || PlayerPrefs.GetInt(KEY_BOOST_HINT_SHOWN, 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt(KEY_BOOST_HINT_SHOWN, 1);
        PlayerPrefs.Save();

        MessageWindow.GetInstance().ShowBoostTrainingWindow(MessageWindow.MESSAGE_TRAINING_BOOSTER_EX_1, BOOST_1_POS_X, BOOST_1_POS_Y);
    }
}
