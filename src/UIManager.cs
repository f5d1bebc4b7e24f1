/// <summary>
/// Keeps which view is shown. Entering the game view builds the saved stage and shows its goal.
/// </summary>
public class UIManager
{
    public const int VIEW_STAGE = 1;
    public const int VIEW_GAME = 2;

    private static UIManager _instance;

    private int _currentView = VIEW_STAGE;

    public bool TweenToNextStageFlag;

    public static UIManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new UIManager();
        }
        return _instance;
    }

    public int CurrentView
    {
        get { return _currentView; }
    }

    public void ShowView(int view)
    {
        _currentView = view;

        if (view == VIEW_GAME)
        {
            // The stage needs its data before its banner reads the mode and moves.
            LevelDataAutoGen.GetInstance().GetStageDataAutoGen(UserManager.GetInstance().Stage);
            MessageWindow.GetInstance().ShowStageTargetBanner();
        }
    }
}
