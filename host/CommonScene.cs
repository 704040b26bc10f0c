/*
 * Builds the objects that every scene shares. A UI object gets a UIToolkitManager whose three
 * layer fields point to child UIToolkit objects with draw orders 0, 1 and 2. It also gets a touch
 * input object and a message box manager with its texture, font, placement and text inset. Scene
 * builders call Build before adding their own objects.
 */
using UnityEngine;

/// <summary>
/// The game-wide objects every scene needs; each scene builder calls Build first.
/// </summary>
public static class CommonScene
{
    public static void Build()
    {
        GameObject ui = new GameObject("UI");
        ui.AddComponent<UI>();
        UIToolkitManager layers = ui.AddComponent<UIToolkitManager>();
        layers.uiToolKitBackBackGround = Layer(ui, 0);
        layers.uiToolKitBackground = Layer(ui, 1);
        layers.uiToolKitMiddleGround = Layer(ui, 2);

        new GameObject("TouchInput").AddComponent<RFR_TouchInput>();

        RFR_MessageBoxManager messageBox = new GameObject("MessageBox").AddComponent<RFR_MessageBoxManager>();
        messageBox.messageBoxTexture = "MessageBox.png";
        messageBox.font = "Hobo_24";
        messageBox.messageBoxY = 0.05f;
        messageBox.messageBoxXSize = 0.6f;
        messageBox.messageBoxYSize = 120;
        messageBox.textInset = 20;
    }

    /// <summary>
    /// Names the layer after its draw order, so 2 gives "UIToolkit2", and parents it under the UI
    /// object.
    /// </summary>
    static UIToolkit Layer(GameObject ui, int drawOrder)
    {
        UIToolkit layer = new GameObject("UIToolkit" + drawOrder).AddComponent<UIToolkit>();
        layer.drawOrder = drawOrder;
        layer.transform.parent = ui.transform;
        return layer;
    }
}
