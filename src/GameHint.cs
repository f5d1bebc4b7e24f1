/// <summary>
/// The tutorial hint that the board draws: the hinted cells as flat (row, column) pairs, and
/// whether it shows a swap between them.
/// </summary>
public class GameHint
{
    private static GameHint _instance;

    public static GameHint GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameHint();
        }
        return _instance;
    }

    public int[] Cells { get; private set; }

    public bool Swap { get; private set; }

    public void Show(int[] pairs, bool swap)
    {
        Cells = pairs;
        Swap = swap;
    }
}
