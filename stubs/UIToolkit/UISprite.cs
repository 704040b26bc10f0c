// Stand-in for the UI sprite toolkit's UISprite: a blank placeholder image of one fixed size (scaled by localScale) at a screen place.
using System;
using UnityEngine;

public class UISprite : UIObject
{
    public const float PlaceholderWidth = 128f;
    public const float PlaceholderHeight = 64f;

    public Vector3 localScale = new Vector3(1f, 1f, 1f);
    public string imageName;
    // Unscaled size; the sprite covers width * localScale.x by height * localScale.y.
    public float width { get; private set; }
    public float height { get; private set; }

    // True once centerize: localPosition is then the centre, otherwise the top-left corner.
    private bool _centered;

    public UISprite(UIToolkit manager, string imageName, float xPos, float yPos, int depth) : base(manager, xPos, yPos, depth)
    {
        this.imageName = imageName;
        width = PlaceholderWidth;
        height = PlaceholderHeight;
    }

    // Stand-in only: the middle of the sprite on screen, y down (for Engine.Touch).
    public Vector2 screenCenter
    {
        get
        {
            float x = localPosition.x;
            float y = -localPosition.y;
            if (!_centered)
            {
                x += width * localScale.x / 2f;
                y += height * localScale.y / 2f;
            }
            return new Vector2(x, y);
        }
    }

    internal override Vector2 place { get { return screenCenter; } }

    internal override string label { get { return "sprite " + imageName; } }

    internal bool contains(float x, float y)
    {
        Vector2 c = screenCenter;
        return Math.Abs(x - c.x) <= Math.Abs(width * localScale.x) / 2f
            && Math.Abs(y - c.y) <= Math.Abs(height * localScale.y) / 2f;
    }

    public void centerize()
    {
        _centered = true;
    }

    public void setSize(float width, float height)
    {
        this.width = width;
        this.height = height;
    }

    public void setSpriteImage(string imageName)
    {
        this.imageName = imageName;
    }

    public void scaleTo(float duration, Vector3 target, Func<float, float> ease)
    {
        Vector3 from = localScale;
        tween(1, duration, ease, t => localScale = t < 1f ? Vector3.Lerp(from, target, t) : target);
    }

    public void destroy()
    {
        _manager.objects.Remove(this);
    }
}
