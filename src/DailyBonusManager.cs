using System;
using UnityEngine;

/// <summary>
/// The daily bonus calendar: one day may be claimed each calendar day, in order. Days claimed and
/// the date of the last claim are kept in PlayerPrefs.
/// </summary>
public class DailyBonusManager
{
    public const string KEY_CLAIMED_DAYS = "DailyBonusClaimedDays";
    public const string KEY_LAST_CLAIM_DATE = "DailyBonusLastClaimDate";

    public const int STATUS_INACTIVE = 0;
    public const int STATUS_CLAIMED = 1;
    public const int STATUS_ACTIVE = 2;

    /// <summary>
    /// Day N is row N-1: a MessageWindow.BONUS_TYPE_* code and its amount.
    /// </summary>
    static readonly int[,] DAY_REWARDS = {
        { MessageWindow.BONUS_TYPE_COINS, 100 },
        { MessageWindow.BONUS_TYPE_COINS, 200 },
        { MessageWindow.BONUS_TYPE_PROP1, 1 },
        { MessageWindow.BONUS_TYPE_COINS, 300 },
        { MessageWindow.BONUS_TYPE_DIAMOND, 5 },
        { MessageWindow.BONUS_TYPE_PROP2, 1 },
        { MessageWindow.BONUS_TYPE_COINS, 500 },
        { MessageWindow.BONUS_TYPE_PROP3, 1 },
        { MessageWindow.BONUS_TYPE_DIAMOND, 10 },
        { MessageWindow.BONUS_TYPE_PROP4, 1 },
        { MessageWindow.BONUS_TYPE_COINS, 1000 },
        { MessageWindow.BONUS_TYPE_DIAMOND, 20 },
    };

    private static DailyBonusManager _instance;

    public static DailyBonusManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new DailyBonusManager();
        }
        return _instance;
    }

    /// <summary>
    /// Today as a count of days, the form the last claim date is saved in.
    /// </summary>
    public static int Today
    {
        get { return (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay); }
    }

    private int ClaimedDays
    {
        get { return PlayerPrefs.GetInt(KEY_CLAIMED_DAYS, 0); }
    }

    public int GetBonusItemStatus(int day)
    {
        if (day <= ClaimedDays)
        {
            return STATUS_CLAIMED;
        }
        if (day == ClaimedDays + 1 && PlayerPrefs.GetInt(KEY_LAST_CLAIM_DATE, 0) != Today)
        {
            return STATUS_ACTIVE;
        }
        return STATUS_INACTIVE;
    }

    public int GetNextUnCheckedItem()
    {
        return ClaimedDays + 1;
    }

    /// <summary>
    /// Claims the day if it is the claimable one: gives its reward and shows it.
    /// </summary>
    public void NotifyBonusItemClicked(int day, JMDailyBonusItemScript item)
    {
        if (GetBonusItemStatus(day) != STATUS_ACTIVE)
        {
            return;
        }

        PlayerPrefs.SetInt(KEY_CLAIMED_DAYS, day);
        PlayerPrefs.SetInt(KEY_LAST_CLAIM_DATE, Today);
        PlayerPrefs.Save();

        int type = DAY_REWARDS[day - 1, 0];
        int amount = DAY_REWARDS[day - 1, 1];
        switch (type)
        {
            case MessageWindow.BONUS_TYPE_COINS:
                UserManager.GetInstance().AddCorns(amount);
                break;
            case MessageWindow.BONUS_TYPE_DIAMOND:
                UserManager.GetInstance().AddDiamonds(amount);
                break;
            default:
                // PROP1 to PROP4 are boosters 1 to 4.
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(type - MessageWindow.BONUS_TYPE_PROP1 + 1, amount);
                break;
        }

        MessageWindow.GetInstance().ShowBonusFlashWindow(type, amount);
        item.UpdateStatus();
    }
}
