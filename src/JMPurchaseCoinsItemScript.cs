/*
 * Marks one diamond pack entry and sends its taps to the diamond purchase window. It passes the
 * pack number read from its parent's name after the first 12 characters. The window then calls
 * Select or UnSelect to tint the entry gold or white.
 */
using UnityEngine;

public class JMPurchaseCoinsItemScript : MonoBehaviour
{

    private JMPurchaseDiamondWindow purchaseWindow;
    private UISprite _sprite;

    private int itemIndex = 1;

    // Use this for initialization
    void Start()
    {
        itemIndex = int.Parse(this.transform.parent.name.Substring(12));

        // Expects the JMPurchaseDiamondWindow exactly two levels up.
        purchaseWindow = (this.transform.parent.parent).GetComponent(typeof(JMPurchaseDiamondWindow)) as JMPurchaseDiamondWindow;

        _sprite = this.GetComponent(typeof(UISprite)) as UISprite;
    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        purchaseWindow.NotifyBuyButtonClicked(itemIndex);
    }

    public void UnSelect()
    {
        // Pack 1 keeps its color; only packs 2 and up are tinted.
        if (itemIndex < 2)
        {
            return;
        }
        _sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public void Select()
    {
        if (itemIndex < 2)
        {
            return;
        }
        _sprite.color = new Color(1.0f, 0.8f, 0.0f, 1.0f);
    }
}
