using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Game")]
public class GameCollection { }

/// <summary>
/// Starts a scene as the host does, on a fresh engine and an empty save folder of its own.
/// </summary>
public static class TestGame
{
    static TestGame()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + System.Environment.ProcessId);
        Directory.CreateDirectory(Application.persistentDataPath);
        Scenes.Register();
    }

    public static string SaveFile
    {
        get { return Path.Combine(Application.persistentDataPath, "SaveData.game"); }
    }

    public static void ClearSave()
    {
        File.Delete(SaveFile);
    }

    public static void Start(string sceneName)
    {
        Reset();
        Engine.LoadScene(sceneName);
    }

    public static void Start(int buildIndex)
    {
        Reset();
        Engine.LoadScene(buildIndex);
    }

    static void Reset()
    {
        Engine.Reset();
        ClearSave();
        RFR_FrontEnd.frontEndMode = FrontEndMode.normal;
    }
}
