#pragma warning disable SYSLIB0011
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class GameWideTests
{
    // A fresh engine and no save file: as the game starts for the first time.
    static RFR_GameManager NewGame()
    {
        // Deleting the save first makes InitialiseGame start from defaults rather than from a file
        // another test wrote.
        TestGame.ClearSave();
        Engine.Reset();
        return RFR_GameManager.Instance;
    }

    [Fact]
    public void ProgressAndSettingsSurviveARestart()
    {
        RFR_GameManager game = NewGame();
        game.InitialiseGame();
        // With no save file the weight starts at 319 and every level is locked.
        Assert.Equal(319f, game.gameSaveData.bertsWeight);
        Assert.All(game.gameSaveData.levelDatas, level => Assert.Equal(Medal.locked, level.medal));

        game.gameSaveData.bertsWeight = 250;
        // Only level 3 is changed and level 4 is left alone, so the reload below can show that the
        // edit was kept and nothing else moved.
        game.gameSaveData.levelDatas[3].medal = Medal.silver;
        game.gameSaveData.levelDatas[3].escapedBy = 12.5f;
        game.gameSaveData.graphicSettings = GraphicsSettings.mid;
        game.gameSaveData.isMusicMute = true;
        // SaveData writes TestGame.SaveFile. Without it the restart below would find no file and
        // fall back to the defaults.
        game.SaveData();

        // Engine.Reset leaves the save file in place, so Instance returns a new manager that is
        // uninitialised until InitialiseGame reads the file back.
        Engine.Reset();
        game = RFR_GameManager.Instance;
        Assert.False(game.gameInitialised);
        game.InitialiseGame();
        Assert.Equal(250f, game.gameSaveData.bertsWeight);
        Assert.Equal(Medal.silver, game.gameSaveData.levelDatas[3].medal);
        Assert.Equal(12.5f, game.gameSaveData.levelDatas[3].escapedBy);
        Assert.Equal(Medal.locked, game.gameSaveData.levelDatas[4].medal);
        Assert.Equal(GraphicsSettings.mid, game.gameSaveData.graphicSettings);
        Assert.True(game.gameSaveData.isMusicMute);
    }

    // Written as the save data of an older version, by an earlier build's assembly: no
    // graphicSettings, no levelDatas.
    [Serializable]
    class OlderSave : ISerializable
    {
        /// <summary>
        /// SetType and AssemblyName make the formatter record the stream as a GameSaveData, so
        /// loading it yields a GameSaveData in which only the two values added here were ever
        /// stored.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.SetType(typeof(GameSaveData));
            // The stream carries this assembly name instead of the test assembly's.
            info.AssemblyName = "Assembly-CSharp, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null";
            info.AddValue("bertsWeight", 200f);
            info.AddValue("isEasyModeOn", true);
        }
    }

    [Fact]
    public void AnOlderSaveLoadsMissingFieldsWithTheirDefaults()
    {
        RFR_GameManager game = NewGame();
        using (Stream file = File.Create(TestGame.SaveFile))
        {
            // The formatter calls OlderSave.GetObjectData, so the file holds bertsWeight and
            // isEasyModeOn and nothing else.
            new BinaryFormatter().Serialize(file, new OlderSave());
        }

        game.InitialiseGame();
        Assert.Equal(200f, game.gameSaveData.bertsWeight);
        Assert.True(game.gameSaveData.isEasyModeOn);
        // Fields absent from the stream take their defaults: low graphics and 36 locked levels,
        // three chapters of twelve.
        Assert.Equal(GraphicsSettings.low, game.gameSaveData.graphicSettings);
        Assert.Equal(36, game.gameSaveData.levelDatas.Length);
        Assert.All(game.gameSaveData.levelDatas, level => Assert.Equal(Medal.locked, level.medal));
    }

    [Fact]
    public void MuteAppliesToSourcesRegisteredBeforeAndAfter()
    {
        RFR_GameManager game = NewGame();
        AudioSource effectBefore = new GameObject("effect").AddComponent<AudioSource>();
        AudioSource musicBefore = new GameObject("music").AddComponent<AudioSource>();
        // Two sources are registered before muting and two after, so the check covers sources that
        // join after Mute as well.
        SoundFX.RegisterAudioSource(effectBefore);
        Music.RegisterMusic(musicBefore);

        SoundFX.Mute();
        Music.Mute();
        AudioSource effectAfter = new GameObject("effect").AddComponent<AudioSource>();
        AudioSource musicAfter = new GameObject("music").AddComponent<AudioSource>();
        SoundFX.RegisterAudioSource(effectAfter);
        Music.RegisterMusic(musicAfter);
        Assert.True(effectBefore.mute && effectAfter.mute && musicBefore.mute && musicAfter.mute);
        // Muting also sets the matching save flags.
        Assert.True(game.gameSaveData.isSoundFXMute && game.gameSaveData.isMusicMute);

        // Music.UnMute touches only music sources and the music flag, so the effect sources stay
        // muted.
        Music.UnMute();
        Assert.False(musicBefore.mute || musicAfter.mute || game.gameSaveData.isMusicMute);
        Assert.True(effectBefore.mute && effectAfter.mute);
    }

    [Fact]
    public void MusicFadeReachesItsLevelOverTheTimeGiven()
    {
        RFR_GameManager game = NewGame();
        AudioSource music = new GameObject("music").AddComponent<AudioSource>();
        music.volume = 1;
        Music.RegisterMusic(music);

        // Starting at volume 1 and fading to 0.2 over 1 s, a linear fade is at 1 − 0.8 × 0.5 = 0.6
        // halfway, which the range 0.5 to 0.7 brackets with room for frame timing. By 1.1 s the
        // volume has settled at 0.2.
        Music.FadeAll(game, 0.2f, 1f);
        Engine.Run(0.5f);
        Assert.InRange(music.volume, 0.5f, 0.7f);
        Engine.Run(0.6f);
        Assert.Equal(0.2f, music.volume, 3);
    }

    [Fact]
    public void ChaptersHoldTwelveLevelsAndAreCompleteWhenEachHasAMedal()
    {
        RFR_GameManager game = NewGame();
        // The chapter is the level index divided by twelve: 11 → 0, 12 → 1, 35 → 2.
        Assert.Equal(0, game.CurrentChapter(11));
        Assert.Equal(1, game.CurrentChapter(12));
        Assert.Equal(2, game.CurrentChapter(35));

        LevelData[] levels = game.gameSaveData.levelDatas;
        // Medals on levels 12 through 23 fill chapter 1 only.
        for (int i = 12; i < 24; i++)
        {
            levels[i].medal = Medal.bronze;
        }
        Assert.True(game.IsCurrentChapterComplete(23));
        // Chapter 0 holds no medals, so it is incomplete.
        Assert.False(game.IsCurrentChapterComplete(11));
        // Medal.none counts as no medal, so clearing level 23 makes chapter 1 incomplete again,
        // here asked through level 12 of the same chapter.
        levels[23].medal = Medal.none;
        Assert.False(game.IsCurrentChapterComplete(12));
    }

    [Fact]
    public void QueuedMessagesShowOneAfterAnother()
    {
        NewGame();
        // Builds the shared scene so UI.instance exists for the checks below.
        CommonScene.Build();
        QueueMessager messager = new GameObject("messager").AddComponent<QueueMessager>();

        messager.QueueMessage("New high score.");
        messager.QueueMessage("New level unlocked.");
        // After one frame only the first queued message is shown.
        Engine.Frame();
        Assert.Contains(UI.instance.Describe(), line => line.Contains("New high score."));
        Assert.DoesNotContain(UI.instance.Describe(), line => line.Contains("New level unlocked."));

        // Once messageTime has passed, the first message gives way to the second.
        Engine.Run(messager.messageTime);
        Assert.Contains(UI.instance.Describe(), line => line.Contains("New level unlocked."));
        Assert.DoesNotContain(UI.instance.Describe(), line => line.Contains("New high score."));
    }
}
