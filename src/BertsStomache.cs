using UnityEngine;

/// <summary>
/// Tracks whether Midevik ate within the last few seconds; the flag clears once digestionTime has
/// passed.
/// </summary>
public class BertsStomache
{
    const float digestionTime = 5;

    bool hasJustEaten;
    float _timeSinceEating;

    public bool HasJustEaten
    {
        get { return hasJustEaten; }
    }

    public void Update()
    {
        if (hasJustEaten)
        {
            _timeSinceEating += GameTime.ClampedDeltaTime;
            
            if (_timeSinceEating > digestionTime)
                hasJustEaten = false;
        }
    }


    /// <summary>
    /// Eating again before digestion ends restarts the full timer.
    /// </summary>
    public void JustEaten()
    {
        _timeSinceEating = 0;
        hasJustEaten = true;
    }
}
