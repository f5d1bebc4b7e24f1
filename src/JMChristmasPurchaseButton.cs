using UnityEngine;

/// <summary>
/// Opens the Christmas purchase window; the purchase itself happens elsewhere.
/// </summary>
public class JMChristmasPurchaseButton : MonoBehaviour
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

		MessageWindow.GetInstance ().ShowChristmasPurchaseWindow ();

    }
}
