/// <summary>
/// A single mode, normal, held by RFR_GameManager.currentGameMode.
/// </summary>
public enum GameMode
{
    normal
}
