/*
 * Plays the click sound and closes the buy booster window through the message window.
 */
using UnityEngine;

public class JMBuyBoosterCloseButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().CloseBuyBoosterWindow();

    }
}
