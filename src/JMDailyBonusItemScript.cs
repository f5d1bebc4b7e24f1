/*
 * Draws one daily bonus day and passes its taps on. Start caches the child widgets by name, reads
 * the day number from the object's own name, and draws the state the daily bonus manager reports
 * for that day. On click the manager receives this script as well, so it can call UpdateStatus
 * again.
 */
using UnityEngine;

public class JMDailyBonusItemScript : MonoBehaviour
{

    private UILabel _amountLabel;
    private UISprite _bgSprite;
    private UILabel _dayLabel;
    private UISprite _buttonSprite;
	private UISprite _iconSprite;
    private UILabel _buttonTextLabel;
    private UISprite _handSprite;
    private UISprite _claimSprite;

    private int itemIndex = 1;

    // Use this for initialization
    void Start()
    {
        _amountLabel = transform.Find("Amount-Label").GetComponent(typeof(UILabel)) as UILabel;
        _bgSprite = transform.Find("background").GetComponent(typeof(UISprite)) as UISprite;
        _dayLabel = transform.Find("day-Label").GetComponent(typeof(UILabel)) as UILabel;
        _buttonSprite = transform.Find("buttonBg").GetComponent(typeof(UISprite)) as UISprite;
		_iconSprite = transform.Find("icon").GetComponent(typeof(UISprite)) as UISprite;
        _buttonTextLabel = transform.Find("buttonText").GetComponent(typeof(UILabel)) as UILabel;
        _handSprite = transform.Find("hand").GetComponent(typeof(UISprite)) as UISprite;
        _claimSprite = transform.Find("claimed").GetComponent(typeof(UISprite)) as UISprite;

        // The name must be four characters followed by digits, as Item3 gives 3. Any other suffix
        // makes int.Parse throw, and then Start stops before drawing.
        itemIndex = int.Parse(this.name.Substring(4));

        UpdateStatus();
    }

    void OnClick()
    {
        DailyBonusManager.GetInstance().NotifyBonusItemClicked(itemIndex, this);
    }

    public void UpdateStatus()
    {
        // Status 0 hides the button and greys the background. 1 shows the claimed mark, and 2
        // shows the button, its text and the hand. Any other value leaves the widgets as they are.
        switch (DailyBonusManager.GetInstance().GetBonusItemStatus(itemIndex))
        {
            case 0: // inactive
                _buttonSprite.gameObject.SetActive(false);
                _buttonTextLabel.alpha = 0.0f;
                _handSprite.alpha = 0.0f;
                _claimSprite.alpha = 0;
                _bgSprite.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
                break;
            case 1: // claimed
                _buttonSprite.gameObject.SetActive(false);
                _buttonTextLabel.alpha = 0.0f;
                _handSprite.alpha = 0.0f;
                _claimSprite.alpha = 1;
                _bgSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
            case 2: // active
                _buttonSprite.gameObject.SetActive(true);
                _buttonTextLabel.alpha = 1.0f;
                _handSprite.alpha = 1.0f;
                _claimSprite.alpha = 0;
                _bgSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                break;
        }
    }
}
