using UnityEngine;

/// <summary>
/// The scene after the last level: picks the outro that fits Midevik's weight change over the
/// game, unlocks it in the comics menu, saves and plays it.
/// </summary>
public class CutsceneSelector : MonoBehaviour
{
    void Start()
    {
        // As the front end does, so a selector started on its own keeps the saved game.
        if (false == RFR_GameManager.Instance.gameInitialised)
        {
            RFR_GameManager.Instance.InitialiseGame();
        }

        GameSaveData gameSaveData = RFR_GameManager.Instance.gameSaveData;
        // Weightloss is positive when he gained weight over the game.
        if (gameSaveData.Weightloss > 0)
        {
            gameSaveData.isFatEndingUnlocked = true;
            RFR_GameManager.Instance.SaveData();
            RFR_LoadManager.Instance.LoadLevel("OutroFat");
        }
        else
        {
            gameSaveData.isThinEndingUnlocked = true;
            RFR_GameManager.Instance.SaveData();
            RFR_LoadManager.Instance.LoadLevel("OutroThin");
        }
    }
}
