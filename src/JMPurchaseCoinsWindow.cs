using UnityEngine;

/// <summary>
/// The coin shop: each item exchanges diamonds for coins.
/// </summary>
public class JMPurchaseCoinsWindow : MonoBehaviour
{
    /// <summary>
    /// Item N is index N-1.
    /// </summary>
    static readonly int[] ITEM_DIAMONDS = { 10, 50, 100 };
    static readonly int[] ITEM_CORNS = { 1000, 5500, 12000 };

    /// <summary>
    /// Tints the clicked item and charges its diamonds; with too few, the diamond shop opens.
    /// </summary>
    public void NotifyBuyButtonClicked(int itemIndex)
    {
        foreach (JMPurchaseCItemScript item in GetComponentsInChildren<JMPurchaseCItemScript>())
        {
            // Items take their index from their grandparent's name, after its first 12 characters.
            if (int.Parse(item.transform.parent.parent.name.Substring(12)) == itemIndex)
            {
                item.Select();
            }
            else
            {
                item.UnSelect();
            }
        }

        if (UserManager.GetInstance().Diamonds < ITEM_DIAMONDS[itemIndex - 1])
        {
            MessageWindow.GetInstance().PurchaseDiamonds();
            return;
        }

        UserManager.GetInstance().UseDiamonds(ITEM_DIAMONDS[itemIndex - 1]);
        UserManager.GetInstance().AddCorns(ITEM_CORNS[itemIndex - 1]);

        MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_BUY_COINS_SUCCEED);
    }
}
