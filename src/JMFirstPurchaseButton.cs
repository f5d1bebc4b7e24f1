/*
 * Plays the click sound and opens the first purchase window through the message window.
 */
using UnityEngine;

public class JMFirstPurchaseButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().ShowFirstPurchaseWindow();
    }
}
