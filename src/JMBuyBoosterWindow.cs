/*
 * Describes and sells one booster slot. SetBoosterIndex picks the slot, and Start fills the
 * description, icon, amount and price once for that slot. The buy button's NotifyBuyButtonClicked
 * charges diamonds or coins and tells the booster panel to enable the slot. The index must be set
 * before Start runs, or the labels describe slot 1 while a purchase uses the later index.
 */
using UnityEngine;

public class JMBuyBoosterWindow : MonoBehaviour
{

    public UILabel _descLabel;
    public UISprite _boosterIconSprite;
    public UILabel _amountLabel;
    public UILabel _priceLabel;
    public UISprite _priceIcon;

    /// <summary>
    /// Defaults to slot 1 when SetBoosterIndex is never called.
    /// </summary>
    private int bIndex = 1;

    // Use this for initialization
    void Start()
    {
        // Indexes outside 1 to 4 leave the labels as they are in the scene.
        switch (bIndex)
        {
            case 1:
                _descLabel.text = "当前关卡额外增加5步";
                _boosterIconSprite.spriteName = "BoosterItem1";
                _amountLabel.alpha = 0.0f;
                _priceLabel.text = "8";
                _priceIcon.spriteName = "PopWindowCash";
                break;
            case 2:
                _descLabel.text = "花费600金币购买3个魔棒道具";
                _boosterIconSprite.spriteName = "BoosterItem2";
                _amountLabel.alpha = 1.0f;
                _amountLabel.text = "+3";
                _priceLabel.text = "600";
                _priceIcon.spriteName = "PopWindowCoins";
                break;
            case 3:
                _descLabel.text = "消除方块的时候周围方块收集数x2";
                _boosterIconSprite.spriteName = "BoosterItem3";
                _amountLabel.alpha = 0.0f;
                _priceLabel.text = "12";
                _priceIcon.spriteName = "PopWindowCash";
                break;
            case 4:
                _descLabel.text = "Reserved";
                _boosterIconSprite.spriteName = "propsBoost2";
                _amountLabel.alpha = 0.0f;
                _priceLabel.text = "15";
                _priceIcon.spriteName = "PopWindowCoins";
                break;
        }
    }

    public void SetBoosterIndex(int boosterIndex)
    {
        bIndex = boosterIndex;
    }

    /// <summary>
    /// Each paid case checks the balance first and opens the matching purchase window when it is
    /// short, spending nothing. On success it closes this window, spends, and then enables the slot
    /// on the panel. Slot 4 and any other index do nothing.
    /// </summary>
    public void NotifyBuyButtonClicked()
    {
        switch (bIndex)
        {
            case 1:
                // These prices repeat the numbers Start shows on the price label, so both places
                // must change together.
                if (UserManager.GetInstance().Diamonds < 8)
                {
                    MessageWindow.GetInstance().PurchaseDiamonds();
                    return;
                }
                MessageWindow.GetInstance().CloseBuyBoosterWindow();
                UserManager.GetInstance().UseDiamonds(8);
                JMBoosterPanel.GetInstance().SetBoostEnable(1);
                break;
            case 2:
				if (UserManager.GetInstance().Corns < 600)
                {
                    MessageWindow.GetInstance().PurchaseCoins();
                    return;
                }
                MessageWindow.GetInstance().CloseBuyBoosterWindow();
                // magic stick
                GameBottomBannerView.GetInstance().AddBoostByNumberEx(1, 3);
				UserManager.GetInstance().UseCorns(600);
                JMBoosterPanel.GetInstance().SetBoostEnable(2);
                break;
            case 3:
                if (UserManager.GetInstance().Diamonds < 12)
                {
                    MessageWindow.GetInstance().PurchaseDiamonds();
                    return;
                }
                MessageWindow.GetInstance().CloseBuyBoosterWindow();
                UserManager.GetInstance().UseDiamonds(12);
                JMBoosterPanel.GetInstance().SetBoostEnable(3);
                break;
            case 4:
                break;
        }
    }
}
