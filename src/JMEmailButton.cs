/*
 * Plays the click sound, closes the settings window and opens the email window in its place.
 */
using UnityEngine;

public class JMEmailButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().CloseSettingWindow();
        MessageWindow.GetInstance().ShowEmailWindow();
    }
}
