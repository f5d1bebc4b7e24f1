using UnityEngine;

/// <summary>
/// Buys the limited offer package unless a purchase is still in progress.
/// </summary>
public class JMPurchaseLimitOfferButton : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        // Blocks a second request while the previous one is pending, so the package is not
        // requested twice.
        if (IAPConnection.GetInstance().Purchasing)
        {
            MessageWindow.GetInstance().ShowWarning("正在处理上一次购买请求，请稍候！");
            return;
        }
        IAPConnection.GetInstance().BuyLimitPackage();
    }
}
