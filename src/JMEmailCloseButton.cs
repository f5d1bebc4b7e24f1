/*
 * Plays the click sound and closes the email window through the message window.
 */
using UnityEngine;

public class JMEmailCloseButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().CloseEmailWindow();
    }
}
