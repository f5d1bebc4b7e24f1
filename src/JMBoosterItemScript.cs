/*
 * Shows one booster slot's state and passes its taps to the booster panel. Start caches the child
 * sprites by name. The panel then calls SetLocked, which picks the background sprite and shows or
 * hides the number icon, the check mark and the price object. OnClick sends bIndex back to the
 * panel.
 */
using UnityEngine;

public class JMBoosterItemScript : MonoBehaviour
{

    /// <summary>
    /// Slot number, 1 to 4. It builds the unlocked background name (slot 2 shows BoosterItem2) and
    /// is the index the panel receives on click.
    /// </summary>
    public int bIndex = 1;

    private UISprite _sprite;
    private UISprite _numSprite;
    private UISprite _duihaoSprite;
    private GameObject _priceObj;

    // Use this for initialization
    void Start()
    {
        _sprite = transform.Find("background").GetComponent(typeof(UISprite)) as UISprite;
        _numSprite = transform.Find("numIcon").GetComponent(typeof(UISprite)) as UISprite;
        _duihaoSprite = transform.Find("duihao").GetComponent(typeof(UISprite)) as UISprite;
        // The price child may be missing, so it is looked up before use and _priceObj stays null
        // without it; every branch of SetLocked checks for that.
        if (transform.Find("priceObj") != null)
        {
            _priceObj = transform.Find("priceObj").gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// isLocked takes priority over isEnabled. SetLocked must not run before Start has cached the
    /// sprites.
    /// </summary>
    public void SetLocked(bool isLocked, bool isEnabled)
    {

        Debug.Log("JMBoosterItemScript[" + bIndex + "]   SetLocked [" + isLocked + "," + isEnabled + "]");

        if (isLocked)
        { // locked
            _sprite.spriteName = "BoosterLock";
            _numSprite.alpha = 0.0f;
            _duihaoSprite.alpha = 0.0f;
            if (_priceObj != null)
            {
                _priceObj.SetActive(false);
            }
            return;
        }

        _sprite.spriteName = "BoosterItem" + bIndex;
        _numSprite.alpha = 1.0f;
        _duihaoSprite.alpha = 0.0f;

        // An unlocked slot shows the check mark when enabled and the price object when not; the
        // number icon ends hidden in both cases.
        if (isEnabled)
        { // enabled mode
            _numSprite.spriteName = "BoosterItem" + "+";
            _numSprite.alpha = 0.0f;
            _duihaoSprite.alpha = 1.0f;
            if (_priceObj != null)
            {
                _priceObj.SetActive(false);
            }
        }
        else
        {
            _numSprite.spriteName = "BoosterItem" + "+";
            _numSprite.alpha = 0.0f;
            _duihaoSprite.alpha = 0.0f;
            if (_priceObj != null)
            {
                _priceObj.SetActive(true);
            }

        }
    }

    void OnClick()
    {
        JMBoosterPanel.GetInstance().NotifyBoosterItemClicked(bIndex);

    }
}
