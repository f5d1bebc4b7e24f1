/*
 * Plays the click sound and opens the diamond purchase window through the message window.
 */
using UnityEngine;

public class JMPurchaseDiamondButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().PurchaseDiamonds();
    }
}
