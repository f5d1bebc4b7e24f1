/*
 * Plays the click sound and closes the Christmas purchase window through the message window.
 */
using UnityEngine;

public class JMChristmasPurchaseCloseButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick() {
		MusicManager.GetInstance ().PlayButtonClickSound ();
		MessageWindow.GetInstance ().CloseChristmasPurchaseWindow ();
	}
}
