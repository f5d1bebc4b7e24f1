using UnityEngine;

/// <summary>
/// Sound effects. There is no audio device here, so each sound is written to the log.
/// </summary>
public class MusicManager
{
    private static MusicManager _instance;

    public static MusicManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MusicManager();
        }
        return _instance;
    }

    public void PlayButtonClickSound()
    {
        Debug.Log("Sound: button click");
    }

    public void PlaySE(int id, int volume, int channel)
    {
        Debug.Log("Sound: SE " + id + " volume " + volume + " channel " + channel);
    }
}
