/*
 * Opens a mail draft to support. The subject carries the channel, the current stage and a purchase
 * issue tag, with spaces written as %20.
 */
using UnityEngine;

public class JMEmailPurchaseIssueButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        Application.OpenURL("mailto:support@gamestudio.example?subject=缤纷乐消消-"+
            EngineManager.Channel+"-" + UserManager.GetInstance().Stage + "%20Purchase%20Issue&body=Describe%20your%20issue%20here");
    }
}
