// Stand-in for the UI sprite toolkit's UIButton: a sprite that fires onTouchUpInside when touched.
using System;

public class UIButton : UITouchableSprite
{
    public event Action<UIButton> onTouchUpInside;

    private UIButton(UIToolkit manager, string normalImage, int xPos, int yPos) : base(manager, normalImage, xPos, yPos)
    {
    }

    // The pressed image is not drawn by the stand-in.
    public static UIButton create(UIToolkit manager, string normalImage, string highlightedImage, int xPos = 0, int yPos = 0)
    {
        return new UIButton(manager, normalImage, xPos, yPos);
    }

    internal override void touched()
    {
        if (onTouchUpInside != null)
            onTouchUpInside(this);
    }

    internal override string label { get { return "button " + imageName + (disabled ? " (disabled)" : ""); } }
}
