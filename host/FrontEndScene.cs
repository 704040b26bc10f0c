/*
 * Builds the front-end scene after the shared objects. It adds a camera with post effects and an
 * RFR_FrontEnd with its music and layout values. It also adds one comic button per comic name, the
 * level-select data, a yes/no dialogue, a quality toggle, and a Midevik with one mesh per weight
 * category plus a weight meter prefab. The comic names, unlock counts and descriptions are
 * parallel arrays read at the same index. The mesh count and the weight meter come from
 * LevelScene, so this scene and the levels use the same five categories.
 */
using UnityEngine;

/// <summary>
/// The title screen and menu hub: RFR_FrontEnd with its inspector values (three chapters of 12
/// levels, the comics, options, the yes/no dialogue), the camera and the front-end Midevik.
/// </summary>
public static class FrontEndScene
{
    // Turbo completions that open each comic of ComicScene.Names; the outros open by their endings.
    static readonly int[] ComicUnlocks = { 3, 6, 12, 24, 36, 36 };
    /// <summary>
    /// This array runs parallel to ComicScene.Names and ComicUnlocks. The loop below runs to
    /// Names.Length and indexes the other two, so a shorter array here throws
    /// IndexOutOfRangeException.
    /// </summary>
    static readonly string[] ComicDescriptions = { "Part 1", "Part 2", "Part 3", "Part 4", "Thin Ending", "Fat Ending" };

    public static void Build()
    {
        CommonScene.Build();

        GameObject camera = new GameObject("Camera");
        camera.AddComponent<IOSPostEffects>();

        GameObject go = new GameObject("FrontEnd");
        RFR_FrontEnd frontEnd = go.AddComponent<RFR_FrontEnd>();
        frontEnd.music = go.AddComponent<AudioSource>();
        // The source is not set to play on awake, so it stays quiet until something calls Play.
        frontEnd.music.clip = new AudioClip { name = "FrontEndMusic", length = 120 };
        frontEnd.music.playOnAwake = false;

        frontEnd.mainMenuButtonsDistanceFromSide = 0.15f;
        frontEnd.mainMenuButtonDistanceFromBottom = 0.12f;
        frontEnd.backButtonX = 0.1f;
        frontEnd.backButtonY = 0.9f;
        frontEnd.titleHeight = 0.15f;
        frontEnd.messageBoxY = 0.45f;
        frontEnd.messageBoxXSize = 0.9f;
        frontEnd.messageBoxYSize = 440;
        // Holds eleven x positions, assigned in order to the eleven XPos fields below. Most steps
        // are 0.07, but the two 0.10 gaps (0.26 to 0.36 and 0.64 to 0.74) split them into groups
        // of three, five and three.
        float[] letters = { 0.12f, 0.19f, 0.26f, 0.36f, 0.43f, 0.5f, 0.57f, 0.64f, 0.74f, 0.81f, 0.88f };
        frontEnd.rXPos = letters[0]; frontEnd.uXPos = letters[1]; frontEnd.nXPos = letters[2];
        frontEnd.fXPos = letters[3]; frontEnd.aXPos = letters[4]; frontEnd.tXPos = letters[5];
        frontEnd.t2XPos = letters[6]; frontEnd.yXPos = letters[7];
        frontEnd.r2XPos = letters[8]; frontEnd.u2XPos = letters[9]; frontEnd.n2XPos = letters[10];
        frontEnd.easyModeText = "Easy Mode";
        frontEnd.easyModeY = 0.5f;
        frontEnd.comicButtonXOffset = 200;

        frontEnd.comicButtons = new ComicButton[ComicScene.Names.Length];
        for (int i = 0; i < ComicScene.Names.Length; i++)
        {
            // For example, i = 4 gives levelName "OutroThin", description "Thin Ending" and 36
            // turbo completions to unlock.
            frontEnd.comicButtons[i] = new ComicButton { levelName = ComicScene.Names[i], description = ComicDescriptions[i], turboLevelsToUnlock = ComicUnlocks[i] };
        }

        // The level-select data is built with new rather than added to a GameObject, so the front
        // end reaches it only through this field.
        frontEnd.uiLevelSelect = LevelSelect();

        frontEnd.yesOrNoDialogue = new GameObject("YesNoDialogue").AddComponent<YesNoDialogue>();
        frontEnd.yesOrNoDialogue.buttonY = 0.75f;

        QualitySelector quality = new GameObject("QualitySelector").AddComponent<QualitySelector>();
        quality.qualityToggleXPos = 0.55f;
        quality.qualityToggleYPos = 0.5f;
        quality.qualityToggleOffTexture = "Quality_Off.png";
        quality.qualityToggleOnTexture = "Quality_On.png";
        quality.qualityToggleHighlightedTexture = "Quality_Highlighted.png";
        // The selector sits on its own object; the front end only holds a reference to the
        // component.
        frontEnd.qualitySelector = quality;

        BertsMeshManagerFrontend midevik = new GameObject("Midevik").AddComponent<BertsMeshManagerFrontend>();
        // The array is sized by LevelScene.WeightCategories, the same count used for the level's
        // body meshes. Each of the five meshes gets its own child object under Midevik.
        midevik.bertsMeshes = new SkinnedMeshRenderer[LevelScene.WeightCategories];
        for (int i = 0; i < LevelScene.WeightCategories; i++)
        {
            GameObject mesh = new GameObject("MidevikMesh" + i);
            mesh.transform.parent = midevik.transform;
            midevik.bertsMeshes[i] = mesh.AddComponent<SkinnedMeshRenderer>();
        }
        // Uses the same builder as the level summary, so the front end gets identical category
        // weights and sprites.
        midevik.weightMeter = LevelScene.WeightMeterPrefab();
    }

