using UnityEngine;

/// <summary>
/// The main screen. Set in Start, so GetInstance returns null until it has started; the booster
/// panel must start first.
/// </summary>
public class MainView : MonoBehaviour
{
    private static MainView _instance;

    public static MainView GetInstance()
    {
        return _instance;
    }

    void Start()
    {
        _instance = this;

        ShowStageView();
    }

    /// <summary>
    /// Shows the stage map. A new stage starts from here, so the booster slots are reset.
    /// </summary>
    public void ShowStageView()
    {
        UIManager.GetInstance().ShowView(UIManager.VIEW_STAGE);
        JMBoosterPanel.GetInstance().ResetEnableFlags();
    }
}
