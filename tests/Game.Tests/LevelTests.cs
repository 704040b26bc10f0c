/*
 * Drives whole level scenes through the test engine. TestGame.Start loads a scene on a fresh
 * engine and an empty save, and Engine.Run, Frame, Tap and Touch advance time and feed input.
 * Build indices are the level id plus 2, as Play shows, so Start(2) is level 0 and Start(5) is
 * level 3. The helpers at the end place the player and tiger directly, tap at set frame gaps,
 * press UI buttons by image name, and search the lines from UI.instance.Describe for text and
 * image names. Level, Player and Save read the live scene, so they are used only after a scene has
 * started.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The level scenes as LevelScene builds them: the start, the run, the finish, turbo and being
/// caught, and the rules under them.
/// </summary>
[Collection("Game")]
public class LevelTests
{
    [Fact]
    public void FirstLevelPlaysTheIntroSkipsToTheRoarOnALateTapThenHoldsForTheTutorial()
    {
        // Build index 2 is level 0, the first level, which plays the walking intro.
        TestGame.Start(2);
        Engine.Run(1);
        Assert.Equal(RFR_PlayerController.state.cutscene, Player.CurrentState);
        Assert.InRange(Player.transform.position.x, -9.5f, -8.5f);
        Assert.True(Player.GetComponent<Animation>().IsPlaying("walk_copy"));
        RFR_Crowd crowd = Object.FindObjectOfType<RFR_Crowd>();
        Vector3 crowdStart = crowd.transform.position;

        // A tap before 1.5 s does not skip; one after does, to the roar and the tiger running in.
        Engine.Tap();
        // That first tap lands at 1 s, too early to skip, so a second later the crowd has moved
        // and the player has walked on by about a unit.
        Engine.Run(1);
        Assert.True(crowd.transform.position.x > crowdStart.x);
        Assert.InRange(Player.transform.position.x, -8.5f, -7.5f);
        // This tap, at 2 s, skips. Within 0.2 s the player is at x = 0, the message trigger is
        // off, the crowd has jumped 13.5 to 14 ahead and the roar is playing.
        Engine.Tap();
        Engine.Run(0.2f);
        Assert.Equal(0, Player.transform.position.x, 2);
        Assert.False(Object.FindObjectOfType<TriggerMessager>().collider.enabled);
        Assert.InRange(crowd.transform.position.x, crowdStart.x + 13.5f, crowdStart.x + 14);
        Assert.True(Level.Tiger.GetComponent<AudioSource>().isPlaying);
        Assert.True(Player.GetComponent<Animation>().IsPlaying("panic_copy"));
        Engine.Run(1);
        Assert.InRange(Level.Tiger.transform.position.x, 7, 39);

        // The tutorial pauses play until a tap after it has shown for 1.5 s.
        Engine.Run(2);
        // At 5.2 s play has begun but the tutorial holds the time scale at 0, so the tiger does
        // not move over the next two seconds.
        Assert.Equal(RFR_PlayerController.state.running, Player.CurrentState);
        Assert.True(Level.tutorialScreen.guiTexture.enabled);
        Assert.Equal(0, Time.timeScale);
        float tigerX = Level.Tiger.transform.position.x;
        Engine.Run(2);
        Assert.Equal(tigerX, Level.Tiger.transform.position.x);
        // The tap comes after the tutorial has shown for over 1.5 s, so it dismisses it. Time
        // resumes and the tiger's x falls as it closes in.
        Engine.Tap();
        Engine.Run(0.5f);
        Assert.False(Level.tutorialScreen.guiTexture.enabled);
        Assert.True(Level.Tiger.transform.position.x < tigerX);
    }

    [Fact]
    public void OtherLevelsPlayThePantThenTheRoarShakesTheCamera()
    {
        // Build index 5 is level 3, which opens with the panting cutscene rather than the walking
        // intro.
        TestGame.Start(5);
        Engine.Run(1);
        Assert.Equal(RFR_PlayerController.state.cutscene, Player.CurrentState);
        Assert.True(Player.GetComponent<Animation>().IsPlaying("pant_copy"));
        AudioSource roar = Level.Tiger.GetComponent<AudioSource>();
        Assert.False(roar.isPlaying);
        Transform shaker = Level.CameraController.cameraShaker;
        Assert.Equal(Vector3.zero, shaker.eulerAngles);

        // By 2.1 s the roar has started, 0.2 s later the shaker is rotated, and at 3.1 s play
        // begins with no tutorial.
        Engine.Run(1.1f);
        Assert.True(roar.isPlaying);
        Engine.Run(0.2f);
        Assert.NotEqual(Vector3.zero, shaker.eulerAngles);
        Engine.Run(0.8f);
        Assert.Equal(RFR_PlayerController.state.running, Player.CurrentState);
        Assert.Null(Level.tutorialScreen);
    }

    [Fact]
    public void QuickerTapsRunHimFasterWithStepsSoundsAndFeetEffectsWhileTheTigerChases()
    {
        Play(3);
        int steps = 0;
        Player.BurntCalory += () => steps++;
        float tigerX = Level.Tiger.transform.position.x;
        // Taps further apart than the combo window.
        Tap(5, 8);
        // Running is towards negative x, so speeds are the negated velocity.
        float slow = -Player.Controller.velocity.x;
        BertsFeetFX feet = Player.GetComponent<BertsFeetFX>();
        Assert.False(feet.leftFootSmoke.enableEmission);
        // Taps two frames apart fall inside the combo window, so twelve of them raise the speed to
        // 9 to 12, at least 3 above the slow speed.
        Tap(12, 2);
        float fast = -Player.Controller.velocity.x;

        Assert.InRange(slow, 1, fast - 3);
        Assert.InRange(fast, 9, 12);
        // BurntCalory is raised about once per two units run. At x = −40 the steps must be 19 to
        // 21.
        Assert.InRange(steps, (int)(-Player.transform.position.x / 2) - 1, (int)(-Player.transform.position.x / 2) + 1);
        Assert.True(Level.Tiger.transform.position.x < tigerX);
        Assert.True(feet.leftFootSmoke.enableEmission && feet.rightFootSparks.enableEmission);
        Assert.True(Player.GetComponent<BertsHeart>().puffingGameObject.GetComponent<AudioSource>().isPlaying);
        BreathingSound breathing = Player.GetComponent<BreathingSound>();
        Assert.True(breathing.breathingAudioGameObject.GetComponent<AudioSource>().pitch > breathing.lowerPitch);
        Assert.True(Player.GetComponent<Animation>().IsPlaying("run_copy"));
    }

    [Fact]
    public void FoodInReachTurnsHisHeadWithAMmmAndIsEatenOnceOverTheRun()
    {
        Play(3);
        // Picks the food with the largest x, the first he reaches as he runs towards negative x.
        RFR_Food food = Object.FindObjectsOfType(typeof(RFR_Food)).Cast<RFR_Food>().OrderByDescending(f => f.transform.position.x).First();
        int eaten = 0;
        Player.AteFood += calories => eaten += calories;
        // Six units before the food is within reach. After 0.2 s the food pulls on him, the mmm
        // sound plays and his head has turned.
        Player.transform.position = food.transform.position + new Vector3(6, 0, 0);
        Quaternion head = Player.GetComponent<MidevikLookAtFood>().BertsHead.rotation;
        Engine.Run(0.2f);

        Assert.True(Player.Foodforces.x > 0);
        Assert.True(Player.GetComponent<MidevikLookAtFood>().MmmmSound.isPlaying);
        Assert.NotEqual(head.eulerAngles, Player.GetComponent<MidevikLookAtFood>().BertsHead.rotation.eulerAngles);
        // Running on through the food eats it: its calories are added once, it is deactivated and
        // the eating animation is at full weight.
        Tap(10, 3);
        Assert.Equal(food.calories, eaten);
        Assert.True(food.IsEaten);
        Assert.False(food.gameObject.activeSelf);
        Assert.True(Player.IsEating);
        Assert.Equal(1, Player.GetComponent<Animation>()["eating_copy"].weight);

        // Triggering the eaten food again adds no calories, so a food counts only once.
        food.OnFoodTrigger(Player.Controller);
        Assert.Equal(food.calories, eaten);
    }

    [Fact]
    public void ComboGotUsedAndLostLightsTheFlamesAndChargeAndBodySlamShakeTheCamera()
    {
        Play(3);
        RFR_ComboButton combo = Player.GetComponent<RFR_ComboButton>();
        FlameController flame = Player.GetComponent<FlameController>();
        List<string> events = new List<string>();
        combo.GotWillpower += () => events.Add("willpower");
        combo.GotBodySlamPower += () => events.Add("bodySlamPower");
        combo.LostCombo += () => events.Add("lost");
        Player.Charged += () => events.Add("charged");
        Player.BodySlammed += position => events.Add("slammed");
        Transform shaker = Level.CameraController.cameraShaker;

        // Fifteen quick taps earn willpower and light its flame.
        Tap(15, 2);
        Assert.True(flame.gotWillPowerFX.isPlaying);
        // One more tap uses it: he charges at speed 14, the got-flame goes out, the used-flame
        // shows and the camera shakes.
        Tap(1, 2);
        Assert.Equal(RFR_PlayerController.state.charging, Player.CurrentState);
        Assert.False(flame.gotWillPowerFX.isPlaying);
        Assert.True(flame.usedWillPowerFX.renderer.enabled);
        Assert.NotEqual(Vector3.zero, shaker.eulerAngles);
        Assert.Equal(14, -Player.Controller.velocity.x, 1);
        // Fourteen more taps earn body-slam power, and the next tap spends it.
        Tap(14, 2);
        Assert.True(flame.gotGreedFX.isPlaying);
        Tap(1, 2);
        Assert.Equal(RFR_PlayerController.state.bodySlam, Player.CurrentState);
        Assert.True(flame.usedGreedFX.isPlaying);
        // The body slam ends within a second and he runs again.
        Engine.Run(1);
        Assert.Equal(RFR_PlayerController.state.running, Player.CurrentState);

        // A gap longer than the window loses the combo, held power and all.
        Tap(15, 2);
        // A 0.3 s pause after earning willpower loses the combo, so the next tap does not charge
        // and LostCombo is raised.
        Engine.Run(0.3f);
        Assert.False(flame.gotWillPowerFX.isPlaying);
        Tap(1, 2);
        Assert.Equal(RFR_PlayerController.state.running, Player.CurrentState);
        // Each power is reported before it is used, and the loss is reported after the second
        // willpower.
        Assert.Equal(new[] { "willpower", "charged", "bodySlamPower", "slammed", "willpower", "lost" }, events);
    }

    [Fact]
    public void HisBodyMeshAndShadowMatchTheSavedWeight()
    {
        TestGame.Start(3);
        // The weight is set after the start, and one frame lets the mesh manager pick mesh 3 of
        // five for 180 and cast the shadow from that same renderer.
        Save.bertsWeight = 180;
        Engine.Frame();
        BertsMeshManager meshes = Player.GetComponent<BertsMeshManager>();
        Assert.Equal(new[] { false, false, false, true, false }, meshes.bertsMeshes.Select(m => m.enabled));
        Assert.Same(meshes.bertsMeshes[3], meshes.bertsDropShadow.shadowCasterRenderer);
    }

    [Fact]
    public void TheEndStopsHimPantingShowsTheSummaryAndSavesTheRun()
    {
        Play(3);
        // After finishing 30 ahead with 1 s of summary, he pants and a win line shows, but the
        // menu buttons are not up yet.
        Finish(30, 1);
        Assert.Equal(RFR_PlayerController.state.panting, Player.CurrentState);
        Assert.True(Player.GetComponent<PlayerSound>().pantingSound.isPlaying);
        Assert.Equal(30, Level.escapedBy, 2);
        Assert.True(Shows("Made it!") || Shows("Midevik lives to eat another day."));
        Assert.Null(UI.FindButton("Button_Menu.png"));
        // Seven seconds later the silver medal and the Menu and Retry buttons are shown.
        Engine.Run(7);
        Assert.True(Shows("Medal_Silver.png"));
        Assert.NotNull(UI.FindButton("Button_Menu.png"));
        Assert.NotNull(UI.FindButton("Button_Retry.png"));

        // The run is written to disk with silver and a margin of 30. Level 4 moves from locked to
        // none, which means unlocked without a medal.
        LevelData data = Save.levelDatas[3];
        Assert.Equal(Medal.silver, data.medal);
        Assert.Equal(30, data.escapedBy, 2);
        Assert.Equal(Medal.none, Save.levelDatas[4].medal);
        Assert.True(System.IO.File.Exists(TestGame.SaveFile));

        // Keep Playing loads build index 6, which is level 4.
        Press("Button_KeepPlaying.png");
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void ANewWeightCategoryIsHighlightedAndItsCutscenePlaysBeforeTheNextLevel()
    {
        TestGame.Start(5);
        Save.bertsWeight = 300;
        Engine.Run(3.1f);
        BertsMeshManager meshes = Player.GetComponent<BertsMeshManager>();
        // At weight 300 mesh 1 is shown.
        Assert.True(meshes.bertsMeshes[1].enabled);
        RFR_Food food = Object.FindObjectsOfType(typeof(RFR_Food)).Cast<RFR_Food>().First();
        // Putting him on the first food eats it.
        Player.transform.position = food.transform.position;
        Engine.Frame();
        Finish(30, 10);

        // One food and no steps give (250 × 1 − 10 × 0) × 0.01 = 2.5, so the weight becomes 302.5
        // and the level's weightloss is 2.5.
        Assert.Equal(302.5f, Save.bertsWeight, 2);
        Assert.Equal(2.5f, Save.levelDatas[3].weightloss, 2);
        Assert.True(Level.LevelSummary.weightMeter.hasWeightCategoryChanged);
        // The marker of the heavier category he ends in is the enlarged one.
        UISprite[] markers = (UISprite[])typeof(WeightMeter).GetField("_littleBerts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Level.LevelSummary.weightMeter);
        Assert.True(markers[0].localScale.x > markers[1].localScale.x);
        // Keep Playing first plays the category cutscene in the same scene (build index 5) with
        // mesh 0 now shown, and only about 3 s later loads level 4.
        Press("Button_KeepPlaying.png");
        Engine.Run(2.5f);
        Assert.Equal(RFR_PlayerController.state.cutscene, Player.CurrentState);
        Assert.True(meshes.bertsMeshes[0].enabled && !meshes.bertsMeshes[1].enabled);
        Assert.Equal(5, Application.loadedLevel);
        Engine.Run(3);
        Assert.Equal(6, Application.loadedLevel);
    }

    [Fact]
    public void AStarBurstShowsItsStarsOutsideALevelAndAgainAfterItIsHidden()
    {
        // FrontEnd has no level running, which is the case under test.
        TestGame.Start("FrontEnd");
        StarBurst burst = new GameObject("StarBurst").AddComponent<StarBurst>();
        burst.defaultSmallStarTexture = "Star_Gold.png";
        Engine.Frame();
        // Play shows eight small stars with the default texture.
        burst.StartCoroutine(burst.Play(480, 320, false));
        Engine.Frame();
        Assert.Equal(8, UI.instance.Describe().Count(line => line.Contains("Star_Gold.png")));
        // After Hide and a second, no star is shown.
        burst.Hide();
        Engine.Run(1);
        Assert.False(Shows("Star_Gold.png"));

        // Playing again after Hide shows all eight again.
        burst.StartCoroutine(burst.Play(480, 320, false));
        Engine.Frame();
        Assert.Equal(8, UI.instance.Describe().Count(line => line.Contains("Star_Gold.png")));
    }

    /// <summary>
    /// Escape margins of 10, 30 and 50 give bronze, silver and gold.
    /// </summary>
    [Theory]
    [InlineData(10, Medal.bronze)]
    [InlineData(30, Medal.silver)]
    [InlineData(50, Medal.gold)]
    public void TheMedalComesFromHowFarHeEscapedBy(float escapedBy, Medal medal)
    {
        Play(3);
        // Finish runs 8 s of summary by default, long enough for the medal to be saved.
        Finish(escapedBy);
        Assert.Equal(medal, Save.levelDatas[3].medal);
    }

    [Fact]
    public void ABetterRunKeepsTheBetterMedalAndEasyModeRecordsNoScore()
    {
        Play(3);
        // Gold with a margin of 20 is already saved.
        Save.levelDatas[3].medal = Medal.gold;
        Save.levelDatas[3].escapedBy = 20;
        // Finishing 30 ahead earns only silver, so the better medal, gold, is kept while the
        // larger margin of 30 is recorded.
        Finish(30);
        Assert.Equal(Medal.gold, Save.levelDatas[3].medal);
        Assert.Equal(30, Save.levelDatas[3].escapedBy, 2);

        // Play resets the engine and clears the save, so this run starts with every level locked.
        Play(3);
        Save.isEasyModeOn = true;
        // In easy mode a 50 margin shows bronze yet saves no medal, no margin and no unlock.
        Finish(50);
        Assert.True(Shows("Medal_Bronze.png"));
        Assert.Equal(Medal.locked, Save.levelDatas[3].medal);
        Assert.Equal(0, Save.levelDatas[3].escapedBy);
        Assert.Equal(Medal.none, Save.levelDatas[4].medal);
    }

    [Theory]
    [InlineData(11, true)]
    [InlineData(35, false)]
    public void FinishingUnlocksTheNextLevelAndAtTwelveAChapter(int levelId, bool unlocks)
    {
        // Level 11 ends chapter 0, so finishing it unlocks level 12 and chapter 1. Level 35 is the
        // last level and unlocks neither.
        Play(levelId);
        Finish(30, 6);
        // The messages come one after another, so every line shown over 8 s is gathered.
        HashSet<string> seen = Seen(8);
        Assert.Contains("New high score.", seen);
        Assert.Equal(unlocks, seen.Contains("New level unlocked."));
        Assert.Equal(unlocks, seen.Contains("New chapter unlocked."));
        if (unlocks)
        {
            Assert.Equal(Medal.none, Save.levelDatas[12].medal);
        }
    }

    [Fact]
    public void ATurboFinishStrikesLightningCountsOnceAndKeepPlayingReturnsToTurboSelect()
    {
        Play(3);
        RFR_GameManager.Instance.IsTurbo = true;
        // With the first comic needing one lightning strike, this first turbo finish unlocks a
        // comic.
        RFR_GameManager.Instance.ComicUnlockAmounts = new[] { 1, 3 };
        Finish(30, 0.5f);
        HashSet<string> seen = Seen(3);
        Assert.Contains("New comic unlocked.", seen);
        Assert.Contains(seen, line => line.Contains("Lightning.png"));
        // A turbo finish marks the level as done in turbo and leaves its medal locked.
        Assert.True(Save.levelDatas[3].isCompletedInTurboMode);
        Assert.Equal(Medal.locked, Save.levelDatas[3].medal);

        // Keep Playing after a turbo finish returns to the front end's turbo level select.
        Press("Button_KeepPlaying.png");
        Assert.Equal("FrontEnd", Application.loadedLevelName);
        Assert.Equal(FrontEndMode.turboLevelSelect, RFR_FrontEnd.frontEndMode);
    }

    [Theory]
    [InlineData(false, 3, "Collect 1 more lightning strikes to unlock the next thrilling comic strip.")]
    [InlineData(true, 3, null)]
    public void TheTurboCountShowsHowManyMoreUntilTheNextComic(bool replay, int nextComic, string message)
    {
        Play(3);
        RFR_GameManager.Instance.IsTurbo = true;
        RFR_GameManager.Instance.ComicUnlockAmounts = new[] { 1, nextComic };
        // With level 0 already done in turbo there is one strike, which passes the first threshold
        // of 1, so the count is towards the next comic at 3.
        Save.levelDatas[0].isCompletedInTurboMode = true;
        Save.levelDatas[3].isCompletedInTurboMode = replay;
        // A first turbo finish of level 3 makes two strikes, one short of 3, so "1 more" shows. A
        // replay adds no strike and no count message.
        Finish(30, 0.5f);
        HashSet<string> seen = Seen(2);
        Assert.DoesNotContain("New comic unlocked.", seen);
        Assert.Equal(message != null, seen.Any(line => line.StartsWith("Collect")));
        if (message != null)
        {
            Assert.Contains(message, seen);
        }
    }

    [Fact]
    public void KeepPlayingInTurboGoesToTheNextGoldLevelNotYetDoneInTurbo()
    {
        Play(3);
        RFR_GameManager.Instance.IsTurbo = true;
        // Level 4 is gold but already done in turbo and level 5 is only silver, so level 6 is
        // next, at build index 6 + 2 = 8.
        Save.levelDatas[4].medal = Medal.gold;
        Save.levelDatas[4].isCompletedInTurboMode = true;
        Save.levelDatas[5].medal = Medal.silver;
        Save.levelDatas[6].medal = Medal.gold;
        Finish(30, 5);
        Press("Button_KeepPlaying.png");
        Assert.Equal(8, Application.loadedLevel);
    }

    // Weightloss sums each level's change, positive when he gained.
    [Theory]
    [InlineData(10f, "OutroFat")]
    [InlineData(-10f, "OutroThin")]
    public void AfterTheLastLevelTheSelectorUnlocksAndPlaysTheOutroForHisWeightChange(float weightGained, string outro)
    {
        // Level 35 is the last level.
        Play(35);
        // A gain of 10 on level 0 makes the total positive and picks OutroFat, while −10 picks
        // OutroThin.
        Save.levelDatas[0].weightloss = weightGained;
        Finish(30);
        Press("Button_Menu.png");
        Engine.Run(0.2f);
        Assert.Equal(outro, Application.loadedLevelName);
        // Reading the save file back shows that only the matching ending flag was saved.
        GameSaveData saved = SaveLoadData.Load();
        Assert.Equal(outro == "OutroFat", saved.isFatEndingUnlocked);
        Assert.Equal(outro == "OutroThin", saved.isThinEndingUnlocked);
    }

    [Fact]
    public void CaughtHeIsDraggedOffOnceAndTheLoseSummaryOffersRetryThenMenu()
    {
        int catches = 0;
        System.Action caught = () => catches++;
        // The handler is on a static event, so it is removed in finally and cannot count catches
        // in later tests.
        RFR_Messager.EventKnockedByTiger += caught;
        try
        {
            TestGame.Start(5);
            // With no taps over 6 s the tiger catches him exactly once.
            Engine.Run(6);
            Assert.Equal(1, catches);
            Assert.Equal(RFR_PlayerController.state.drag, Player.CurrentState);
            Assert.True(Player.GetComponent<PlayerSound>().beingDraggedOffSound.isPlaying);
            Assert.True(Level.Tiger.transform.position.x > Player.transform.position.x);
            Assert.True(Shows("Tiger food.") || Shows("Should have tapped faster."));
            Engine.Run(2);
            Assert.NotNull(UI.FindButton("Button_Menu.png"));
            // Five more seconds of the lose summary add no second catch.
            Engine.Run(5);
            Assert.Equal(1, catches);

            // Retry reloads build index 5 from its intro, and 8 s without taps ends in a second
            // catch.
            Press("Button_Retry.png");
            Assert.Equal(5, Application.loadedLevel);
            Assert.Equal(RFR_PlayerController.state.cutscene, Player.CurrentState);
            Engine.Run(8);
            Assert.Equal(2, catches);
            // Menu after a loss goes to the front end in the normal level select.
            Press("Button_Menu.png");
            Assert.Equal("FrontEnd", Application.loadedLevelName);
            Assert.Equal(FrontEndMode.levelSelect, RFR_FrontEnd.frontEndMode);
        }
        finally
        {
            RFR_Messager.EventKnockedByTiger -= caught;
        }
    }

    [Fact]
    public void TheCalorieBalanceIsFoodEatenLessStepsBurnt()
    {
        Play(3);
        int steps = 0;
        Player.BurntCalory += () => steps++;
        // Sixty taps three frames apart carry him past the message trigger, the bin and some food.
        Tap(60, 3);
        Assert.True(steps > 20);
        // On the way he passed the message trigger and bumped the bin.
        Assert.True(Shows("Tap faster to run faster!"));
        Assert.InRange(Object.FindObjectOfType<ImpactSound>().soundGameObject.GetComponent<AudioSource>().volume, 0.1f, 0.9f);
        // Eaten food is deactivated, so the food still found is what he did not eat, out of three.
        int uneaten = Object.FindObjectsOfType(typeof(RFR_Food)).Length;
        // Each food is worth 250 and each step 10, scaled by 0.01. Two foods eaten and 30 steps
        // give (500 − 300) × 0.01 = 2.
        Assert.Equal((250 * (3 - uneaten) - 10 * steps) * 0.01f, Level.calorieCounter.weightloss, 3);
    }

    [Fact]
    public void HeEatsUntilDigestedAndEatingAgainStartsDigestionAfresh()
    {
        Play(3);
        // Eating starts digestion, during which he stays eating.
        Player.EatFood(100);
        Assert.True(Player.IsEating);
        Engine.Run(3);
        // Eating again at 3 s restarts digestion. He is still eating 4.5 s later and running 5.1 s
        // later, where a single meal would have ended by then.
        Player.EatFood(100);
        Engine.Run(4.5f);
        Assert.True(Player.IsEating);
        Engine.Run(0.6f);
        Assert.Equal(RFR_PlayerController.state.running, Player.CurrentState);
    }

    /// <summary>
    /// These read through to the live objects each time, so they follow whichever scene is loaded
    /// now.
    /// </summary>
    static RFR_GameLevel Level { get { return RFR_GameLevel.instance; } }
    static RFR_PlayerController Player { get { return Level.PlayerController; } }
    static GameSaveData Save { get { return RFR_GameManager.Instance.gameSaveData; } }

    // Starts a level after the first and runs its intro (3 s) to play.
    static void Play(int levelId)
    {
        // The build index is the level id plus 2.
        TestGame.Start(levelId + 2);
        // 3.1 s covers the 3 s intro with 0.1 s to spare.
        Engine.Run(3.1f);
        // Far enough back that he is not caught before the test is done.
        Level.Tiger.transform.position = new Vector3(100, 0, 0);
    }

    static void Tap(int taps, int framesApart)
    {
        // Each tap is followed by framesApart frames of run time, so taps are framesApart ×
        // Engine.FrameTime apart.
        for (int i = 0; i < taps; i++)
        {
            Engine.Tap();
            Engine.Run(framesApart * Engine.FrameTime);
        }
    }

    // Puts Midevik on the end trigger with the tiger escapedBy behind, and lets the summary run.
    static void Finish(float escapedBy, float seconds = 8)
    {
        // He is placed 0.6 past the end trigger's x, and the tiger is escapedBy further along
        // positive x, behind him.
        float endX = Object.FindObjectOfType<EndOfLevelTrigger>().transform.position.x + 0.6f;
        Player.transform.position = new Vector3(endX, 0, 0);
        Level.Tiger.transform.position = new Vector3(endX + escapedBy, 0, 0);
        Engine.Run(seconds);
    }

    static void Press(string image)
    {
        // Fails the test if the button is not shown, then touches its screen centre and lets 0.1 s
        // pass for the press to act.
        UISprite button = UI.FindButton(image);
        Assert.NotNull(button);
        Engine.Touch(button.screenCenter.x, button.screenCenter.y);
        Engine.Run(0.1f);
    }

    static bool Shows(string text)
    {
        // Describe gives one line per drawn UI item, and text or image names are matched inside
        // those lines.
        return UI.instance.Describe().Any(line => line.Contains(text));
    }

    // Every line shown over the next seconds.
    static HashSet<string> Seen(float seconds)
    {
        HashSet<string> seen = new HashSet<string>();
        // Frames are stepped one at a time so short-lived messages are caught. A line like text
        // "Made it!" … is cut to Made it!, between the opening quote at index 6 and the last
        // quote, and other lines are kept whole.
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            Engine.Frame();
            foreach (string line in UI.instance.Describe())
            {
                seen.Add(line.StartsWith("text \"") ? line.Substring(6, line.LastIndexOf('"') - 6) : line);
            }
        }
        return seen;
    }
}
