/*
 * Returns a copy of a Color or Vector3 with one field replaced; the argument itself stays
 * unchanged.
 */
using UnityEngine;

public static class UnityExtensions
{
    // The same colour at alpha 0.
    public static Color Transparent(this Color color)
    {
        color.a = 0;
        return color;
    }

    public static Vector3 SetX(this Vector3 vector, float x)
    {
        vector.x = x;
        return vector;
    }
}
