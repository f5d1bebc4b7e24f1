using UnityEngine;

/// <summary>
/// Shows button3Obj until the first purchase, then swaps it for button4Obj.
/// </summary>
public class JMColumButton : MonoBehaviour
{
	public GameObject button3Obj;
	public GameObject button4Obj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
		// Checked every frame, so the swap follows PurchaseTotalTimes as soon as it changes.
		if (GameEngine.GetInstance().PurchaseTotalTimes <= 0)
		{
			button3Obj.SetActive (true);
			button4Obj.SetActive (false);
		}
		else
		{
			button3Obj.SetActive (false);
			button4Obj.SetActive (true);
		}
    }
}
