using UnityEngine;

/// <summary>
/// Holds inspector references to the item grid and the first-purchase item.
/// </summary>
public class JMPurchaseDiamondWindow : MonoBehaviour
{

    public UIGrid itemsGrid;
    public GameObject firstPurchaseItemObj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Tints the clicked item and asks the store for its pack, unless a purchase is still pending.
    /// </summary>
    public void NotifyBuyButtonClicked(int itemIndex)
    {
        if (IAPConnection.GetInstance().Purchasing)
        {
            MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_PROCESSING_PREVIOUS_REQUEST);
            return;
        }

        foreach (JMPurchaseCoinsItemScript item in GetComponentsInChildren<JMPurchaseCoinsItemScript>())
        {
            // Items take their index from their parent's name, after its first 12 characters.
            if (int.Parse(item.transform.parent.name.Substring(12)) == itemIndex)
            {
                item.Select();
            }
            else
            {
                item.UnSelect();
            }
        }

        IAPConnection.GetInstance().BuyDiamondPack(itemIndex);
    }
}
