/*
 * Plays the click sound and closes the Facebook message window through the message window.
 */
using UnityEngine;

public class JMMessageCloseButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().CloseFacebookMessageWindow();
    }
}
