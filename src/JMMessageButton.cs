/*
 * Plays the click sound and opens the Facebook message window through the message window.
 */
using UnityEngine;

public class JMMessageButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().ShowFacebookMessageWindow();
    }
}
