/*
 * Plays the click sound and closes both the first purchase and Christmas purchase windows, then
 * opens the diamond purchase window.
 */
using UnityEngine;

public class JMFirstPurchaseBuyButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick()
	{
		MusicManager.GetInstance().PlayButtonClickSound();

		MessageWindow.GetInstance().CloseFirstPurchaseWindow();
		MessageWindow.GetInstance().CloseChristmasPurchaseWindow();

		MessageWindow.GetInstance().PurchaseDiamonds();

	}
}
