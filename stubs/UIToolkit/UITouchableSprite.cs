// Stand-in for the UI sprite toolkit's touchable sprite: the part of buttons and toggles that a touch presses unless hidden or disabled.
public abstract class UITouchableSprite : UISprite
{
    public bool disabled;

    protected UITouchableSprite(UIToolkit manager, string imageName, float xPos, float yPos) : base(manager, imageName, xPos, yPos, 1)
    {
    }

    internal abstract void touched();
}
