/*
 * Holds a link to the diamond purchase window and plays the click sound on tap.
 */
using UnityEngine;

public class JMPurchaseBuyButton : MonoBehaviour
{

    public JMPurchaseDiamondWindow purchaseWindow;

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

    }
}
