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
}
