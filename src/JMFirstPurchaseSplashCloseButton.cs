/*
 * Plays the click sound and closes both the first purchase splash window and the Christmas
 * purchase splash window.
 */
using UnityEngine;

public class JMFirstPurchaseSplashCloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();

		MessageWindow.GetInstance ().CloseFirstPurchaseSplashWindow ();
		MessageWindow.GetInstance ().CloseChristmasPurchaseSplashWindow ();
	}
}
