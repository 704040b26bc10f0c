using UnityEngine;

/// <summary>
/// One for the whole run: the save data and what the scenes pass each other.
/// </summary>
public class RFR_GameManager : MonoBehaviour
{
    private const int LevelsPerChapter = 12;

    private static RFR_GameManager _instance;

    public static RFR_GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("RFR_GameManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<RFR_GameManager>();
            }
            return _instance;
        }
    }

    public GameSaveData gameSaveData = new GameSaveData();
    public bool gameInitialised;
    public GameMode currentGameMode;
    public int lastPlayedLevel;
    public int[] ComicUnlockAmounts = new int[0];

    public bool IsTurbo { get; set; }
    public bool IsLowPowerDevice { get; set; }

    public void InitialiseGame()
    {
        gameSaveData = SaveLoadData.Load();
        gameInitialised = true;
    }

    public void SaveData()
    {
        SaveLoadData.Save(gameSaveData);
    }

    // A scene that never read the save leaves it as it was.
    void OnApplicationQuit()
    {
        if (gameInitialised)
        {
            SaveData();
        }
    }

    public int CurrentChapter(int levelId)
    {
        return levelId / LevelsPerChapter;
    }

    // Complete when every level of the chapter has a medal.
    public bool IsCurrentChapterComplete(int levelId)
    {
        int first = CurrentChapter(levelId) * LevelsPerChapter;
        for (int i = first; i < first + LevelsPerChapter; i++)
        {
            if (gameSaveData.levelDatas[i].medal >= Medal.none)
            {
                return false;
            }
        }
        return true;
    }

    public void EndLevel()
    {
        RFR_GameLevel gameLevel = RFR_GameLevel.instance;
        gameLevel.Tiger.OnFinished();
        gameLevel.escapedBy = gameLevel.Tiger.transform.position.x - gameLevel.PlayerController.transform.position.x;
        gameLevel.LevelSummary.ShowLevelSummary(IsTurbo);
    }
}
