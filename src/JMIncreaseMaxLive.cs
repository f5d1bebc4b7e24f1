/*
 * On tap, spends 100 diamonds to raise the maximum lives by five, so a maximum of 5 becomes 10.
 * With fewer diamonds it closes the life purchase window and opens the diamond purchase instead.
 */
using UnityEngine;

public class JMIncreaseMaxLive : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        if (UserManager.GetInstance().Diamonds < 100)
        {
            MessageWindow.GetInstance().PurchaseLifeClose();
            MessageWindow.GetInstance().PurchaseDiamonds();
            return;
        }

        UserManager.GetInstance().UseDiamonds(100);
        LifeManager.GetInstance().ExpandMaxLivesTo(LifeManager.GetInstance().MaxLives + 5);

        MessageWindow.GetInstance().ShowWarning("生命已扩充并充满，祝游戏愉快！");
    }
}
