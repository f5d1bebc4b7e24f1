/*
 * Marks one coin pack entry and sends its taps to the coin purchase window three levels up. It
 * passes the pack number read from its grandparent's name after the first 12 characters.
 */
using UnityEngine;

public class JMPurchaseCItemScript : MonoBehaviour
{

    private JMPurchaseCoinsWindow purchaseWindow;
    private UISprite _sprite;

    private int itemIndex = 1;

    // Use this for initialization
    void Start()
    {
        itemIndex = int.Parse(this.transform.parent.parent.name.Substring(12));

        purchaseWindow = (this.transform.parent.parent.parent).GetComponent(typeof(JMPurchaseCoinsWindow)) as JMPurchaseCoinsWindow;

        _sprite = this.GetComponent(typeof(UISprite)) as UISprite;
    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        purchaseWindow.NotifyBuyButtonClicked(itemIndex);
    }

    public void UnSelect()
    {
        // Indexes below 1 keep their tint, so Select and UnSelect recolor only packs 1 and up.
        if (itemIndex < 1)
        {
            return;
        }
        _sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    public void Select()
    {
        if (itemIndex < 1)
        {
            return;
        }
        _sprite.color = new Color(1.0f, 0.8f, 0.0f, 1.0f);
    }
}
