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
        bool hasGainedWeight = gameSaveData.Weightloss > 0;
        if (hasGainedWeight)
        {
            gameSaveData.isFatEndingUnlocked = true;
        }
        else
        {
            gameSaveData.isThinEndingUnlocked = true;
        }
        RFR_GameManager.Instance.SaveData();
        RFR_LoadManager.Instance.LoadLevel(hasGainedWeight ? "OutroFat" : "OutroThin");
    }
}
