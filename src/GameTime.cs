/*
 * Frame time, plus a variant capped at 0.03333 seconds per frame.
 */
using UnityEngine;

public static class GameTime
{
    public static float ClampedDeltaTime { get { return Mathf.Min(Time.deltaTime, 0.03333f); } }
    public static float DeltaTime { get { return Time.deltaTime; } }
}
