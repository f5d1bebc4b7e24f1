/*
 * Switches its own sprite every frame between invite and reward art, depending on whether the user
 * is logged in to Facebook. A tap asks the leaderboard panel either to log in or to handle the
 * invite reward.
 */
using UnityEngine;

public class JMFacebookInviteButton : MonoBehaviour
{

    private UISprite _sprite;

    // Use this for initialization
    void Start()
    {
        _sprite = this.GetComponent(typeof(UISprite)) as UISprite;
    }

    // Update is called once per frame
    void Update()
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            _sprite.alpha = 1.0f;
            _sprite.spriteName = "FacebookConnectInviteButton";
        }
        else
        {
            _sprite.alpha = 1.0f;
            _sprite.spriteName = "FacebookConnectRewardButton";
        }
    }

    void OnClick()
    {
        // A tap while logged out goes to login and plays no click sound.
        if (!Facebook.Unity.FB.IsLoggedIn)
        {
            FacebookLeaderboardPannel.GetInstance().NotifyLoginButtonClicked();
            return;
        }

        MusicManager.GetInstance().PlayButtonClickSound();

        FacebookLeaderboardPannel.GetInstance().NotifyInviteRewardButtonClick();
    }
}
