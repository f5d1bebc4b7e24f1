using UnityEngine;

/// <summary>
/// Holds the default profile material, shown for a friend without a picture. No art: its texture
/// is a blank placeholder.
/// </summary>
public class FacebookPlayer
{
    private static FacebookPlayer _instance;

    public Material _playerMDefault;

    public static FacebookPlayer GetInstance()
    {
        if (_instance == null)
        {
            _instance = new FacebookPlayer();
            _instance._playerMDefault = new Material(Shader.Find("Unlit/Transparent Colored"));
            _instance._playerMDefault.mainTexture = new Texture2D();
        }
        return _instance;
    }
}
