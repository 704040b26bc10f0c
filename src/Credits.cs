using UnityEngine;

/// <summary>
/// The credits scene: scrolls the listings up the screen, then goes back to the front end.
/// </summary>
public class Credits : MonoBehaviour
{
    public CreditData creditData;

    void Start()
    {
        creditData.Initialise(this);
        creditData.FinishedScrolling += OnFinishedScrolling;
        creditData.StartScrolling();
    }

    void OnFinishedScrolling()
    {
        RFR_LoadManager.Instance.LoadFrontEnd(FrontEndMode.normal);
    }
}
