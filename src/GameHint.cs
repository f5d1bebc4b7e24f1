/// <summary>
/// The tutorial hint that the board draws: the hinted cells as flat (row, column) pairs, and
/// whether it shows a swap between them.
/// </summary>
public class GameHint
{
    private static GameHint _instance;

    private int[] _cells;
    private bool _swap;

    public static GameHint GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameHint();
        }
        return _instance;
    }

    public int[] Cells
    {
        get { return _cells; }
    }

    public bool Swap
    {
        get { return _swap; }
    }

    public void Show(int[] pairs, bool swap)
    {
        _cells = pairs;
        _swap = swap;
    }
}
