/*
 * Drives the front end scene through the Engine test harness and reads the screen back from
 * UI.instance.Describe. Open starts the game, edits the save after its first load, sets the front
 * end mode and reloads the FrontEnd scene. Places, Count, Shows and OnScreen parse Describe's
 * lines, and Press and Toggle touch a found control at its centre. Most tests tap the title, run a
 * second so the main menu finishes sliding on, then press through menus. They then check what is
 * shown, Application.loadedLevel and the save data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The front end, options, comics and credits, run through RFR_FrontEnd as FrontEndScene builds it.
/// </summary>
[Collection("Game")]
public class FrontEndTests
{
    // Opens the front end on a save changed by setup (the first load has read the empty save).
    static RFR_FrontEnd Open(Action<GameSaveData> setup = null, FrontEndMode mode = FrontEndMode.normal)
    {
        // The first frame lets the game manager read the save before setup edits it in memory; the
        // FrontEnd load below then opens on the edited save.
        TestGame.Start("FrontEnd");
        Engine.Frame();
        if (setup != null) setup(RFR_GameManager.Instance.gameSaveData);
        // Set before the scene loads, so the new front end opens in this mode, e.g. straight into
        // a chapter's levels.
        RFR_FrontEnd.frontEndMode = mode;
        Engine.LoadScene("FrontEnd");
        Engine.Run(0.5f);
        // The front end made by the scene just loaded, which the options test uses to check music
        // mute.
        return UnityEngine.Object.FindObjectOfType<RFR_FrontEnd>();
    }

    static void Levels(GameSaveData save, int from, int to, Medal medal)
    {
        // from is inclusive and to exclusive: Levels(s, 0, 3, Medal.gold) sets levels 0, 1 and 2.
        for (int i = from; i < to; i++) save.levelDatas[i].medal = medal;
    }

    // Screen places of what is shown with that description, e.g. "button Button_Play.png" or "text \"3/12\"".
    static List<Vector2> Places(string what)
    {
        List<Vector2> places = new List<Vector2>();
        foreach (string line in UI.instance.Describe())
        {
            // The trailing space makes "button ChapterButton.png" match both the enabled and the "
            // (disabled)" lines, but not a longer image name.
            if (!line.StartsWith(what + " ")) continue;
            // Parses from the last '(' because a label can hold its own, e.g. "button
            // ChapterButton.png (disabled) at (480, 400)" gives "480", " 400".
            string[] xy = line.Substring(line.LastIndexOf('(') + 1).TrimEnd(')').Split(',');
            places.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
        }
        return places;
    }

    /// <summary>
    /// No trailing space here, so Count("button LevelButton.png") also counts its disabled buttons
    /// and Count("toggle") counts every toggle shown.
    /// </summary>
    static int Count(string what) { return UI.instance.Describe().Count(l => l.StartsWith(what)); }

    /// <summary>
    /// Text labels open with a quote, so this matches texts that begin with the string: "6 x" does
    /// not match a "36 x" text, and "Chapter 2" does not match "Chapter 3".
    /// </summary>
    static bool Shows(string text) { return UI.instance.Describe().Any(l => l.Contains("\"" + text)); }

    // Touches the nth shown button with that image and runs on for the given time.
    static void Press(string image, int nth = 0, float seconds = 0.5f)
    {
        Vector2 p = Places("button " + image)[nth];
        // The touch presses the topmost shown, enabled button or toggle under that point; on a
        // disabled one it presses nothing there.
        Engine.Touch(p.x, p.y);
        Engine.Run(seconds);
    }

    static void Toggle(string image)
    {
        Vector2 p = Places("toggle " + image)[0];
        Engine.Touch(p.x, p.y);
        Engine.Run(0.5f);
    }

    static bool OnScreen(string image)
    {
        List<Vector2> places = Places("button " + image);
        // Only the first match counts; a button slid off screen has its centre at y <= 0 or y >=
        // Screen.height.
        return places.Count > 0 && places[0].y > 0 && places[0].y < Screen.height;
    }

    [Fact]
    public void TitleTapSlidesTheMainMenuOnAndEscapeYesQuits()
    {
        Open();
        Assert.True(Shows("Tap Screen to Start"));
        Assert.False(OnScreen("Button_Play.png"));

        // Any tap on the title screen leaves it; one second lets the menu buttons finish sliding
        // on.
        Engine.Tap();
        Engine.Run(1);
        Assert.False(Shows("Tap Screen to Start"));
        foreach (string button in new[] { "Button_Play.png", "Button_Options.png", "Button_Comics.png", "Button_Credits.png" })
            Assert.True(OnScreen(button), button);

        Engine.Key(KeyCode.Escape);
        Engine.Run(0.5f);
        Assert.True(Shows("Are you sure you want to quit?"));
        Press("Button_Yes.png");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void NoClosesTheQuestionAndBringsTheMenuBack()
    {
        Open();
        Engine.Tap();
        Engine.Run(1);
        Engine.Key(KeyCode.Escape);
        Engine.Run(1);
        // While the quit question is up the main menu is off screen.
        Assert.False(OnScreen("Button_Play.png"));

        Press("Button_No.png", 0, 1);
        Assert.False(Shows("Are you sure you want to quit?"));
        Assert.Equal(0, Count("button Button_Yes.png"));
        Assert.True(OnScreen("Button_Play.png"));
        Assert.False(Engine.QuitRequested);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PlayStartsTheFirstLevelOnANewGameElseOpensChapterSelect(bool firstLevelDone)
    {
        Open(s => { if (firstLevelDone) s.levelDatas[0].medal = Medal.none; });
        Engine.Tap();
        Engine.Run(1);
        // Runs one frame after the touch and one more before checking the loaded scene.
        Press("Button_Play.png", 0, Engine.FrameTime);
        Engine.Run(Engine.FrameTime);

        // Scene 2 is level 0's scene (level index plus 2); on a save where level 0 is done the
        // front end stays loaded and shows chapter select.
        Assert.Equal(firstLevelDone ? 0 : 2, Application.loadedLevel);
        if (firstLevelDone)
        {
            Engine.Run(0.5f);
            Assert.Equal(3, Count("button ChapterButton.png"));
        }
    }

    [Fact]
    public void ChapterShowsItsGoldStarsOrAPadlockWhileItsFirstLevelIsLocked()
    {
        Open(s =>
        {
            // Chapter 1 (levels 0..11) is open with three golds; the silver does not count, giving
            // "3/12".
            Levels(s, 0, 12, Medal.none);
            Levels(s, 0, 3, Medal.gold);
            s.levelDatas[3].medal = Medal.silver;
            // Only level 24, chapter 3's first, is set here, so chapter 3 opens with "0/12" while
            // chapter 2, whose first level 12 is untouched, is the one padlocked.
            Levels(s, 24, 25, Medal.none);
        });
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Play.png");

        Assert.True(Shows("3/12"));
        Assert.True(Shows("0/12"));
        Assert.Equal(1, Count("sprite Padlock.png"));
        Assert.Equal(1, Count("button ChapterButton.png (disabled)"));
        Assert.True(Shows("Chapter 3"));
        Assert.False(Shows("Chapter 2"));

        // The locked chapter can't be pressed.
        Press("ChapterButton.png (disabled)");
        // No level buttons means the disabled chapter press opened nothing.
        Assert.Equal(0, Count("button LevelButton.png"));
    }

    [Fact]
    public void ChapterOpensItsLevelsWithMedalsAndALevelLoadsItsScene()
    {
        Open(s =>
        {
            // Chapter 2 is levels 12..23; level 23 stays untouched and is the padlocked, disabled
            // one.
            Levels(s, 0, 23, Medal.none);
            s.levelDatas[12].medal = Medal.gold;
            s.levelDatas[13].medal = Medal.bronze;
        });
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Play.png");
        Press("ChapterButton.png", 1);

        // Twelve includes the disabled button; 1 gold + 1 bronze + 9 none covers the 11 open
        // levels, and "13" is level 12's number.
        Assert.Equal(12, Count("button LevelButton.png"));
        Assert.True(Shows("13"));
        Assert.Equal(1, Count("sprite MedalGold.png"));
        Assert.Equal(1, Count("sprite MedalBronze.png"));
        Assert.Equal(9, Count("sprite MedalNone.png"));
        Assert.Equal(1, Count("sprite Padlock.png"));
        Assert.Equal(1, Count("button LevelButton.png (disabled)"));

        // Chapter 2's fourth level: 12 levels before it, index 3, plus 2.
        Press("LevelButton.png", 3, Engine.FrameTime);
        Engine.Run(Engine.FrameTime);
        Assert.Equal(17, Application.loadedLevel);
        Assert.False(RFR_GameManager.Instance.IsTurbo);
    }

    [Theory]
    [InlineData(FrontEndMode.levelSelect, "LevelButton.png", "25")]
    [InlineData(FrontEndMode.turboLevelSelect, "TurboLevelButton.png", "36")]
    public void AfterALevelTheFrontEndOpensItsChapterAndBackWalksToTheMainMenu(FrontEndMode mode, string levelButton, string number)
    {
        Open(s =>
        {
            Levels(s, 0, 36, Medal.none);
            s.levelDatas[35].medal = Medal.gold;
            // Level 35 is in chapter 3 (levels 24..35), so the front end opens on that chapter's
            // levels.
            RFR_GameManager.Instance.lastPlayedLevel = 35;
        }, mode);

        Assert.False(Shows("Tap Screen to Start"));
        Assert.True(Count("button " + levelButton) > 0);
        Assert.True(Shows(number));
        Assert.Equal(0, Count("button ChapterButton.png"));

        // Back goes one step, to chapter select, with the main menu still off screen; Escape then
        // goes on to the main menu.
        Press("Button_Back.png");
        Assert.Equal(0, Count("button " + levelButton));
        Assert.Equal(3, Count("button ChapterButton.png"));
        Assert.False(OnScreen("Button_Play.png"));

        Engine.Key(KeyCode.Escape);
        Engine.Run(1);
        Assert.Equal(0, Count("button ChapterButton.png"));
        Assert.True(OnScreen("Button_Play.png"));
        Assert.False(OnScreen("Button_Back.png"));
    }

    [Fact]
    public void TurboOpensForAChapterWithGoldAndItsLevelsLoadInTurbo()
    {
        Open(s =>
        {
            Levels(s, 0, 24, Medal.none);
            // Only chapter 1 has gold levels, 0 and 1, so only it gets a turbo button, and only
            // those two levels show turbo buttons.
            Levels(s, 0, 2, Medal.gold);
            // Level 0 is done in turbo and shows TurboDone; level 1 shows TurboNotDone.
            s.levelDatas[0].isCompletedInTurboMode = true;
        });
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Play.png");

        // Chapter 2 is open but has no gold: no turbo button.
        Assert.Equal(1, Count("button TurboChapterButton.png"));
        Press("TurboChapterButton.png");
        Assert.Equal(2, Count("button TurboLevelButton.png"));
        Assert.Equal(1, Count("sprite TurboDone.png"));
        Assert.Equal(1, Count("sprite TurboNotDone.png"));

        Press("TurboLevelButton.png", 1, Engine.FrameTime);
        Engine.Run(Engine.FrameTime);
        // Turbo level 1 loads scene 3 (index 1 plus 2), the same scene as its normal level, but
        // with IsTurbo set.
        Assert.Equal(3, Application.loadedLevel);
        Assert.True(RFR_GameManager.Instance.IsTurbo);
    }

    [Fact]
    public void OptionsTogglesMuteAndSaveSoundMusicAndEasyMode()
    {
        RFR_FrontEnd frontEnd = Open();
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Options.png");
        GameSaveData save = RFR_GameManager.Instance.gameSaveData;

        Toggle("Button_Audio.png");
        Assert.True(save.isSoundFXMute);
        Toggle("Button_Music.png");
        Assert.True(save.isMusicMute);
        Assert.True(frontEnd.music.mute);
        // The Checkbox_Frame.png toggle stands for easy mode.
        Toggle("Checkbox_Frame.png");
        Assert.True(save.isEasyModeOn);

        Toggle("Button_Audio.png");
        Toggle("Button_Music.png");
        Assert.False(save.isSoundFXMute);
        Assert.False(save.isMusicMute);
        Assert.False(frontEnd.music.mute);

        // Leaving options removes all its toggles and brings the main menu back.
        Press("Button_Back.png");
        Assert.Equal(0, Count("toggle"));
        Assert.True(OnScreen("Button_Play.png"));
    }

    [Fact]
    public void OptionsAreSavedOnQuitButNotByASceneThatNeverReadTheSave()
    {
        Open();
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Options.png");
        Toggle("Button_Audio.png");
        Toggle("Button_Music.png");
        Toggle("Checkbox_Frame.png");
        Press("Button_Back.png");
        Engine.Key(KeyCode.Escape);
        Engine.Run(0.5f);
        Press("Button_Yes.png");
        // Answering Yes to quit writes the save, which Load reads back with all three options on.
        GameSaveData saved = SaveLoadData.Load();
        Assert.True(saved.isSoundFXMute && saved.isMusicMute && saved.isEasyModeOn);

        // Comic1 loads on a fresh engine without passing through the front end; quitting there
        // must leave the save written above as it was.
        Engine.Reset();
        Engine.LoadScene("Comic1");
        Engine.Run(0.5f);
        Application.Quit();
        Assert.True(SaveLoadData.Load().isEasyModeOn);
    }

    // A null answer waits out the 5 s of the second question.
    [Theory]
    [InlineData("Button_No.png", null, GraphicsSettings.low)]
    [InlineData("Button_Yes.png", "Button_Yes.png", GraphicsSettings.mid)]
    [InlineData("Button_Yes.png", "Button_No.png", GraphicsSettings.low)]
    [InlineData("Button_Yes.png", null, GraphicsSettings.low)]
    public void GraphicsToggleAsksTheDisclaimerThenRevertsUnlessKept(string disclaimerAnswer, string keepAnswer, GraphicsSettings expected)
    {
        Open();
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Options.png");
        IOSPostEffects effects = UnityEngine.Object.FindObjectOfType<IOSPostEffects>();
        Assert.False(effects.enabled);

        // The graphics toggle hides itself while the disclaimer is up and comes back once the
        // question is answered or timed out.
        Toggle("Quality_Off.png");
        Assert.True(Shows("Raising quality settings"));
        Assert.Equal(0, Count("toggle Quality_Off.png"));
        Press(disclaimerAnswer);
        if (disclaimerAnswer == "Button_Yes.png")
        {
            Assert.True(Shows("Do you wish to keep these settings?"));
            // Yes to the disclaimer sets mid quality and turns post effects on at once; only a Yes
            // to the second question keeps them.
            Assert.Equal(GraphicsSettings.mid, RFR_GameManager.Instance.gameSaveData.graphicSettings);
            Assert.True(effects.enabled);
        }
        if (keepAnswer != null) Press(keepAnswer);
        else Engine.Run(5);

        Assert.False(Shows("Do you wish to keep these settings?"));
        Assert.Equal(expected, RFR_GameManager.Instance.gameSaveData.graphicSettings);
        // Post effects are on exactly when quality is above low.
        Assert.Equal(expected != GraphicsSettings.low, effects.enabled);
        Assert.Equal(1, Count("toggle Quality_Off.png"));
    }

    [Fact]
    public void ComicsLockByTurboCountAndEndingsAndLockedOnesCantBePressed()
    {
        Open(s =>
        {
            // Six turbo levels open the comics needing 3 and 6 of the ComicUnlockAmounts; the fat
            // ending opens OutroFat.
            for (int i = 0; i < 6; i++) s.levelDatas[i].isCompletedInTurboMode = true;
            s.isFatEndingUnlocked = true;
        });
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Comics.png");

        // Comic3 (12), Comic4 (24) and OutroThin are locked; Comic1 (3), Comic2 (6) and OutroFat open.
        Assert.Equal(6, Count("button LevelSelectButtonSmall.png"));
        // Six counts disabled buttons too; the three locked comics show their "n x" texts, while
        // open Comic2 shows no "6 x".
        Assert.Equal(3, Count("button LevelSelectButtonSmall.png (disabled)"));
        Assert.True(Shows("12 x"));
        Assert.True(Shows("24 x"));
        Assert.True(Shows("36 x"));
        Assert.False(Shows("6 x"));
        Assert.True(Shows("Fat Ending"));
        Assert.Equal(new[] { 3, 6, 12, 24, 36, 36 }, RFR_GameManager.Instance.ComicUnlockAmounts);

        // Touching a locked comic loads nothing; the front end stays scene 0.
        Press("LevelSelectButtonSmall.png (disabled)", 0, 0.2f);
        Assert.Equal(0, Application.loadedLevel);

        Press("Button_Back.png");
        Assert.Equal(0, Count("button LevelSelectButtonSmall.png"));
    }

    [Fact]
    public void AnOpenComicLoadsItsSceneThatPlaysOnATapAndReturnsAfterIt()
    {
        Open(s => { for (int i = 0; i < 3; i++) s.levelDatas[i].isCompletedInTurboMode = true; });
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Comics.png");
        // Three turbo levels open Comic1, the first comic button.
        Press("LevelSelectButtonSmall.png", 0, 1);
        Assert.Equal("Comic1", Application.loadedLevelName);

        Animation comic = UnityEngine.Object.FindObjectOfType<Animation>();
        Assert.Equal(0f, comic["Comic1"].time);
        // The first tap starts the comic animation; a tap half a second into it does not leave the
        // scene.
        Engine.Tap();
        Engine.Run(1);
        Assert.True(comic["Comic1"].time > 0.5f);
        Engine.Tap();
        Engine.Run(0.5f);
        Assert.Equal("Comic1", Application.loadedLevelName);

        // Once the comic's full length has run, a tap returns to the front end.
        Engine.Run(ComicScene.Length);
        Engine.Tap();
        Engine.Run(0.5f);
        Assert.Equal("FrontEnd", Application.loadedLevelName);
    }

    [Fact]
    public void CreditsScrollUpAndReturnToTheFrontEnd()
    {
        Open();
        Engine.Tap();
        Engine.Run(1);
        Press("Button_Credits.png", 0, Engine.FrameTime);
        Engine.Run(Engine.FrameTime);
        // The credits are scene 1.
        Assert.Equal(1, Application.loadedLevel);

        float start = Places("text \"Design\"")[0].y;
        // The credits start at the bottom of the screen and, within 3 s, move up by more than 300.
        Assert.True(start > Screen.height - 20);
        Assert.True(Shows("Programmer"));
        Engine.Run(3);
        Assert.True(Places("text \"Design\"")[0].y < start - 300);

        // After the scroll, the credits return to the front end's title screen.
        Engine.Run(10);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shows("Tap Screen to Start"));
    }

    [Theory]
    [InlineData(319, 0)]
    [InlineData(200, 3)]
    public void TheFrontEndMidevikShowsTheBodyForTheSavedWeight(float weight, int mesh)
    {
        // Weight 319 shows mesh 0 and 200 shows mesh 3; each other mesh must be off.
        Open(s => s.bertsWeight = weight);
        BertsMeshManagerFrontend midevik = UnityEngine.Object.FindObjectOfType<BertsMeshManagerFrontend>();
        for (int i = 0; i < midevik.bertsMeshes.Length; i++)
            Assert.Equal(i == mesh, midevik.bertsMeshes[i].enabled);
    }
}
