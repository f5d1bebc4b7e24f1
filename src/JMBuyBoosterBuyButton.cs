/*
 * Plays the click sound and hands the tap to the linked buy booster window, which decides what to
 * buy.
 */
using UnityEngine;

public class JMBuyBoosterBuyButton : MonoBehaviour
{

    public JMBuyBoosterWindow bWindow;

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        bWindow.NotifyBuyButtonClicked();

    }
}
