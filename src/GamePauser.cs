/*
 * Freezes and restores Unity time. The fixed timestep is saved when pausing, because pausing sets
 * it to zero.
 */
using UnityEngine;

public static class GamePauser
{
    private static float _fixedDeltaTime;
    private static bool _gamePaused;

    public static void PauseGame()
    {
        _gamePaused = true;
        _fixedDeltaTime = Time.fixedDeltaTime;
        Time.timeScale = 0;
        Time.fixedDeltaTime = 0;
    }

    public static void UnPauseGame()
    {
        // Only acts after PauseGame. The time scale goes back to 1, not to whatever value it had
        // before the pause.
        if (_gamePaused)
        {
			_gamePaused = false;
		    Time.timeScale = 1;
            Time.fixedDeltaTime = _fixedDeltaTime;
        }
    }
}
