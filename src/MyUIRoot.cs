using UnityEngine;

/// <summary>
/// The UI root, laid out for a 640 by 1136 design screen.
/// </summary>
public class MyUIRoot
{
    public const int DESIGN_WIDTH = 640;
    public const int DESIGN_HEIGHT = 1136;

    private static MyUIRoot _instance;

    public static MyUIRoot GetInstance()
    {
        if (_instance == null)
        {
            _instance = new MyUIRoot();
        }
        return _instance;
    }

    /// <summary>
    /// The extra height a taller screen gives the UI over the design height, at the design width.
    /// </summary>
    public int GetMagicHeight()
    {
        return Screen.height * DESIGN_WIDTH / Screen.width - DESIGN_HEIGHT;
    }
}
