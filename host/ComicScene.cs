using UnityEngine;

/// <summary>
/// A comic the front end's comic buttons name: an animation held on its first frame with its
/// music; the first tap plays it, a tap after it ends goes back to the front end.
/// </summary>
public static class ComicScene
{
    public static readonly string[] Names = { "Comic1", "Comic2", "Comic3", "Comic4", "OutroThin", "OutroFat" };

    public const float Length = 8f;

    public static void Build(string name)
    {
        CommonScene.Build();
        GameObject comic = new GameObject(name);
        Animation animation = comic.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = name, length = Length, wrapMode = WrapMode.Once };
        animation.AddClip(animation.clip, name);
        AudioSource music = comic.AddComponent<AudioSource>();
        music.clip = new AudioClip { name = name + "Music", length = 60 };
        music.playOnAwake = false;
        comic.AddComponent<CutScenePauseEvent>();
    }
}
