using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of Facebook: login, the friend list it returns, and the invite reward.
/// </summary>
public class FacebookLeaderboardPannel
{
    public const string INVITE_MESSAGE = "Come and play with me!";

    private static FacebookLeaderboardPannel _instance;

    private Dictionary<string, string> _friends = new Dictionary<string, string>();

    public static FacebookLeaderboardPannel GetInstance()
    {
        if (_instance == null)
        {
            _instance = new FacebookLeaderboardPannel();
        }
        return _instance;
    }

    /// <summary>
    /// Logs in, then loads the friend list.
    /// </summary>
    public void NotifyLoginButtonClicked()
    {
        Facebook.Unity.FB.LogInWithReadPermissions(new string[] { "public_profile", "user_friends" }, loggedIn =>
        {
            if (loggedIn)
            {
                Facebook.Unity.FB.GetFriends(friends => _friends = friends);
            }
        });
    }

    /// <summary>
    /// Once the invite is sent, the lives are refilled as its reward.
    /// </summary>
    public void NotifyInviteRewardButtonClick()
    {
        Facebook.Unity.FB.AppRequest(INVITE_MESSAGE, null, sent =>
        {
            if (sent)
            {
                LifeManager.GetInstance().ExpandMaxLivesTo(LifeManager.GetInstance().MaxLives);
                MessageWindow.GetInstance().ShowWarning(MessageWindow.MESSAGE_SHARE_REWARD);
            }
        });
    }

    public string GetFriendNameByFacebookId(string id)
    {
        string name;
        return _friends.TryGetValue(id, out name) ? name : "";
    }
}
