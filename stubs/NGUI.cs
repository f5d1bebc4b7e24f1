// Stand-ins for the NGUI widget library (a Unity asset, not served): the widgets keep the values
// that the game sets; there is no renderer.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;

    /// <summary>
    /// Sizes the sprite to its atlas image; there is no atlas here, so the size stays.
    /// </summary>
    public void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UITexture : UIWidget
{
    public Material material;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

public class UIGrid : MonoBehaviour
{
}
