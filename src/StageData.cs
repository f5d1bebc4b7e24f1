/// <summary>
/// The layers of the stage being played, as LevelDataAutoGen writes them. _data holds the board
/// and, in its last three rows, the stage's settings and goals.
/// </summary>
public class StageData
{
    public int[,] _data;
    public int[,] _dataArrow;
    public int[,] _dataBorder;
    public int[,] _dataColor;
    public int[,] _dataVolution;
    public int[,] _dataSand;
    public int[,] _dataMud;
    public int[,] _dataChain;

    private static StageData _instance;

    public static StageData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StageData();
        }
        return _instance;
    }
}
