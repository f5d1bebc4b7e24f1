/*
 * Plays the click sound and closes the first purchase window.
 */
using UnityEngine;

public class JMFirstPurchaseCloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();

		MessageWindow.GetInstance ().CloseFirstPurchaseWindow ();
	}
}
