using UnityEngine;

/// <summary>
/// The scene's three toolkit layers, back to front.
/// </summary>
public class UIToolkitManager : MonoBehaviour
{
    public static UIToolkitManager instance;

    public UIToolkit uiToolKitBackBackGround;
    public UIToolkit uiToolKitBackground;
    public UIToolkit uiToolKitMiddleGround;

    void Awake()
    {
        instance = this;
    }
}
