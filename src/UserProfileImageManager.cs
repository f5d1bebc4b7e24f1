using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friends' profile pictures by Facebook id. None are downloaded here, so the cache stays empty.
/// </summary>
public class UserProfileImageManager
{
    private static UserProfileImageManager _instance;

    private readonly Dictionary<string, Texture2D> _profiles = new Dictionary<string, Texture2D>();

    public static UserProfileImageManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UserProfileImageManager();
        }
        return _instance;
    }

    public Texture2D GetProfile(string id)
    {
        Texture2D profile;
        return _profiles.TryGetValue(id, out profile) ? profile : null;
    }
}
