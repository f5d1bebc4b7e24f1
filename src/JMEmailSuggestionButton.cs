/*
 * Opens a mail draft to support with an empty body. The subject carries the channel, the current
 * stage and a suggestion tag.
 */
using UnityEngine;

public class JMEmailSuggestionButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        Application.OpenURL("mailto:support@gamestudio.example?subject=缤纷乐消消-" +
            EngineManager.Channel + "-" + UserManager.GetInstance().Stage + "%20Suggestion&body=");
    }
}
