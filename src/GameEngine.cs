using UnityEngine;

/// <summary>
/// The game's run state that the pop-ups drive: pause, the timed phase, board start, covered
/// cells for tutorials, and the count of paid purchases. The board itself draws from this state.
/// </summary>
public class GameEngine
{
    const string KEY_PURCHASE_TOTAL_TIMES = "PurchaseTotalTimes";

    private static GameEngine _instance;

    private bool _paused;
    private bool _splashTimeStarted;
    private bool _viewStarted;
    private bool[,] _coveredCubes;

    public static GameEngine GetInstance()
    {
        if (_instance == null)
        {
            _instance = new GameEngine();
        }
        return _instance;
    }

    public bool Paused
    {
        get { return _paused; }
    }

    public bool SplashTimeStarted
    {
        get { return _splashTimeStarted; }
    }

    public bool ViewStarted
    {
        get { return _viewStarted; }
    }

    /// <summary>
    /// [row, column] of the board: true where a cell is covered. Null when none is.
    /// </summary>
    public bool[,] CoveredCubes
    {
        get { return _coveredCubes; }
    }

    public int PurchaseTotalTimes
    {
        get { return PlayerPrefs.GetInt(KEY_PURCHASE_TOTAL_TIMES, 0); }
        set
        {
            PlayerPrefs.SetInt(KEY_PURCHASE_TOTAL_TIMES, value);
            PlayerPrefs.Save();
        }
    }

    public void GamePause()
    {
        _paused = true;
    }

    public void GameResume()
    {
        _paused = false;
    }

    public void NotifySplashTimeStart()
    {
        _splashTimeStarted = true;
    }

    public void StartupViewWindowMove()
    {
        _viewStarted = true;
    }

    /// <summary>
    /// Covers every cell of the current board except the listed (row, column) pairs.
    /// </summary>
    public void CoverCubesExceptPos(int[] pairs)
    {
        int[,] data = StageData.GetInstance()._data;
        _coveredCubes = new bool[data.GetLength(0) - 3, data.GetLength(1)];
        for (int x = 0; x < _coveredCubes.GetLength(0); x++)
        {
            for (int y = 0; y < _coveredCubes.GetLength(1); y++)
            {
                _coveredCubes[x, y] = true;
            }
        }
        SetCovered(pairs, false);
    }

    /// <summary>
    /// Covers the listed pairs as well.
    /// </summary>
    public void CoverCubesEx(int[] pairs)
    {
        SetCovered(pairs, true);
    }

    private void SetCovered(int[] pairs, bool covered)
    {
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            _coveredCubes[pairs[i], pairs[i + 1]] = covered;
        }
    }

    public void UnCoverAllCubes()
    {
        _coveredCubes = null;
    }

    /// <summary>
    /// Moves the stage's tutorial on to its next step, if it has one.
    /// </summary>
    public void CheckTrainingPending()
    {
        MessageWindow.GetInstance().CheckNextTrainingStep();
    }
}
