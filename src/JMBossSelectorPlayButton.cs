/*
 * Prices one boss selector option from the user's stage every frame. On tap it starts the game
 * with a boss life share that depends on the option. Update writes price and the label, and
 * OnClick charges the price from the last frame. Options other than 2 and 3 are free.
 */
using UnityEngine;

public class JMBossSelectorPlayButton : MonoBehaviour
{
    public int buttonIndex = 1;
    public UILabel _priceLabel;
    private int price;

    public const int BOSS_2_BASE_PRICE = 300;
    public const int BOSS_3_BASE_PRICE = 500;
    public const int BOSS_PRICE_FACTOR = 50;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Integer division turns the stage into steps of ten: stage 57 gives 5, so option 2 costs
        // 300 + 5*50 = 550 and option 3 costs 500 + 5*100 = 1000.
        int stage = UserManager.GetInstance().Stage / 10;


        if (buttonIndex == 2)
        {
            price = BOSS_2_BASE_PRICE + stage * BOSS_PRICE_FACTOR;
            // Reaches the cap at stage 180, where 300 + 18*50 = 1200.
            if (price > 1200)
            {
                price = 1200;
            }
            _priceLabel.text = price.ToString();
        }
        else if (buttonIndex == 3)
        {
            price = BOSS_3_BASE_PRICE + stage * BOSS_PRICE_FACTOR * 2;
            // Reaches the cap at stage 150, where 500 + 15*100 = 2000.
            if (price > 2000)
            {
                price = 2000;
            }
            _priceLabel.text = price.ToString();
        }
        else
        {
            price = 0;
        }
    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        // The free option sets full boss life and uses a life with no coin check.
        if (price <= 0)
        {
            MessageWindow.GetInstance().CloseBossSelectorWindow();
            StageManager.GetInstance().BossLifePercent = 1.0f;
            UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
            LifeManager.GetInstance().UseLife();
            return;
        }

        // With too few coins the coin purchase window opens instead, and no life or coins are
        // spent.
        if (UserManager.GetInstance().Corns < price)
        {
            MessageWindow.GetInstance().PurchaseCoins();
            return;
        }
        LifeManager.GetInstance().UseLife();
        MessageWindow.GetInstance().CloseBossSelectorWindow();
        UserManager.GetInstance().UseCorns(price);
        if (buttonIndex == 2)
        {
            StageManager.GetInstance().BossLifePercent = 0.85f;
        }
        else if (buttonIndex == 3)
        {
            StageManager.GetInstance().BossLifePercent = 0.70f;
        }
        UIManager.GetInstance().ShowView(UIManager.VIEW_GAME);
    }
}
