// Stand-in for the UI sprite toolkit's UIProgressBar: a frame sprite whose bar fills to value (0..1); the bar is not drawn.
using System.Globalization;

public class UIProgressBar : UISprite
{
    public float value;
    public bool resizeTextureOnChange;

    private UIProgressBar(UIToolkit manager, string frameImage, int xPos, int yPos) : base(manager, frameImage, xPos, yPos, 1)
    {
    }

    public static UIProgressBar create(UIToolkit manager, string barImage, string frameImage, int barXOffset, int barYOffset, int xPos, int yPos, bool rightToLeft)
    {
        return new UIProgressBar(manager, frameImage, xPos, yPos);
    }

    internal override string label
    {
        get { return "progress " + imageName + " " + value.ToString("0.00", CultureInfo.InvariantCulture); }
    }
}
