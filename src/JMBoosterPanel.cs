/*
 * Keeps lock and enable flags for four booster slots and pushes them to the slot views.
 * UpdateAllBoosterStatus sets the lock flags from the user's stage and slot 2's enable flag from
 * the bottom banner's Boost1Num, then calls SetLocked on all four slots. Slot clicks reach this
 * panel through the static instance that Start sets. A click opens the buy window only for an
 * unlocked slot that is not yet enabled, and a finished purchase comes back through
 * SetBoostEnable.
 */
using UnityEngine;

public class JMBoosterPanel : MonoBehaviour
{

    public JMBoosterItemScript booster1Script;
    public JMBoosterItemScript booster2Script;
    public JMBoosterItemScript booster3Script;
    public JMBoosterItemScript booster4Script;

    /// <summary>
    /// Every slot starts locked and not enabled until UpdateAllBoosterStatus runs.
    /// </summary>
    private bool boost1LockFlag = true;
    private bool boost2LockFlag = true;
    private bool boost3LockFlag = true;
    private bool boost4LockFlag = true;

    private bool boost1EnableFlag = false;
    private bool boost2EnableFlag = false;
    private bool boost3EnableFlag = false;
    private bool boost4EnableFlag = false;

    /// <summary>
    /// A slot unlocks when Stage is at least its level: at stage 4 slots 1 and 2 unlock while 3 and
    /// 4 stay locked; at stage 2 all four stay locked.
    /// </summary>
    public const int BOOSTER_1_UNLOCK_LEVEL = 3;
    public const int BOOSTER_2_UNLOCK_LEVEL = 4;
    public const int BOOSTER_3_UNLOCK_LEVEL = 5000;
    public const int BOOSTER_4_UNLOCK_LEVEL = 5000;

    /// <summary>
    /// Set in Start, so GetInstance returns null before the panel has started, and the last panel
    /// to start replaces any earlier one.
    /// </summary>
    private static JMBoosterPanel _instance;

    public static JMBoosterPanel GetInstance()
    {
        return _instance;
    }

    private void Start()
    {
        _instance = this;
    }


    // Update is called once per frame
    private void Update()
    {

    }

    public void UpdateAllBoosterStatus()
    {
        if (UserManager.GetInstance().Stage >= BOOSTER_1_UNLOCK_LEVEL)
        {
            boost1LockFlag = false;
        }
        else
        {
            boost1LockFlag = true;
        }
        if (UserManager.GetInstance().Stage >= BOOSTER_2_UNLOCK_LEVEL)
        {
            boost2LockFlag = false;
        }
        else
        {
            boost2LockFlag = true;
        }
        if (UserManager.GetInstance().Stage >= BOOSTER_3_UNLOCK_LEVEL)
        {
            boost3LockFlag = false;
        }
        else
        {
            boost3LockFlag = true;
        }
        if (UserManager.GetInstance().Stage >= BOOSTER_4_UNLOCK_LEVEL)
        {
            boost4LockFlag = false;
        }
        else
        {
            boost4LockFlag = true;
        }

        // Slot 2's enable flag follows the banner's Boost1Num: any count above zero marks it
        // enabled. Enable flags of the other slots are left as they are.
        if (GameBottomBannerView.GetInstance().Boost1Num > 0)
        {
            boost2EnableFlag = true;
        }
        else
        {
            boost2EnableFlag = false;
        }
        // SetLocked uses the sprites each slot caches in its own Start, so this refresh has to
        // come after the slots have started.
        booster1Script.SetLocked(boost1LockFlag, boost1EnableFlag);
        booster2Script.SetLocked(boost2LockFlag, boost2EnableFlag);
        booster3Script.SetLocked(boost3LockFlag, boost3EnableFlag);
        booster4Script.SetLocked(boost4LockFlag, boost4EnableFlag);
    }

    /// <summary>
    /// Clears every enable flag, then sets slot 2 again from Boost1Num and refreshes all slots;
    /// UpdateAllBoosterStatus repeats that Boost1Num check.
    /// </summary>
    public void ResetEnableFlags()
    {
        boost1EnableFlag = false;
        boost2EnableFlag = false;
        boost3EnableFlag = false;
        boost4EnableFlag = false;

        if (GameBottomBannerView.GetInstance().Boost1Num > 0)
        {
            boost2EnableFlag = true;
        }
        else
        {
            boost2EnableFlag = false;
        }

        UpdateAllBoosterStatus();
    }

    /// <summary>
    /// Any index outside 1 to 4 reads as not enabled.
    /// </summary>
    public bool IsBoostEnable(int bIndex)
    {
        switch (bIndex)
        {
            case 1:
                return boost1EnableFlag;
            case 2:
                return boost2EnableFlag;
            case 3:
                return boost3EnableFlag;
            case 4:
                return boost4EnableFlag;
        }

        return false;
    }

    /// <summary>
    /// Sets the flag and redraws that one slot at once. The full refresh that follows recomputes
    /// slot 2's flag from Boost1Num. Indexes outside 1 to 4 change no flag but still trigger that
    /// refresh.
    /// </summary>
    public void SetBoostEnable(int bIndex)
    {
        Debug.Log("SetBoostEnable  enter  bIndex=" + bIndex);

        switch (bIndex)
        {
            case 1:
                boost1EnableFlag = true;
                booster1Script.SetLocked(boost1LockFlag, boost1EnableFlag);
                break;
            case 2:
                boost2EnableFlag = true;
                booster2Script.SetLocked(boost2LockFlag, boost2EnableFlag);
                break;
            case 3:
                boost3EnableFlag = true;
                booster3Script.SetLocked(boost3LockFlag, boost3EnableFlag);
                break;
            case 4:
                boost4EnableFlag = true;
                booster4Script.SetLocked(boost4LockFlag, boost4EnableFlag);
                break;
        }

        UpdateAllBoosterStatus();
    }

    /// <summary>
    /// A click on a locked or already enabled slot is ignored. Otherwise slots 1 to 3 open the buy
    /// window for their own index, and slot 4 opens nothing.
    /// </summary>
    public void NotifyBoosterItemClicked(int bIndex)
    {


        switch (bIndex)
        {
            case 1:
                if (boost1LockFlag)
                {
                    return;
                }
                if (boost1EnableFlag)
                {
                    return;
                }

                MessageWindow.GetInstance().ShowBuyBoosterWindow(1);

                break;
            case 2:
                if (boost2LockFlag)
                {
                    return;
                }
                if (boost2EnableFlag)
                {
                    return;
                }

                MessageWindow.GetInstance().ShowBuyBoosterWindow(2);

                break;
            case 3:
                if (boost3LockFlag)
                {
                    return;
                }

                if (boost3EnableFlag)
                {
                    return;
                }

                MessageWindow.GetInstance().ShowBuyBoosterWindow(3);

                break;
            case 4:
                if (boost4LockFlag)
                {
                    return;
                }
                if (boost4EnableFlag)
                {
                    return;
                }

                break;
        }
    }
}
