using UnityEngine;

/// <summary>
/// The build list: the front end and credits first, the 36 levels at 2 to 37 (level id + 2, as the
/// game's code counts them), the cutscene selector straight after the last level, then the comics
/// and the state machine example, loaded by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene(0, "FrontEnd", FrontEndScene.Build);
        Engine.RegisterScene(1, "Credits", CreditsScene.Build);
        for (int levelId = 0; levelId < 36; levelId++)
        {
            int id = levelId;
            Engine.RegisterScene(id + 2, "Level" + (id + 1), () => LevelScene.Build(id));
        }
        Engine.RegisterScene(38, "CutsceneSelector", () => new GameObject("CutsceneSelector").AddComponent<CutsceneSelector>());
        int index = 39;
        foreach (string comic in ComicScene.Names)
        {
            string name = comic;
            Engine.RegisterScene(index++, name, () => ComicScene.Build(name));
        }
        Engine.RegisterScene(index, "StateExample", StateExampleScene.Build);
    }
}
