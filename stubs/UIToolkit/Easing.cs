// Stand-in for the UI sprite toolkit's Easing curves (Linear, Circular): map a tween's time share 0..1 to its progress 0..1.
using System;

public static class Easing
{
    public static class Linear
    {
        public static float easeIn(float t) { return t; }
    }

    public static class Circular
    {
        public static float easeIn(float t) { return 1f - (float)Math.Sqrt(1f - t * t); }

        public static float easeOut(float t) { return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f)); }

        public static float easeInOut(float t)
        {
            if (t < 0.5f)
                return (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f;
            return ((float)Math.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f) / 2f;
        }
    }
}
