// Stand-in for the Mathfx curve helpers: clamped linear, Hermite (smooth step) and sine ease-out interpolation.

public static class Mathfx
{
    public static float Hermite(float start, float end, float value)
    {
        return Lerp(start, end, value * value * (3f - 2f * value));
    }

    public static float Sinerp(float start, float end, float value)
    {
        return Lerp(start, end, System.MathF.Sin(value * System.MathF.PI * 0.5f));
    }

    public static float Lerp(float start, float end, float value)
    {
        value = System.Math.Clamp(value, 0f, 1f);
        return start + (end - start) * value;
    }
}
