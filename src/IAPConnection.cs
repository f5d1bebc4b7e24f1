/*
 * Sells diamond packs and the limit-time package through StoreBilling. Buy marks a request pending
 * and hands the product id to the store, and Update then polls for the answer each frame; no
 * answer leaves the request pending. A refused payment shows a warning, while a paid one counts
 * the purchase in GameEngine and grants the goods through UserManager, with the package also
 * marking the offer bought in LimitTimeProductManager. The instance registers itself in Start, so
 * GetInstance returns null before the first frame.
 */
using UnityEngine;

/// <summary>
/// Talks to the app store. A request stays pending until the store's answer, which Update polls;
/// callers check Purchasing so that one request at a time is made.
/// </summary>
public class IAPConnection : MonoBehaviour
{
    /// <summary>
    /// Diamond pack N is index N-1; pack 1 is the first-purchase item.
    /// </summary>
    static readonly string[] DIAMOND_PRODUCT_IDS = { "diamonds_first_purchase", "diamonds_60", "diamonds_180", "diamonds_400", "diamonds_900" };
    /// <summary>
    /// Parallel to DIAMOND_PRODUCT_IDS: diamonds_first_purchase grants 120, and the other packs
    /// grant the number in their id.
    /// </summary>
    static readonly int[] DIAMOND_PACK_AMOUNTS = { 120, 60, 180, 400, 900 };

    const string LIMIT_PACKAGE_PRODUCT_ID = "limit_time_package";
    const int LIMIT_PACKAGE_DIAMONDS = 100;
    const int LIMIT_PACKAGE_CORNS = 2000;
    const int LIMIT_PACKAGE_MAGIC_STICKS = 5;

    private static IAPConnection _instance;

    private bool _purchasing;

    public static IAPConnection GetInstance()
    {
        return _instance;
    }

    void Start()
    {
        _instance = this;
    }

    void Update()
    {
        if (!_purchasing)
        {
            return;
        }

        string productId;
        bool paid;
        if (!StoreBilling.PollAnswer(out productId, out paid))
        {
            return;
        }
        // Cleared before the answer is handled, so a new purchase can be requested even while the
        // warning is on screen.
        _purchasing = false;

        if (!paid)
        {
            MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_PURCHASE_FAILED);
            return;
        }

        GameEngine.GetInstance().PurchaseTotalTimes += 1;

        if (productId == LIMIT_PACKAGE_PRODUCT_ID)
        {
            UserManager.GetInstance().AddDiamonds(LIMIT_PACKAGE_DIAMONDS);
            UserManager.GetInstance().AddCorns(LIMIT_PACKAGE_CORNS);
            GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, LIMIT_PACKAGE_MAGIC_STICKS);
            LimitTimeProductManager.GetInstance().SetOfferBought();
            MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_PURCHASE_LIMIT_OFFER_SUCCEED);
            return;
        }

        // The granted amount is found by the id's position; for example, diamonds_180 is at index
        // 2, which maps to 180.
        UserManager.GetInstance().AddDiamonds(DIAMOND_PACK_AMOUNTS[System.Array.IndexOf(DIAMOND_PRODUCT_IDS, productId)]);
        MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_PURCHASE_SUCCEED);
    }

    public bool Purchasing
    {
        get { return _purchasing; }
    }

    public void BuyLimitPackage()
    {
        Buy(LIMIT_PACKAGE_PRODUCT_ID);
    }

    public void BuyDiamondPack(int pack)
    {
        // Pack numbers are one-based: BuyDiamondPack(3) requests diamonds_180.
        Buy(DIAMOND_PRODUCT_IDS[pack - 1]);
    }

    private void Buy(string productId)
    {
        _purchasing = true;
        StoreBilling.RequestPurchase(productId);
    }
}
