// Stand-in for the UI sprite toolkit's tweens (positionTo, scaleTo, colorTo): a value eased over a duration of game time.
using System;

public class UITween
{
    private float _duration;
    private float _elapsed;
    private Func<float, float> _ease;
    private Action<float> _apply;

    public UITween(float duration, Func<float, float> ease, Action<float> apply)
    {
        _duration = duration;
        _ease = ease;
        _apply = apply;
    }

    // Advances by dt; on reaching the duration applies progress 1 and returns false (finished).
    public bool Step(float dt)
    {
        _elapsed += dt;
        if (_elapsed >= _duration)
        {
            _apply(1f);
            return false;
        }
        _apply(_ease(_elapsed / _duration));
        return true;
    }
}
