/*
 * Plays the click sound and opens the daily bonus window through the message window.
 */
using UnityEngine;

public class JMDailyBonusButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance ().ShowDailyBonusWindow ();
    }
}
