using UnityEngine;

/// <summary>
/// Despite its name, this button only opens the settings window.
/// </summary>
public class JMFacebookButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnClick()
    {
        MusicManager.GetInstance().PlayButtonClickSound();

        MessageWindow.GetInstance().ShowSettingWindow();
    }
}
