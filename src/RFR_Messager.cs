/*
 * Static events that any script can raise through the matching Fire method; each Fire method
 * checks for listeners first, since invoking an event with none throws.
 */
using System;

/// <summary>
/// Game-wide events. They are static, so a listener that never unsubscribes outlives its scene.
/// </summary>
public static class RFR_Messager
{
    public static event Action EventTigerRoared;
    public static event Action EventCutsceneStarted;
    public static event Action EventPanic;
    public static event Action EventPaused;
    /// <summary>
    /// Raised by RFR_Tiger when it catches Midevik; RFR_GameLevel then shows the lose summary and
    /// the player is dragged.
    /// </summary>
    public static event Action EventKnockedByTiger;

    public static void FireEventTigerRoared()
    {
        if (EventTigerRoared != null) EventTigerRoared();
    }

    public static void FireEventCutsceneStarted()
    {
        if (EventCutsceneStarted != null) EventCutsceneStarted();
    }

    public static void FireEventPanic()
    {
        if (EventPanic != null) EventPanic();
    }

    public static void FireEventPaused()
    {
        if (EventPaused != null) EventPaused();
    }

    public static void FireEventKnockedByTiger()
    {
        if (EventKnockedByTiger != null) EventKnockedByTiger();
    }
}
