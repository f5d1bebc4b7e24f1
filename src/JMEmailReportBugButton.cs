/*
 * Opens a mail draft to support. The subject carries the channel, the current stage and a bug
 * report tag.
 */
using UnityEngine;

public class JMEmailReportBugButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        Application.OpenURL("mailto:support@gamestudio.example?subject=缤纷乐消消-" +
            EngineManager.Channel + "-" + UserManager.GetInstance().Stage + "%20Bug%20Report&body=Reporduce%20steps");
    }
}
