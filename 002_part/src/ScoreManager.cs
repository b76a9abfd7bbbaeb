/*
 * Tracks the current run's distance score, the highest distance and a running total of zombies
 * killed, with the highest and the total loaded from DataManager's saved data in Start.
 * UpdateCurrentDistance scales the raw distance and asks the gameplay panel once per run to show a
 * new-record text. The highest distance is raised at game over, and the record flag is cleared on
 * reset.
 */
using UnityEngine;

public class ScoreManager : Singleton<ScoreManager>
{
    const int
        distanceFactor = 10
    ;

    float
        _currentDistance
    ,   _highestDistance
    ;

    int
        _noOfZombiesKilled
    ;

    public bool
        newRecordTextShown
    ;

    public int CurrentDistance
    {
        // The score is stored as a float and truncated here; for example 37.9 reads as 37.
        get { return (int)_currentDistance; }
    }

    public int HighestDistance
    {
        get { return (int)_highestDistance; }
    }

    public int NoOfZombiesKilled
    {
        get { return _noOfZombiesKilled; }
    }

    void OnEnable()
    {
        GamePlayManager.GamePlayReset += OnGamePlayReset;
        GamePlayManager.GamePlayOver += OnGamePlayOver;
    }

    // Use this for initialization
    void Start()
    {
        _highestDistance = Singleton<DataManager>.Instance.gameData.HighScore;
        _noOfZombiesKilled = Singleton<DataManager>.Instance.gameData.TotalZombiesKilled;
    }

    void OnDisable()
    {
        GamePlayManager.GamePlayReset -= OnGamePlayReset;
        GamePlayManager.GamePlayOver -= OnGamePlayOver;
    }

    public void UpdateCurrentDistance(float distance)
    {
        // Raw distance times 10 becomes the score, so 3.75 gives 37.5.
        _currentDistance = distance * distanceFactor;
        // Shown only once per run, and never when the highest distance is 0, so a first run never
        // shows it.
        if (_currentDistance > _highestDistance && !newRecordTextShown && _highestDistance != 0)
        {
            newRecordTextShown = true;
            // SendMessage calls ShowNewRecordText by name on the gameplay panel's GameObject.
            Singleton<UIManager>.Instance.gameplayPanel.SendMessage("ShowNewRecordText");
        }
    }

    public void UpdateNoOfZombiesKilled(int n)
    {
        _noOfZombiesKilled += n;
    }

    #region Game Events

    void OnGamePlayReset()
    {
        _currentDistance = 0;
        newRecordTextShown = false;
        if (_currentDistance > _highestDistance)
        {
            _highestDistance = _currentDistance;
        }
    }

    void OnGamePlayOver()
    {
        if (_currentDistance > _highestDistance)
        {
            _highestDistance = _currentDistance;
        }
    }

    #endregion
}
