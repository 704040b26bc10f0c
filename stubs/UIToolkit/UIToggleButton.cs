// Stand-in for the UI sprite toolkit's UIToggleButton: a touch flips selected and fires onToggle; setting selected in code fires nothing.
using System;

public class UIToggleButton : UITouchableSprite
{
    public event Action<UIToggleButton, bool> onToggle;
    public bool selected;

    private UIToggleButton(UIToolkit manager, string offImage) : base(manager, offImage, 0, 0)
    {
    }

    // imageName stays the off image; the on and pressed images are not drawn by the stand-in.
    public static UIToggleButton create(UIToolkit manager, string offImage, string onImage, string highlightedImage)
    {
        return new UIToggleButton(manager, offImage);
    }

    internal override void touched()
    {
        selected = !selected;
        if (onToggle != null)
            onToggle(this, selected);
    }

    internal override string label
    {
        get { return "toggle " + imageName + (selected ? " on" : " off") + (disabled ? " (disabled)" : ""); }
    }
}
