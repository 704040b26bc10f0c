/*
 * Builds one level scene from its id. It adds the shared objects and an RFR_GameLevel with star
 * distances and calorie settings. Then it adds Midevik, the tiger, the camera, the track, the win
 * and lose summaries, and an intro chosen by whether the id is 0. The private helpers make named
 * child objects, audio sources with blank clips of set lengths, particle systems, clips with
 * events, and prefabs through Engine.Prefab. Each helper returns the component the caller stores.
 * The level id sets only the tiger's speed and start, the end trigger's distance and which intro
 * is built.
 */
using UnityEngine;

/// <summary>
/// The 36 level scenes (build index = level id + 2), as the level's scene file would hold them:
/// Midevik at the origin running toward -x, the tiger behind him, the camera, the track with its
/// food, crowd, prop, message trigger and end trigger, and the summaries. Art is blank.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// The body meshes here and on the front end, and the weight meter's category table, are all
    /// sized by this constant. Raising it also needs more entries in the categoryWeights array in
    /// WeightMeterPrefab, which is indexed up to WeightCategories - 1.
    /// </summary>
    public const int WeightCategories = 5;

    public static void Build(int levelId)
    {
        CommonScene.Build();

        GameObject levelObject = new GameObject("Level");
        RFR_GameLevel level = levelObject.AddComponent<RFR_GameLevel>();
        level.Id = levelId;
        level.silverStarDistance = 20;
        level.goldStarDistance = 40;
        level.QueueMessagerInstance = levelObject.AddComponent<QueueMessager>();
        level.calorieCounter = levelObject.AddComponent<CalorieCounter>();
        // With these two values, one step's calories times poundsPerCalorie is 10 × 0.01 = 0.1.
        level.calorieCounter.caloriesBurntWithEachStep = 10;
        level.calorieCounter.poundsPerCalorie = 0.01f;

        // The clip is built once and passed both to BuildMidevik, which adds it to his Animation,
        // and to BuildLevelSummary, which gives it to the weight-change cutscene. Both therefore
        // hold the same clip object.
        AnimationClip weightChange = Clip("weightChange_copy", 4, WrapMode.Once);
        level.PlayerController = BuildMidevik(weightChange);
        level.Tiger = BuildTiger(levelId);
        level.CameraController = BuildCamera();
        // The track objects are not stored on the level; they exist only as scene objects.
        BuildTrack(levelId);
        level.LevelSummary = BuildLevelSummary(weightChange);
        level.loseSummary = BuildLoseSummary();

        // Level 0 gets the intro cutscene and the tutorial screen; every other id gets a
        // LevelIntro. Either one ends up in level.cutscene.
        if (levelId == 0)
        {
            GameObject intro = new GameObject("IntroCutscene");
            IntroCutscene introCutscene = intro.AddComponent<IntroCutscene>();
            // The intro's music source is a child of the intro object. On this level the tiger
            // starts at x 40 rather than 12.
            introCutscene.music = Source(intro, "IntroMusic", 60);
            introCutscene.tigerTargetOffset = 6;
            level.cutscene = introCutscene;

            GameObject tutorial = new GameObject("TutorialScreen");
            // The tutorial is a GUITexture showing a blank 1024 by 768 texture; TutorialScreen is
            // added to the same object.
            tutorial.AddComponent<GUITexture>().texture = new Texture2D(1024, 768);
            level.tutorialScreen = tutorial.AddComponent<TutorialScreen>();
            level.tutorialScreen.width = 0.9f;
        }
        else
        {
            LevelIntro levelIntro = new GameObject("LevelIntro").AddComponent<LevelIntro>();
            // LevelIntro receives a bare clip that is not attached to any AudioSource.
            levelIntro.bertsPantingAudio = Audio("Panting", 3);
            level.cutscene = levelIntro;
        }
    }

    /// <summary>
    /// Puts Midevik's parts on one object: the controller and colliders, an Animation with fifteen
    /// clips, and the sound, heart, breathing, footstep, effect, look-at and mesh components. Each
    /// component gets the child sources or particle systems it uses. His position is never set, so
    /// he stays at the origin.
    /// </summary>
    static RFR_PlayerController BuildMidevik(AnimationClip weightChange)
    {
        GameObject midevik = new GameObject("Midevik");
        CharacterController characterController = midevik.AddComponent<CharacterController>();
        midevik.AddComponent<SphereCollider>();
        RFR_PlayerController player = midevik.AddComponent<RFR_PlayerController>();
        midevik.AddComponent<RFR_ComboButton>();

        // Clip events call the sound and effect scripts on this object; "Footstep" reaches both
        // FootstepEvent and BreathingSound.
        Animation animation = midevik.AddComponent<Animation>();
        Add(animation, Clip("idle_copy", 2, WrapMode.Loop));
        // Each moving loop fires two footsteps. Event times are in seconds, so they come closer
        // together as the clips shorten: 0.1 and 0.6 in the 1 s walk, and 0.1 and 0.4 in the 0.6 s
        // run.
        Add(animation, Clip("walk_copy", 1, WrapMode.Loop, Event("Footstep", 0.1f), Event("Footstep", 0.6f)));
        Add(animation, Clip("jog_copy", 0.8f, WrapMode.Loop, Event("Footstep", 0.1f), Event("Footstep", 0.5f)));
        Add(animation, Clip("run_copy", 0.6f, WrapMode.Loop, Event("Footstep", 0.1f), Event("Footstep", 0.4f)));
        Add(animation, Clip("roll_copy", 1, WrapMode.Loop));
        // The int parameters 0 here and 1 on panic match the positions of Chomp and Scream in the
        // SoundEvent array below. The PlayFX parameter 0 on bodySlam matches the single SlamDust
        // entry in the FXEvent array.
        Add(animation, Clip("eating_copy", 1, WrapMode.Loop, Event("PlaySound", 0.3f, 0)));
        Add(animation, Clip("barge_copy", 1, WrapMode.Once));
        Add(animation, Clip("stumbling_copy", 1, WrapMode.Once));
        Add(animation, Clip("pant_copy", 2, WrapMode.Loop));
        Add(animation, Clip("fallDown_copy", 1, WrapMode.Once, Event("GroundImpact", 0.8f)));
        Add(animation, Clip("draggedOff_copy", 2, WrapMode.Loop));
        Add(animation, Clip("bodySlam_copy", 1, WrapMode.Once, Event("GroundImpact", 0.5f), Event("PlayFX", 0.5f, 0)));
        Add(animation, Clip("beingShoved_copy", 0.5f, WrapMode.Once));
        Add(animation, Clip("panic_copy", 2.5f, WrapMode.Once, Event("PlaySound", 0.1f, 1)));
        Add(animation, weightChange);

        // Head is a child of Chest, which is a child of Midevik. The eating animation isolates
        // Chest, and the look-at script gets both transforms.
        GameObject chest = Child(midevik, "Chest");
        GameObject head = Child(chest, "Head");
        RFR_PlayerAnimator animator = midevik.AddComponent<RFR_PlayerAnimator>();
        // The four speeds step by 3. The top one, 12, equals the MidevikMaxSpeed given to
        // PuffingController below.
        animator.walkSpeed = 3;
        animator.jogSpeed = 6;
        animator.runSpeed = 9;
        animator.sprintSpeed = 12;
        animator.animIsolateTransformEating = chest.transform;

        PlayerSound playerSound = midevik.AddComponent<PlayerSound>();
        // Each Source call adds a child object named after the sound, holding a source with a clip
        // of that name and length, not set to play on awake.
        playerSound.waitingSound = Source(midevik, "Waiting", 1);
        playerSound.movingSound = Source(midevik, "Moving", 1);
        playerSound.rollingSound = Source(midevik, "Rolling", 1);
        playerSound.fallingOverSound = Source(midevik, "FallingOver", 1);
        playerSound.beingDraggedOffSound = Source(midevik, "DraggedOff", 2);
        playerSound.pantingSound = Source(midevik, "Panting", 2);
        playerSound.stumblingSound = Source(midevik, "Stumbling", 1);
        playerSound.bodyslamSound = Source(midevik, "BodySlam", 1);
        playerSound.bargingSound = Source(midevik, "Barging", 1);
        playerSound.beingShovedSound = Source(midevik, "Shoved", 1);
        playerSound.chargingSound = Source(midevik, "Charging", 2);

        BertsHeart heart = midevik.AddComponent<BertsHeart>();
        // The heart and puffing scripts receive the child GameObject holding the source, not the
        // source itself.
        heart.puffingGameObject = Source(midevik, "Puffing", 1.5f).gameObject;
        heart.lowerPitch = 0.9f;
        heart.upperPitch = 1.3f;
        heart.heartDeltaRate = 2;
        heart.puffingThreshold = 60;

        PuffingController puffing = midevik.AddComponent<PuffingController>();
        puffing.breatheInsGameObject = Source(midevik, "BreatheIn", 0.5f).gameObject;
        puffing.breatheOutsGameObject = Source(midevik, "BreatheOut", 0.5f).gameObject;
        puffing.breatheLoop = Source(midevik, "BreatheLoop", 2);
        puffing.Midevik = player;
        puffing.MidevikMinSpeed = 0;
        puffing.MidevikMaxSpeed = 12;
        puffing.BreatheMinPitch = 0.8f;
        puffing.BreatheMaxPitch = 1.4f;

        FootstepEvent footsteps = midevik.AddComponent<FootstepEvent>();
        footsteps.footstepGameObject = Source(midevik, "Footsteps", 0.3f).gameObject;
        // Adds Footstep0 and Footstep1 as two more sources on the Footsteps child, which then
        // carries three sources including the one from Source.
        for (int i = 0; i < 2; i++)
        {
            footsteps.footstepGameObject.AddComponent<AudioSource>().clip = Audio("Footstep" + i, 0.3f);
        }
        // The footstep and breathing scripts read the same CharacterController, so both follow one
        // movement state.
        footsteps.characterController = characterController;
        footsteps.lowerPitch = 0.8f;
        footsteps.upperPitch = 1.2f;
        footsteps.lowerVolume = 0.4f;
        footsteps.upperVolume = 1;

        BreathingSound breathing = midevik.AddComponent<BreathingSound>();
        breathing.breathingAudioGameObject = Source(midevik, "Breath", 0.4f).gameObject;
        breathing.characterController = characterController;
        breathing.lowerPitch = 0.8f;
        breathing.upperPitch = 1.3f;
        breathing.lowerVolume = 0.3f;
        breathing.upperVolume = 1;

        midevik.AddComponent<GroundImpactEvent>().impactSoundGameObject = Source(midevik, "GroundImpact", 0.5f).gameObject;
        midevik.AddComponent<SoundEvent>().audioGameObjects = new GameObject[] { Source(midevik, "Chomp", 0.3f).gameObject, Source(midevik, "Scream", 1).gameObject };

        // Feet effects hang from their own object, which ParticlePositioner keeps at his feet.
        GameObject feet = new GameObject("FeetFX");
        BertsFeetFX feetFX = midevik.AddComponent<BertsFeetFX>();
        feetFX.animation = animation;
        feetFX.player = player;
        feetFX.leftFootSmoke = Particles(feet, "LeftSmoke");
        feetFX.rightFootSmoke = Particles(feet, "RightSmoke");
        feetFX.leftFootSparks = Particles(feet, "LeftSparks");
        feetFX.rightFootSparks = Particles(feet, "RightSparks");
        feetFX.smokeSpeed = 50;
        feetFX.sparksSpeed = 80;
        ParticlePositioner positioner = midevik.AddComponent<ParticlePositioner>();
        positioner.particleParent = feet.transform;
        positioner.offset = new Vector3(0, -1, 0);

        // The flame effects follow him through PositionAlign.
        GameObject flames = new GameObject("FlameFX");
        // FlameFX is also a root object; PositionAlign is handed Midevik's transform to follow.
        flames.AddComponent<PositionAlign>().parentTransform = midevik.transform;
        FlameController flame = midevik.AddComponent<FlameController>();
        flame.gotWillPowerFX = Particles(flames, "GotWillPower");
        // The two used-willpower effects are trail renderers on plain children rather than
        // particle systems, and only the first gets a start width.
        flame.usedWillPowerFX = Child(flames, "UsedWillPower").AddComponent<TrailRenderer>();
        flame.usedWillPowerFX.startWidth = 1.5f;
        flame.fallbackUsedWillPowerFX = Child(flames, "FallbackUsedWillPower").AddComponent<TrailRenderer>();
        flame.gotGreedFX = Particles(flames, "GotGreed");
        flame.usedGreedFX = Particles(flames, "UsedGreed");

        midevik.AddComponent<FXEvent>().particleSystem = new ParticleSystem[] { Particles(midevik, "SlamDust") };

        MidevikLookAtFood look = midevik.AddComponent<MidevikLookAtFood>();
        look.BertsHead = head.transform;
        look.BertsChest = chest.transform;
        look.MmmmSound = Source(midevik, "Mmmm", 1);
        // The look-at script gets one source, whose own clip is "Mmmm", and a separate list of two
        // clips lasting 1 s and 1.2 s.
        look.MmmmSounds = new AudioClip[] { Audio("Mmmm0", 1), Audio("Mmmm1", 1.2f) };

        // One body mesh for each weight category, heaviest first.
        BertsMeshManager meshes = midevik.AddComponent<BertsMeshManager>();
        meshes.bertsMeshes = new SkinnedMeshRenderer[WeightCategories];
        for (int i = 0; i < WeightCategories; i++)
        {
            // The children are named Body0 to Body4, in array order.
            meshes.bertsMeshes[i] = Child(midevik, "Body" + i).AddComponent<SkinnedMeshRenderer>();
        }
        GameObject shadow = new GameObject("DropShadow");
        shadow.AddComponent<MeshRenderer>();
        meshes.bertsDropShadow = shadow.AddComponent<RFR_DropShadow>();
        // The drop shadow is a root object that uses Body0, the first mesh, as its shadow caster.
        meshes.bertsDropShadow.shadowCasterRenderer = meshes.bertsMeshes[0];
        return player;
    }

    static RFR_Tiger BuildTiger(int levelId)
    {
        GameObject tigerObject = new GameObject("Tiger");
        RFR_Tiger tiger = tigerObject.AddComponent<RFR_Tiger>();
        // Speed rises 0.1 per level: level 0 gives 5 and level 35 gives 8.5.
        tiger.speed = 5 + 0.1f * levelId;
        tigerObject.AddComponent<RFR_TigerAnimator>();
        Animation animation = tigerObject.AddComponent<Animation>();
        Add(animation, Clip("Tiger_run", 0.8f, WrapMode.Loop));
        Add(animation, Clip("Tiger_idle", 2, WrapMode.Loop));
        AudioSource roar = tigerObject.AddComponent<AudioSource>();
        roar.clip = Audio("Roar", 2);
        roar.playOnAwake = false;
        tigerObject.AddComponent<Roar>();
        // On the first level he is out of sight until the intro runs him in.
        tigerObject.transform.position = new Vector3(levelId == 0 ? 40 : 12, 0, 0);
        // Facing -x, he runs the same way as Midevik. At x 12 he starts behind Midevik, who stands
        // at the origin.
        tigerObject.transform.rotation = Quaternion.LookRotation(Vector3.left);
        return tiger;
    }

    /// <summary>
    /// The shaker and the camera are separate root objects. The controller reaches the shaker only
    /// through its transform.
    /// </summary>
    static RFR_CameraController BuildCamera()
    {
        GameObject shaker = new GameObject("CameraShaker");
        shaker.AddComponent<CameraShakerController>();
        GameObject cameraObject = new GameObject("Camera");
        RFR_CameraController camera = cameraObject.AddComponent<RFR_CameraController>();
        camera.cameraShaker = shaker.transform;
        return camera;
    }

    static void BuildTrack(int levelId)
    {
        // Places three foods at x -25, -55 and -85, each worth 250 calories with an attract radius
        // of 8. Each FoodTrigger points back to its own food.
        for (int i = 0; i < 3; i++)
        {
            RFR_Food food = new GameObject("Food" + i).AddComponent<RFR_Food>();
            food.attractRadius = 8;
            food.calories = 250;
            food.gameObject.AddComponent<MeshRenderer>();
            food.gameObject.AddComponent<FoodTrigger>().food = food;
            food.transform.position = new Vector3(-25 - 30 * i, 0, 0);
        }

        GameObject burger = new GameObject("Burger");
        burger.AddComponent<MeshRenderer>();
        // The returned prefab is discarded, so the spawners below reference the burger object
        // built here.
        Engine.Prefab(burger);
        for (int i = 0; i < 2; i++)
        {
            GameObject fatGuy = new GameObject("FatGuy" + i);
            fatGuy.AddComponent<SkinnedMeshRenderer>();
            fatGuy.AddComponent<RFR_Crowd>().walkSpeed = 1.5f;
            FatGuyFoodSpawner spawner = fatGuy.AddComponent<FatGuyFoodSpawner>();
            spawner.attachTransform = Child(fatGuy, "Hand").transform;
            spawner.food = new FoodAttachData[] { new FoodAttachData { foodPrefab = burger.transform, positionOffset = new Vector3(0, 0.2f, 0) } };
            // The two crowd members stand at x -8 and -20, 10 units to the side, facing +x. Each
            // holds the burger at its Hand child, raised by 0.2.
            fatGuy.transform.position = new Vector3(-8 - 12 * i, 0, 10);
            fatGuy.transform.rotation = Quaternion.LookRotation(Vector3.right);
        }

        GameObject bin = new GameObject("Bin");
        bin.AddComponent<MeshRenderer>();
        bin.AddComponent<BoxCollider>();
        bin.AddComponent<ImpactSound>().soundGameObject = Source(bin, "BinImpact", 0.6f).gameObject;
        bin.transform.position = new Vector3(-40, 0, 0);

        // The message trigger at x -15 comes before the first food. The end trigger sits at -100
        // on level 0 and -170 on level 35.
        Trigger("Message", -15).AddComponent<TriggerMessager>().message = "Tap faster to run faster!";
        // The run grows a little longer with each level.
        Trigger("EndOfLevel", -100 - 2 * levelId).AddComponent<EndOfLevelTrigger>();
    }

    /// <summary>
    /// Builds the win summary. It holds its comments, button textures and messages, plus a distance
    /// meter, a weight meter prefab and a weight-change cutscene prefab. The music and effect
    /// sources are root objects made into prefabs, and the summary keeps the component fetched from
    /// each prefab.
    /// </summary>
    static RFR_LevelSummary BuildLevelSummary(AnimationClip weightChange)
    {
        GameObject summaryObject = new GameObject("LevelSummary");
        RFR_LevelSummary summary = summaryObject.AddComponent<RFR_LevelSummary>();
        summary.music = Prefab<AudioSource>(Source(null, "SummaryMusic", 30).gameObject);
        summary.soundFX = Prefab<AudioSource>(Source(null, "SummarySoundFX", 1).gameObject);
        // The four strings form two comments: "Made it!" with "The tiger goes hungry.", and a
        // second comment with an empty heading.
        summary.levelSummaryComments = Comments(summaryObject, "Made it!", "The tiger goes hungry.", "", "Midevik lives to eat another day.");
        summary.mainMenuTexture = "Button_Menu.png";
        summary.mainMenuHighlightTexture = "Button_Menu_pressed.png";
        summary.retryTexture = "Button_Retry.png";
        summary.retryHighlightTexture = "Button_Retry_pressed.png";
        summary.keepPlayingTexture = "Button_KeepPlaying.png";
        summary.keepPlayingHighlightTexture = "Button_KeepPlaying_pressed.png";
        summary.lightningTexture = "Lightning.png";
        summary.littleLightningTexture = "Lightning_small.png";
        summary.buttonYPos = 0.85f;
        summary.buttonInset = 300;
        summary.scalesYPos = 0.5f;
        summary.unlockedLevelMessage = "New level unlocked.";
        summary.newHighScoreMessage = "New high score.";
        summary.unlockedComicMessage = "New comic unlocked.";
        summary.unlockedChapterMessage = "New chapter unlocked.";
        summary.midevikLostWeightMessages = new string[] { "Midevik is looking trimmer." };
        summary.midevikGainedWeightMessages = new string[] { "Midevik has piled on the pounds." };
        // Every StarBurstPrefab call builds a new object and prefab, so the summary, each meter
        // and each small star get separate star bursts.
        summary.starBurst = StarBurstPrefab("Lightning.png", "Lightning_small.png");

        DistanceMeter distance = summaryObject.AddComponent<DistanceMeter>();
        distance.progressBarBorderX = 0.2f;
        distance.progressBarBorderY = 0.35f;
        distance.progressBarXOffset = 20;
        distance.progressBarYOffset = 10;
        distance.progressBarLength = 500;
        distance.midevikXOffsetRight = 500;
        distance.midevikYOffset = -40;
        distance.starXOffset = 560;
        distance.textXOffset = 250;
        distance.textYOffset = 60;
        distance.incrementAmount = 0.5f;
        distance.bronzeTexture = "Medal_Bronze.png";
        distance.silverTexture = "Medal_Silver.png";
        distance.goldTexture = "Medal_Gold.png";
        distance.littleBronzeTexture = "Star_Bronze.png";
        distance.littleSilverTexture = "Star_Silver.png";
        distance.littleGoldTexture = "Star_Gold.png";
        distance.distanceMeterFrameTexture = "DistanceMeter_Frame.png";
        distance.distanceMeterBarTexture = "DistanceMeter_Bar.png";
        distance.distanceMeterBackgroundTexture = "DistanceMeter_Background.png";
        distance.midevikTexture = "DistanceMeter_Midevik.png";
        distance.starburst = StarBurstPrefab("Medal_Bronze.png", "Star_Bronze.png");
        distance.littleBronzeStarburst = StarBurstPrefab("Star_Bronze.png", "Star_Bronze.png");
        distance.littleSilverStarburst = StarBurstPrefab("Star_Silver.png", "Star_Silver.png");
        distance.littleGoldStarburst = StarBurstPrefab("Star_Gold.png", "Star_Gold.png");
        distance.meterBling = BlingPrefab();
        summary.distanceMeter = distance;

        // This is the same builder the front end calls, so the summary and front end share the
        // category weights.
        summary.weightMeter = WeightMeterPrefab();

        GameObject cutsceneObject = new GameObject("WeightChangeCutscene");
        WeightChangeCutscene cutscene = cutsceneObject.AddComponent<WeightChangeCutscene>();
        cutscene.distanceFromMidevik = 8;
        cutscene.cameraAngle = new Vector3(-10, 0, 0);
        cutscene.cameraTargetOffset = new Vector3(0, 1, 0);
        cutscene.cameraMoveTime = 1.5f;
        cutscene.pauseBeforePlayingAnimation = 0.5f;
        cutscene.pauseAfterPlayingAnimation = 1;
        cutscene.bertsWeightChangeAnimation = weightChange;
        cutscene.meshChangeAnimEvent = 45;
        cutscene.weightChangeEffectEvent = 40;
        cutscene.audioSource = cutsceneObject.AddComponent<AudioSource>();
        cutscene.audioSource.clip = Audio("WeightChange", 1);
        cutscene.audioSource.playOnAwake = false;
        // The effect is built on a root object because Particles with a null parent leaves it
        // unparented.
        cutscene.weightChangeEffect = Prefab<ParticleSystem>(Particles(null, "WeightChangeEffect").gameObject);
        cutscene.weightChangeEffectPosition = new Vector3(0, 1, 0);
        // The summary keeps the component fetched from the prefab, not the cutscene object built
        // above.
        summary.weightChangeCutscene = Prefab<WeightChangeCutscene>(cutsceneObject);
        return summary;
    }

    // The weight meter prefab: the summary plays it, and the front end and level read the body mesh
    // for a weight from its categories.
    public static WeightMeter WeightMeterPrefab()
    {
        WeightMeter weight = new GameObject("WeightMeter").AddComponent<WeightMeter>();
        weight.weightMeterXpos = 0.2f;
        weight.weightMeterYpos = 0.6f;
        weight.barXOffset = 20;
        weight.barYOffset = 10;
        weight.barXRightOffset = 500;
        weight.weightMeterTexture = "WeightMeter_Frame.png";
        weight.weightMeterBarTexture = "WeightMeter_Bar.png";
        weight.weightMeterBackgroundTexture = "WeightMeter_Background.png";
        weight.counterSpeed = 5;
        // Weights fall from heaviest to lightest, matching the heaviest-first body meshes.
        // Category i uses sprite "LittleMidevik" + i + ".png" and an x offset of 100 × i, so
        // category 4 sits at 400.
        float[] categoryWeights = { 375, 300, 250, 200, 150 };
        weight.weightCategoryInfos = new WeightCategoryInfo[WeightCategories];
        for (int i = 0; i < WeightCategories; i++)
        {
            weight.weightCategoryInfos[i] = new WeightCategoryInfo { weight = categoryWeights[i], spriteTexture = "LittleMidevik" + i + ".png", xOffset = 100 * i };
        }
        weight.starBurst = StarBurstPrefab("Star_Gold.png", "Star_Gold.png");
        weight.meterBling = BlingPrefab();
        return Prefab<WeightMeter>(weight.gameObject);
    }

    /// <summary>
    /// The lose music source and the LevelSummaryComments stay on the lose object; neither is
    /// assigned to a LoseSummary field.
    /// </summary>
    static LoseSummary BuildLoseSummary()
    {
        GameObject loseObject = new GameObject("LoseSummary");
        AudioSource music = loseObject.AddComponent<AudioSource>();
        music.clip = Audio("LoseMusic", 30);
        music.playOnAwake = false;
        Comments(loseObject, "Caught!", "Tiger food.", "", "Should have tapped faster.");
        LoseSummary lose = loseObject.AddComponent<LoseSummary>();
        lose.buttonsYPos = 0.75f;
        lose.buttonsXOffset = 0.15f;
        lose.musicFadeTime = 1;
        return lose;
    }

    static StarBurst StarBurstPrefab(string largeTexture, string smallTexture)
    {
        StarBurst burst = new GameObject("StarBurst").AddComponent<StarBurst>();
        burst.defaultLargeStarTexture = largeTexture;
        burst.defaultSmallStarTexture = smallTexture;
        burst.starRevealVolume = 1;
        burst.starRevealAudio = Audio("StarReveal", 1);
        burst.starBurstVolume = 1;
        burst.starBurstAudio = Audio("StarBurst", 1);
        return Prefab<StarBurst>(burst.gameObject);
    }

    static MeterBling BlingPrefab()
    {
        MeterBling bling = new GameObject("MeterBling").AddComponent<MeterBling>();
        // The bling clip lasts 0.1 s, the shortest clip built here.
        bling.audioClip = Audio("Bling", 0.1f);
        return Prefab<MeterBling>(bling.gameObject);
    }

    // Comments in heading, text pairs.
    static LevelSummaryComments Comments(GameObject owner, params string[] pairs)
    {
        LevelSummaryComments comments = owner.AddComponent<LevelSummaryComments>();
        // Integer division drops a trailing odd string: five strings give two comments.
        comments.comments = new Comment[pairs.Length / 2];
        for (int i = 0; i < comments.comments.Length; i++)
        {
            comments.comments[i] = new Comment { heading = pairs[2 * i], comment = pairs[2 * i + 1] };
        }
        // Every call gets this same single easy-mode comment, whatever pairs are passed.
        comments.easyModeComments = new Comment[] { new Comment { heading = "", comment = "Easy does it." } };
        return comments;
    }

    static GameObject Trigger(string name, float x)
    {
        GameObject trigger = new GameObject(name);
        BoxCollider box = trigger.AddComponent<BoxCollider>();
        // The box is 1 unit thin along the track's x axis, 10 high and 50 deep, and it is a
        // trigger rather than a solid collider.
        box.size = new Vector3(1, 10, 50);
        box.isTrigger = true;
        trigger.transform.position = new Vector3(x, 0, 0);
        return trigger;
    }

    /// <summary>
    /// A null parent leaves the child at the scene root; the summary prefabs rely on this.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        if (parent != null)
        {
            child.transform.parent = parent.transform;
        }
        return child;
    }

    static AudioSource Source(GameObject parent, string name, float length)
    {
        AudioSource source = Child(parent, name).AddComponent<AudioSource>();
        source.clip = Audio(name, length);
        source.playOnAwake = false;
        return source;
    }

    static AudioClip Audio(string name, float length)
    {
        AudioClip clip = new AudioClip();
        clip.name = name;
        clip.length = length;
        return clip;
    }

    static ParticleSystem Particles(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Returns the T found on the object Engine.Prefab returns, not on the object passed in.
    /// </summary>
    static T Prefab<T>(GameObject go) where T : Component
    {
        return Engine.Prefab(go).GetComponent<T>();
    }

    /// <summary>
    /// Events are added in the order given, with times in seconds within the clip's length.
    /// </summary>
    static AnimationClip Clip(string name, float length, WrapMode wrapMode, params AnimationEvent[] events)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        clip.wrapMode = wrapMode;
        foreach (AnimationEvent animationEvent in events)
        {
            clip.AddEvent(animationEvent);
        }
        return clip;
    }

    static void Add(Animation animation, AnimationClip clip)
    {
        // The clip is registered under its own name, so that name must be unique within each
        // Animation.
        animation.AddClip(clip, clip.name);
    }

    /// <summary>
    /// The parameter defaults to 0, so Footstep and GroundImpact events carry 0.
    /// </summary>
    static AnimationEvent Event(string functionName, float time, int parameter = 0)
    {
        return new AnimationEvent { functionName = functionName, time = time, intParameter = parameter };
    }
}
