/// <summary>
/// The current stage's settings, read from the footer row that LevelDataAutoGen writes.
/// </summary>
public class StageManager
{
    private static StageManager _instance;

    private float _bossLifePercent = 1.0f;

    public static StageManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StageManager();
        }
        return _instance;
    }

    public float BossLifePercent
    {
        get { return _bossLifePercent; }
        set { _bossLifePercent = value; }
    }

    /// <summary>
    /// Column 0 of the footer row: 3 gathers blocks, 13 is a boss stage.
    /// </summary>
    public int StageMode
    {
        get { return FooterValue(0); }
    }

    public int StageMoves
    {
        get { return FooterValue(1); }
    }

    /// <summary>
    /// The footer is the first of the three rows below the board.
    /// </summary>
    private int FooterValue(int column)
    {
        int[,] data = StageData.GetInstance()._data;
        return data[data.GetLength(0) - 3, column];
    }
}
