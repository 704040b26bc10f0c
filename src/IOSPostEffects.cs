using UnityEngine;

/// <summary>
/// The camera's post effects: on above the low graphics setting, off at low.
/// </summary>
public class IOSPostEffects : MonoBehaviour
{
    // Public: QualitySelector calls it again after changing the setting.
    public void Awake()
    {
        // The camera can wake before the front end has loaded the save.
        if (false == RFR_GameManager.Instance.gameInitialised)
        {
            RFR_GameManager.Instance.InitialiseGame();
        }
        enabled = RFR_GameManager.Instance.gameSaveData.graphicSettings > GraphicsSettings.low;
    }
}