    /// <summary>
    /// Builds the level-select layout. It has three chapters named "Chapter 1" to "Chapter 3", with
    /// screenshots "Chapter1.png" to "Chapter3.png", and each chapter has a turbo button and 12
    /// levels.
    /// </summary>
    static UILevelSelect LevelSelect()
    {
        UILevelSelect select = new UILevelSelect();
        select.chapterButtonY = 0.35f;
        select.turboChapterButtonOffset = 140;
        select.buttonTexture = "ChapterButton.png";
        select.buttonPressedTexture = "ChapterButton_pressed.png";
        select.padlockTexture = "Padlock.png";
        select.screenShotY = 0;
        select.titleY = -60;
        select.goldStarTexture = "GoldStar.png";
        select.starX = -20;
        select.starY = 50;
        select.starTextX = 30;
        select.starTextY = 50;
        select.turboButtonTexture = "TurboChapterButton.png";
        select.turboButtonPressedTexture = "TurboChapterButton_pressed.png";
        select.lightningTexture = "Lightning.png";
        select.lightningX = -30;
        select.lightningTextX = 30;
        select.lightningTextY = 0;
        select.levelButtonY = 0.2f;
        select.levelRowSpacing = 120;
        select.levelButtonTexture = "LevelButton.png";
        select.levelButtonPressedTexture = "LevelButton_pressed.png";
        // Holds five textures in the order gold, silver, bronze, none, and the padlock texture
        // also used for locked chapters.
        select.medalTextures = new string[] { "MedalGold.png", "MedalSilver.png", "MedalBronze.png", "MedalNone.png", "Padlock.png" };
        select.turboLevelButtonTexture = "TurboLevelButton.png";
        select.turboLevelButtonPressedTexture = "TurboLevelButton_pressed.png";
        select.turboNotDoneTexture = "TurboNotDone.png";
        select.turboDoneTexture = "TurboDone.png";
        select.iconX = 40;
        select.iconY = 20;
        select.uiChapters = new UIChapter[3];
        // The chapter count 3 is written here and in the array size above, so both must change
        // together.
        for (int i = 0; i < 3; i++)
        {
            UIChapter chapter = new UIChapter();
            chapter.uiChapterButton = new UIChapterButton { name = "Chapter " + (i + 1), levelScreenshotTexture = "Chapter" + (i + 1) + ".png" };
            chapter.uiChapterTurboButton = new UIChapterTurboButton();
            chapter.uiLevel = new UILevel { numberOfLevels = 12 };
            select.uiChapters[i] = chapter;
        }
        return select;
    }
}
