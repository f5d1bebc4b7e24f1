/*
 * Holds a link to the coin purchase window and plays the click sound on tap.
 */
using UnityEngine;

public class JMPurchaseCBuyButton : MonoBehaviour
{
    public JMPurchaseCoinsWindow purchaseWindow;

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

    }
}
