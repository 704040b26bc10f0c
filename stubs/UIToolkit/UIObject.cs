// Stand-in for the UI sprite toolkit's common part of sprites and text: place (localPosition.y is minus the screen y, which runs down; z is depth, lower in front), colour, hidden, and tweens.
using System;
using UnityEngine;

public abstract class UIObject
{
    public Vector3 localPosition;
    public Color color = Color.white;
    public bool hidden;

    protected UIToolkit _manager;
    // Running tweens by kind: position, scale, colour. A new tween of a kind replaces the running one.
    private UITween[] _tweens = new UITween[3];

    protected UIObject(UIToolkit manager, float xPos, float yPos, int depth)
    {
        _manager = manager;
        localPosition = new Vector3(xPos, -yPos, depth);
        manager.objects.Add(this);
    }

    // For Describe: what it is, and its place in screen coordinates (y down).
    internal abstract string label { get; }
    internal abstract Vector2 place { get; }

    public void positionTo(float duration, Vector3 target, Func<float, float> ease)
    {
        Vector3 from = localPosition;
        tween(0, duration, ease, t => localPosition = t < 1f ? Vector3.Lerp(from, target, t) : target);
    }

    public void colorTo(float duration, Color target, Func<float, float> ease)
    {
        Color from = color;
        tween(2, duration, ease, t => color = t < 1f
            ? new Color(from.r + (target.r - from.r) * t, from.g + (target.g - from.g) * t,
                        from.b + (target.b - from.b) * t, from.a + (target.a - from.a) * t)
            : target);
    }

    protected void tween(int kind, float duration, Func<float, float> ease, Action<float> apply)
    {
        _tweens[kind] = new UITween(duration, ease, apply);
    }

    internal void step(float dt)
    {
        for (int i = 0; i < _tweens.Length; i++)
        {
            if (_tweens[i] != null && !_tweens[i].Step(dt))
                _tweens[i] = null;
        }
    }
}
