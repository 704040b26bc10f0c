/*
 * Drives the game's front-end menus: at start it builds the title letters, main-menu buttons,
 * option toggles, comic buttons and message box, then runs a small state machine that shows and
 * hides them. Each state can have an enter, per-frame and exit delegate stored in arrays indexed
 * by the state enum. GotoState, PushState and PopState only record a desired state, and Update
 * applies it after the current state's per-frame method has run, calling exit and then enter. A
 * stack of states lets the back button and Escape return along the path the player came. Button
 * and event handlers request these transitions, write settings to the game manager's save data, or
 * load a level by scene index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Start must run before Update, because Update scales the title sprites and reads the delegate
/// tables that Start creates.
/// </summary>
public class RFR_FrontEnd : MonoBehaviour
{
    /// <summary>
    /// Comic entries are laid out two per row by LayoutComicsButtons, which creates their UI parts.
    /// Each entry's lock state comes from turbo completions or from the saved ending flags.
    /// </summary>
    public ComicButton[] comicButtons;

    public YesNoDialogue yesOrNoDialogue;

    public QualitySelector qualitySelector;

    public string[] credits;

    /// <summary>
    /// Chapter and level button panel. Start initialises it with this component and subscribes to
    /// its four press events, and those events drive the chapter and level states.
    /// </summary>
    public UILevelSelect uiLevelSelect;
    
    /// <summary>
    /// Passed as a percentage to UIRelative.xPercentFrom. It is measured from the left for Play and
    /// the option toggles, and from the right for Options.
    /// </summary>
    public float mainMenuButtonsDistanceFromSide;
    /// <summary>
    /// Percentage from the bottom edge where MoveMainButtonsOn parks the main buttons.
    /// </summary>
    public float mainMenuButtonDistanceFromBottom;
    
    /// <summary>
    /// Fraction of Screen.width for the back button's x, rounded to whole pixels.
    /// </summary>
    public float backButtonX;
    /// <summary>
    /// Fraction of Screen.height for the back button's on-screen y. It is negated when applied, as
    /// every downward offset in this class is.
    /// </summary>
    public float backButtonY;

    /// <summary>
    /// Fraction of Screen.height for the row of title letters.
    /// </summary>
    public float titleHeight;
    /// <summary>
    /// Fraction of Screen.height for the message box centre. The comics caption takes its y from
    /// the box.
    /// </summary>
    public float messageBoxY;

    /// <summary>
    /// Box width as a fraction of Screen.width. messageBoxYSize, by contrast, is a height in
    /// unscaled pixels that gets multiplied by uiScale.
    /// </summary>
    public float messageBoxXSize;
    public int  messageBoxYSize;

    /// <summary>
    /// Horizontal centres of the eleven title letter sprites, each a fraction of Screen.width. The
    /// second t, r, u and n have their own entries.
    /// </summary>
    public float rXPos;
    public float uXPos;
    public float nXPos;
    public float fXPos;
    public float aXPos;
    public float tXPos;
    public float t2XPos;
    public float yXPos;
    public float r2XPos;
    public float u2XPos;
    public float n2XPos;

    /// <summary>
    /// Label beside the easy-mode checkbox. easyModeY is the checkbox row's distance from the top,
    /// as a fraction of Screen.height.
    /// </summary>
    public string easyModeText;
    public float easyModeY;
    public float muteY;
	
    /// <summary>
    /// Registered with Music and played in Start, then deregistered in OnDestroy.
    /// </summary>
    public AudioSource music;

    /// <summary>
    /// wobblePeriod multiplies time inside the sine, so it acts as an angular speed, and
    /// wobbleScale is the peak change in scale. With the defaults, scale swings between 0.95 and
    /// 1.05 roughly every 0.79 seconds (2π / 8).
    /// </summary>
    public float wobblePeriod = 8.0f;
    public float wobbleScale = 0.05f;

    /// <summary>
    /// Pixel offset, scaled by uiScale, added to each comic column's x.
    /// </summary>
    public float comicButtonXOffset;

	/// <summary>
	/// Read once in Start. normal shows the tap-to-start screen, while the two level-select modes
	/// open straight into a level list.
	/// </summary>
	public static FrontEndMode frontEndMode = FrontEndMode.normal;

    /// <summary>
    /// currentState is the state whose delegates run; desiredState is the requested one. When the
    /// two differ a transition is pending, and Update resolves it at the end of the frame. Both
    /// start at the enum's first value, initial.
    /// </summary>
    private state currentState;
    private state desiredState;

    /// <summary>
    /// Chapter index handed to the level panel and used to sum level counts when building a scene
    /// index.
    /// </summary>
    private int currentChapter;

    /// <summary>
    /// Seconds accumulated for the title wobble.
    /// </summary>
    private float _wobbleTime;
    /// <summary>
    /// Off-screen y where the main and back buttons rest when not shown: minus the screen height,
    /// minus the Play button's height.
    /// </summary>
    private float _bottomOfScreen;

    private UITextInstance tapScreenText;

    /// <summary>
    /// Return path for the back button: PushState saves the state it leaves and PopState resumes
    /// it. Start may pre-fill the stack when entering level select directly.
    /// </summary>
    private Stack<state> stateStack = new Stack<state>(5);

    private UITextInstance comicButtonText;

    /// <summary>
    /// Shared font object that creates every text instance on this screen. LayoutButtons makes it,
    /// so later layout steps depend on that call having run.
    /// </summary>
    private UIText messageText;

    private UIButton buttonPlay;
    private UIButton buttonOptions;
    private UIButton buttonStartGame;
    private UIButton buttonBack;
    private UIButton buttonComics;
    private UIButton buttonCredits;
    private UISprite messageBox;

    private UIToggleButton toggleEasyMode;
    private UITextInstance easyModeUIText;

    private UIToggleButton mute;
    private UIToggleButton muteMusic;

    private UISprite r;
    private UISprite u;
    private UISprite n;
    private UISprite f;
    private UISprite a;

    private UISprite t;
    private UISprite t2;
    private UISprite y;
    private UISprite r2;
    private UISprite u2;
    private UISprite n2;

    /// <summary>
    /// Signature for enter, per-frame and exit handlers. Slots left null are skipped.
    /// </summary>
    private delegate void stateMethod();

    /// <summary>
    /// Indexed by (int)state, so the arrays are sized from the enum's length and depend on its
    /// values running from zero without gaps.
    /// </summary>
    private stateMethod[] stateMethods = new stateMethod[Enum.GetValues(typeof(state)).Length];
    private stateMethod[] enterStateMethods = new stateMethod[Enum.GetValues(typeof(state)).Length];
    private stateMethod[] exitStateMethods = new stateMethod[Enum.GetValues(typeof(state)).Length];

    /// <summary>
    /// Copied from UI.instance.scaleFactor in Start and multiplied into every sprite scale and
    /// pixel offset.
    /// </summary>
    private float uiScale;

    // Use this for initialization
    void Start()
    {

        // The game manager is initialised first so its save data is ready for the layout steps
        // that read it.
        if (false == RFR_GameManager.Instance.gameInitialised)
        {
            RFR_GameManager.Instance.InitialiseGame();
        }

        // The scale is read before layout, since every layout method uses it.
        uiScale = UI.instance.scaleFactor;

        // Delegates are registered before any GotoState call below.
        SetupStateMachine();

        // LayoutButtons must come first: it creates messageText, buttonBack and messageBox, which
        // LayoutComicsButtons and LayoutIntroText read.
        LayoutButtons();
        LayoutComicsButtons();

        LayoutTitle();
        LayoutIntroText();

        uiLevelSelect.Initialise(this);
        // The chapter handlers push a level-select state; the level handlers load a scene.
        uiLevelSelect.ChapterButtonPressed += OnChapterButtonPressed;
        uiLevelSelect.ChapterTurboButtonPressed += OnChapterTurboButtonPressed;
        uiLevelSelect.LevelButtonPressed += OnLevelButtonPressed;
        uiLevelSelect.LevelTurboButtonPressed += OnLevelTurboButtonPressed;

        Music.RegisterMusic(music);
        music.Play();

        RFR_LoadManager.Instance.FadeIn();

        // While the yes/no dialogue is open, these handlers replay the exit or enter animations of
        // the options or main-menu screens without changing state.
        yesOrNoDialogue.HideUI += OnHideUI;
        yesOrNoDialogue.ShowUI += OnShowUI;

		switch( frontEndMode )
		{
			case FrontEndMode.normal:
			default:
			break;

			// Rebuild the stack as if the player had gone from the main menu to chapter select, so
			// Back returns through chapter select to the main menu. GotoState succeeds here
			// because current and desired state are both still initial. The first Update then runs
			// InitialExit before entering the level list.
			case FrontEndMode.turboLevelSelect:
            {
                stateStack.Push(state.mainMenu);
				stateStack.Push(state.chapterSelectMenu);
                // Opens the chapter containing the last played level.
                currentChapter = RFR_GameManager.Instance.CurrentChapter(RFR_GameManager.Instance.lastPlayedLevel);
                GotoState(state.levelSelectTurboMenu);
            }
			break;

			case FrontEndMode.levelSelect:
            {
                stateStack.Push(state.mainMenu);
				stateStack.Push(state.chapterSelectMenu);
                currentChapter = RFR_GameManager.Instance.CurrentChapter(RFR_GameManager.Instance.lastPlayedLevel);
                Debug.Log("last played level is " + RFR_GameManager.Instance.lastPlayedLevel.ToString());
                GotoState(state.levelSelectMenu);
            }
			break;

        }

    }

    /// <summary>
    /// Centred prompt at two thirds of the screen height. Initial pulses its alpha and InitialExit
    /// clears it.
    /// </summary>
    void LayoutIntroText()
    {
        messageText.alignMode = UITextAlignMode.Center;

        tapScreenText = messageText.addTextInstance("Tap Screen to Start", Screen.width / 2, Screen.height / 1.5f, uiScale, 5);

    }

    /// <summary>
    /// Creates every button and toggle in its resting state. The main and back buttons sit below
    /// the screen at _bottomOfScreen; the toggles and the message box are transparent and hidden.
    /// The state enter methods later slide or fade them in.
    /// </summary>
    void LayoutButtons()
    {
		messageText = new UIText( UIToolkitManager.instance.uiToolKitMiddleGround, "Hobo_24", "Hobo_24_0.png" );
        // Play Button Easy Mode Button
		float buttonX = UIRelative.xPercentFrom(UIxAnchor.Left, mainMenuButtonsDistanceFromSide);


        buttonPlay = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Play.png", "Button_Play_pressed.png");
        buttonPlay.onTouchUpInside += OnTouchUpInsidePlayButton;
        buttonPlay.centerize();
        buttonPlay.localScale = new Vector3(uiScale, uiScale, uiScale);
        // Computed once from the Play button's height and reused by every slide-off animation.
        _bottomOfScreen = -Screen.height - buttonPlay.height;

        buttonPlay.localPosition = new Vector3(buttonX, _bottomOfScreen, 10);

        // Distance of the easy-mode row from the top in pixels. The mute and music toggles are
        // stacked from it.
        float yPos = Mathf.Round(Screen.height * easyModeY);

        toggleEasyMode = UIToggleButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Checkbox_Frame.png", "Checkbox_Tick.png", "Checkbox_Highlighted.png");
        toggleEasyMode.centerize();
        toggleEasyMode.localScale = new Vector3(uiScale, uiScale, uiScale);
        toggleEasyMode.localPosition = new Vector3(buttonX, -yPos, 0);
        toggleEasyMode.color = UnityExtensions.Transparent(Color.white);
        toggleEasyMode.hidden = true;
        // Toggles start from the saved settings, and their handlers apply any change.
        toggleEasyMode.selected = RFR_GameManager.Instance.gameSaveData.isEasyModeOn;
        toggleEasyMode.onToggle += OnEasyModePressed;

        messageText.verticalAlignMode = UITextVerticalAlignMode.Middle;
        // The label sits to the right of the checkbox by two thirds of its width, scaled.
        easyModeUIText = messageText.addTextInstance(easyModeText, buttonX + ((toggleEasyMode.width / 1.5f) * uiScale), yPos, uiScale);
        easyModeUIText.setColorForAllLetters(UnityExtensions.Transparent(Color.white));
        easyModeUIText.hidden = true;

        // Each following toggle is placed one scaled checkbox height nearer the top, so the music
        // toggle ends two heights above the easy-mode row.
        yPos -= toggleEasyMode.height * uiScale;

        mute = UIToggleButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Audio.png", "Button_Mute.png", "Button_Audio_pressed.png");
        mute.centerize();
        mute.localScale = new Vector3(uiScale, uiScale, uiScale);
        mute.localPosition = new Vector3(buttonX, -yPos, 0);
        mute.color = UnityExtensions.Transparent(Color.white);
        mute.hidden = true;
        mute.selected = RFR_GameManager.Instance.gameSaveData.isSoundFXMute;
        mute.onToggle += OnMutePressed;

        yPos -= toggleEasyMode.height * uiScale;
        
        muteMusic = UIToggleButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Music.png", "Button_Music_mute.png", "Button_Music_pressed.png");
        muteMusic.centerize();
        muteMusic.localScale = new Vector3(uiScale, uiScale, uiScale);
        muteMusic.localPosition = new Vector3(buttonX, -yPos, 0);
        muteMusic.color = UnityExtensions.Transparent(Color.white);
        muteMusic.hidden = true;
        muteMusic.selected = RFR_GameManager.Instance.gameSaveData.isMusicMute;
        muteMusic.onToggle += OnMuteMusicPressed;

        // Options Button
		buttonX = UIRelative.xPercentFrom(UIxAnchor.Right, mainMenuButtonsDistanceFromSide);

        buttonOptions = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Options.png", "Button_Options_pressed.png");
        buttonOptions.onTouchUpInside += OnTouchUpInsideOptionsButton;
        buttonOptions.centerize();
        buttonOptions.localScale = new Vector3(uiScale, uiScale, uiScale);
        buttonOptions.localPosition = new Vector3(buttonX, _bottomOfScreen, 10);


        //  Comics
        buttonX -= buttonOptions.width * uiScale;

        buttonComics = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Comics.png", "Button_Comics_pressed.png");
        buttonComics.centerize();
        buttonComics.localScale = new Vector3(uiScale, uiScale, uiScale);
        buttonComics.localPosition = new Vector3(buttonX, _bottomOfScreen, 0);
        buttonComics.onTouchUpInside += OnTouchUpInsideComicsButton;

        buttonX -= buttonComics.width * uiScale;

        buttonCredits = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Credits.png", "Button_Credits_pressed.png");
        buttonCredits.centerize();
        buttonCredits.localScale = new Vector3(uiScale, uiScale, uiScale);
        buttonCredits.localPosition = new Vector3(buttonX, _bottomOfScreen, 0);
        buttonCredits.onTouchUpInside += OnTouchUpInsideCreditsButton;

        // Back button
        buttonX = Mathf.Round(Screen.width * backButtonX);

        buttonBack = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Back.png", "Button_Back_pressed.png");
        buttonBack.centerize();
        buttonBack.localScale = new Vector3(uiScale, uiScale, uiScale);
        buttonBack.onTouchUpInside += OnTouchUpInsideBackButton;
        buttonBack.localPosition = new Vector3(buttonX, _bottomOfScreen, 10);


        // The message box is centred horizontally at messageBoxY of the height. It is sized from
        // the screen width and a scaled pixel height, and stays transparent and hidden until a
        // menu fades it in.
        int msgBoxYPos = Mathf.RoundToInt(Screen.height * messageBoxY);

        // Message box
        messageBox = UIToolkitManager.instance.uiToolKitBackground.addSprite("MessageBox.png", 0, 0, 0);

        messageBox.centerize();
        messageBox.localPosition = new Vector3(Screen.width / 2, -msgBoxYPos, 0);

        messageBox.setSize(Mathf.Round(messageBoxXSize * Screen.width), Mathf.Round(messageBoxYSize * uiScale));
        messageBox.color = UnityExtensions.Transparent(Color.white);
        messageBox.hidden = true;
    }

    /// <summary>
    /// Locks each comic from the number of turbo-completed levels and publishes the thresholds to
    /// the game manager. It then builds a button, label, icon and turbo sprite per comic, all
    /// transparent and hidden until ComicsEnter.
    /// </summary>
    void LayoutComicsButtons()
    {

        // The caption starts at the back button's right edge and the message box's y.
        int xPos = Mathf.RoundToInt(buttonBack.localPosition.x + (buttonBack.width * uiScale * 0.5f));
        int yPos = Mathf.RoundToInt(messageBox.localPosition.y);

        comicButtonText = messageText.addTextInstance("The President's Story", xPos, -yPos,uiScale);
        comicButtonText.color = UnityExtensions.Transparent(Color.white);
        comicButtonText.hidden = true;

        // lock thin and  fat - apologies for the magic numbers
        int turboLevels = 0;
        // Counts levels finished in turbo mode. A comic unlocks once the count reaches its
        // turboLevelsToUnlock; for example, 4 completions unlock thresholds 0 through 4.
        foreach (var level in RFR_GameManager.Instance.gameSaveData.levelDatas)
        {
            if (level.isCompletedInTurboMode)
            {
                turboLevels++;
            }
        }
        
        foreach (var comicButton in comicButtons)
        {
            if (turboLevels >= comicButton.turboLevelsToUnlock)
            {
                comicButton.IsLocked = false;
            }
            else
            {
                comicButton.IsLocked = true;
            }
            // The two ending comics ignore the turbo count and follow the saved ending flags
            // instead.
            if (comicButton.levelName == "OutroThin")
            {
                comicButton.IsLocked = !RFR_GameManager.Instance.gameSaveData.isThinEndingUnlocked;
            }
            else if (comicButton.levelName == "OutroFat")
            {
                comicButton.IsLocked = !RFR_GameManager.Instance.gameSaveData.isFatEndingUnlocked;
            }
        }

        xPos = 0;
        yPos = 0;

        // Thresholds array in comicButtons order, filled in the loop below.
        RFR_GameManager.Instance.ComicUnlockAmounts = new int[comicButtons.Length];

        int i = 0;
        // Two comics per row, with comicButtons.Length / 2 rows using integer division. i walks
        // the array row by row, left column then right.
        for (int row = 0; row < comicButtons.Length / 2; row++)
        {
            // Rows start at quarter-screen steps from the top. With Screen.height at 800 (integer
            // division gives 200), rows 0, 1 and 2 sit at 200, 400 and 600 before Mathfx.Lerp
            // blends each with half the screen height using 0.2.
            yPos = Mathf.RoundToInt((Screen.height / 4) * (row + 1));
            yPos = Mathf.RoundToInt(Mathfx.Lerp(yPos, 0.5f * Screen.height, 0.2f));
            for (int column = 0; column < 2; column++)
            {
                RFR_GameManager.Instance.ComicUnlockAmounts[i] =
    comicButtons[i].turboLevelsToUnlock;

                // Columns start at 0 and at half the screen width, both shifted by the scaled
                // offset.
                xPos = (int)((column * Screen.width / 2) + (comicButtonXOffset * uiScale));

                comicButtons[i].uiButton =
                    UIButton.create(
                        UIToolkitManager.instance.uiToolKitMiddleGround,
                        "LevelSelectButtonSmall.png",
                        "LevelSelectButtonSmall_pressed.png");

                comicButtons[i].uiButton.centerize();
                comicButtons[i].uiButton.localScale = new Vector3(uiScale, uiScale, uiScale);
                comicButtons[i].uiButton.localPosition = new Vector3(xPos, -yPos);
                comicButtons[i].uiButton.onTouchUpInside += comicButtons[i].OnComicButtonPressed;
                comicButtons[i].uiButton.color = UnityExtensions.Transparent(Color.white);
                comicButtons[i].uiButton.hidden = true;

                string spriteName = "ComicIcon.png";
                string text = comicButtons[i].description;
                // Locked comics show a lock icon and the required turbo count instead of the
                // description; a threshold of 12 shows "12 x".
                if (comicButtons[i].IsLocked)
                {
                    spriteName = "LevelLockedSmall.png";
                    text = comicButtons[i].turboLevelsToUnlock.ToString() + " x";
                }

                comicButtons[i].uiTextInstance = messageText.addTextInstance(
                    text,
                    0,
                    0,
                    uiScale * 0.75f,
                    0);
                // The label is placed half a scaled button width to the right of the button's x.
                comicButtons[i].uiTextInstance.localPosition = new Vector3(xPos + ((comicButtons[i].uiButton.width / 2f) * uiScale), -yPos);
                comicButtons[i].uiTextInstance.setColorForAllLetters(UnityExtensions.Transparent(Color.white));
                comicButtons[i].uiTextInstance.hidden = true;

                comicButtons[i].uiLockedSprite =
                    UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(spriteName, xPos, yPos, 0, true);
                comicButtons[i].uiLockedSprite.localScale = new Vector3(uiScale, uiScale, uiScale);
                comicButtons[i].uiLockedSprite.color = UnityExtensions.Transparent(Color.white);
                comicButtons[i].uiLockedSprite.hidden = true;

                comicButtons[i].turboSprite =
    UIToolkitManager.instance.uiToolKitMiddleGround.addSprite("TurboIcon.png", (int) (xPos + 150*uiScale), yPos, 0, true);
                comicButtons[i].turboSprite.localScale = new Vector3(uiScale, uiScale, uiScale);
                comicButtons[i].turboSprite.color = UnityExtensions.Transparent(Color.white);
                comicButtons[i].turboSprite.hidden = true;

                // Locked comics cannot be pressed. turboSprite is unhidden here, but its colour is
                // still transparent, so it only appears when ComicsEnter fades it in.
                if (comicButtons[i].IsLocked)
                {
                    comicButtons[i].uiButton.disabled = true;
                    comicButtons[i].turboSprite.hidden = false;
                }

                i++;
            }
        }
    }

    /// <summary>
    /// Places the eleven title letters in one row at titleHeight, each x a fraction of the width
    /// rounded to pixels. Repeated letters reuse the same image. Update rescales them every frame.
    /// </summary>
    void LayoutTitle()
    {
        int iTitleHeight = Mathf.RoundToInt(titleHeight * Screen.height);

        int iRXpos = Mathf.RoundToInt(rXPos * Screen.width);

        r = UIToolkitManager.instance.uiToolKitBackground.addSprite("R.png", iRXpos, iTitleHeight, 0, true);

        int iUXpos = Mathf.RoundToInt(uXPos * Screen.width);

        u = UIToolkitManager.instance.uiToolKitBackground.addSprite("u.png", iUXpos, iTitleHeight, 0, true);

        int iNXpos = Mathf.RoundToInt(nXPos * Screen.width);

        n = UIToolkitManager.instance.uiToolKitBackground.addSprite("n.png", iNXpos, iTitleHeight, 0, true);

        int iFXpos = Mathf.RoundToInt(fXPos * Screen.width);

        f = UIToolkitManager.instance.uiToolKitBackground.addSprite("F.png", iFXpos, iTitleHeight, 0, true);

        int iAXpos = Mathf.RoundToInt(aXPos * Screen.width);

        a = UIToolkitManager.instance.uiToolKitBackground.addSprite("a.png", iAXpos, iTitleHeight, 0, true);

        int iTXpos = Mathf.RoundToInt(tXPos * Screen.width);

        t = UIToolkitManager.instance.uiToolKitBackground.addSprite("t.png", iTXpos, iTitleHeight, 0, true);

        int iT2Xpos = Mathf.RoundToInt(t2XPos * Screen.width);

        t2 = UIToolkitManager.instance.uiToolKitBackground.addSprite("t.png", iT2Xpos, iTitleHeight, 0, true);

        int iYXpos = Mathf.RoundToInt(yXPos * Screen.width);

        y = UIToolkitManager.instance.uiToolKitBackground.addSprite("y.png", iYXpos, iTitleHeight, 0, true);

        int iR2Xpos = Mathf.RoundToInt(r2XPos * Screen.width);

        r2 = UIToolkitManager.instance.uiToolKitBackground.addSprite("R.png", iR2Xpos, iTitleHeight, 0, true);

        int iU2Xpos = Mathf.RoundToInt(u2XPos * Screen.width);

        u2 = UIToolkitManager.instance.uiToolKitBackground.addSprite("u.png", iU2Xpos, iTitleHeight, 0, true);

        int iN2Xpos = Mathf.RoundToInt(n2XPos * Screen.width);

        n2 = UIToolkitManager.instance.uiToolKitBackground.addSprite("n.png", iN2Xpos, iTitleHeight, 0, true);

        r.centerize();
        u.centerize();
        n.centerize();
        f.centerize();
        a.centerize();
        t.centerize();
        t2.centerize();
        y.centerize();
        r2.centerize();
        u2.centerize();
        n2.centerize();
    }

    // Update is called once per frame
    void Update()
    {
        _wobbleTime += Time.deltaTime;

        // Each letter's scale is 1 plus wobbleScale times a sine, with the y sine offset by 0.4
        // seconds from x so the letters squash and stretch. At _wobbleTime 0 with the defaults,
        // r's x scale is 1 and its y scale is 1 + 0.05 × sin(3.2), about 0.997.
        float r_Xscale = Mathf.Sin(_wobbleTime * wobblePeriod) * wobbleScale + 1;
        float r_Yscale = Mathf.Sin((_wobbleTime + 0.4f) * wobblePeriod) * wobbleScale + 1;

        float u_Xscale = Mathf.Sin((_wobbleTime + 0.1f) * wobblePeriod) * wobbleScale + 1;
        float u_Yscale = Mathf.Sin((_wobbleTime + 0.5f) * wobblePeriod) * wobbleScale + 1;

        float n_Xscale = Mathf.Sin((_wobbleTime + 0.2f) * wobblePeriod) * wobbleScale + 1;
        float n_Yscale = Mathf.Sin((_wobbleTime + 0.6f) * wobblePeriod) * wobbleScale + 1;

        float f_Xscale = Mathf.Sin((_wobbleTime + 0.3f) * wobblePeriod) * wobbleScale + 1;
        float f_Yscale = Mathf.Sin((_wobbleTime + 0.7f) * wobblePeriod) * wobbleScale + 1;

        // Four phase pairs cycle across the eleven letters: r, a and r2 share the first; u, t and
        // u2 the second; n, t2 and n2 the third; f and y the fourth. All are multiplied by
        // uiScale.
        r.localScale = new Vector3(r_Xscale * uiScale, r_Yscale * uiScale, 1);
        u.localScale = new Vector3(u_Xscale * uiScale, u_Yscale * uiScale, 1);
        n.localScale = new Vector3(n_Xscale * uiScale, n_Yscale * uiScale, 1);
        f.localScale = new Vector3(f_Xscale * uiScale, f_Yscale * uiScale, 1);
        a.localScale = new Vector3(r_Xscale * uiScale, r_Yscale * uiScale, 1);
        t.localScale = new Vector3(u_Xscale * uiScale, u_Yscale * uiScale, 1);
        t2.localScale = new Vector3(n_Xscale * uiScale, n_Yscale * uiScale, 1);
        y.localScale = new Vector3(f_Xscale * uiScale, f_Yscale * uiScale, 1);
        r2.localScale = new Vector3(r_Xscale * uiScale, r_Yscale * uiScale, 1);
        u2.localScale = new Vector3(u_Xscale * uiScale, u_Yscale * uiScale, 1);
        n2.localScale = new Vector3(n_Xscale * uiScale, n_Yscale * uiScale, 1);

        // The current state's per-frame method runs first, so any transition it requests is
        // applied at the end of this same frame.
        if (stateMethods[(int) currentState] != null)
        {
            stateMethods[(int)currentState]();
        }

        // At most one transition is applied per frame.
        if (currentState != desiredState)
        {
            ChangeState(desiredState);
        }
    }

    #region states

    #region initial
    /// <summary>
    /// Pulses the prompt's alpha between 0 and 1 with a period of about 2.1 seconds (2π / 3). A
    /// Fire1 press moves to the main menu, and Escape asks whether to quit.
    /// </summary>
    private void Initial()
    {
        float alpha = (Mathf.Sin(Time.time * 3.0f) + 1) / 2;
        tapScreenText.setColorForAllLetters(
            new Color(1, 1, 1, alpha));

        if (Input.GetButtonDown("Fire1"))
        {
            GotoState(state.mainMenu);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            yesOrNoDialogue.AskQuestion(
                "Are you sure you want to quit?",
                QuitGame,
                null);
        }
    }

    /// <summary>
    /// Clears the prompt's text. Nothing adds it back, so it does not return after this state is
    /// left.
    /// </summary>
    private void InitialExit()
    {
        tapScreenText.clear();
    }
    #endregion

    #region mainMenu
    /// <summary>
    /// Also rerun by OnShowUI when the dialogue closes over the main menu.
    /// </summary>
    private void MainMenuEnter()
    {
        StartCoroutine(MoveMainButtonsOn());
    }

    /// <summary>
    /// Each button slides for 0.35 s to the same height above the bottom, keeping its own x. Each
    /// starts 0.05 s after the previous one.
    /// </summary>
    IEnumerator MoveMainButtonsOn()
    {
        float yPos = UIRelative.yPercentFrom(UIyAnchor.Bottom, mainMenuButtonDistanceFromBottom);
        float xPos = buttonPlay.localPosition.x;

        buttonPlay.
            positionTo(0.35f, new Vector3(xPos, -yPos, 10), Easing.Circular.easeOut);

        yield return new WaitForSeconds(0.05f);

        xPos = buttonOptions.localPosition.x;
        buttonOptions.
            positionTo(0.35f, new Vector3(xPos, -yPos, 10), Easing.Circular.easeOut);

        yield return new WaitForSeconds(0.05f);

        xPos = buttonComics.localPosition.x;
        buttonComics.
            positionTo(0.35f, new Vector3(xPos, -yPos, 0), Easing.Circular.easeOut);

        yield return new WaitForSeconds(0.05f);

        xPos = buttonCredits.localPosition.x;
        buttonCredits.
            positionTo(0.35f, new Vector3(xPos, -yPos, 0), Easing.Circular.easeOut);
    }

    void MainMenu()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            yesOrNoDialogue.AskQuestion(
                "Are you sure you want to quit?",
                QuitGame,
                null);
        }
    }

    /// <summary>
    /// Also called by OnHideUI, which slides the buttons away without leaving the state.
    /// </summary>
    void MainMenuExit()
    {
        StartCoroutine(MoveMainButtonsOff());
    }

    /// <summary>
    /// Mirrors MoveMainButtonsOn, sending each button back to _bottomOfScreen with the same
    /// stagger.
    /// </summary>
    IEnumerator MoveMainButtonsOff()
    {
        float xPos = buttonPlay.localPosition.x;
        buttonPlay.
            positionTo(0.35f, new Vector3(xPos, _bottomOfScreen, 10), Easing.Circular.easeOut);

        yield return new WaitForSeconds(0.05f);

        xPos = buttonOptions.localPosition.x;
        buttonOptions.
            positionTo(0.35f, new Vector3(xPos, _bottomOfScreen, 10), Easing.Circular.easeOut);

        yield return new WaitForSeconds(0.05f);

        xPos = buttonComics.localPosition.x;
        buttonComics.
            positionTo(0.35f, new Vector3(xPos, _bottomOfScreen, 10), Easing.Circular.easeOut);

        yield return new WaitForSeconds(0.05f);

        xPos = buttonCredits.localPosition.x;
        buttonCredits.
            positionTo(0.35f, new Vector3(xPos, _bottomOfScreen, 10), Easing.Circular.easeOut);
    }
    #endregion
    #region LevelSelectMenu

    /// <summary>
    /// Shows the chosen chapter's level buttons, snaps the back button to its on-screen spot rather
    /// than sliding it, and makes the message box opaque at once. This also puts them in place when
    /// Start jumps here directly.
    /// </summary>
    private void LevelSelectMenuEnter()
    {
        uiLevelSelect.ShowLevelButtons(currentChapter);

        buttonBack.hidden = false;
        buttonBack.disabled = false;

        float xPos = buttonBack.localPosition.x;
        float yPos = Mathf.Round(Screen.height * backButtonY);

        buttonBack.localPosition = new Vector3(xPos, -yPos, 0);

        messageBox.hidden = false;
        messageBox.color = UnityEngine.Color.white;
    }

    /// <summary>
    /// Escape behaves like the back button.
    /// </summary>
    void LevelSelect()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnTouchUpInsideBackButton(null);
        }
    }

    /// <summary>
    /// Hides only this chapter's buttons; the back button and box stay for the chapter screen that
    /// Back returns to.
    /// </summary>
    void LevelSelectMenuExit()
    {
        uiLevelSelect.HideLevelButtons(currentChapter);
    }

    #endregion

    #region LevelTurboSelectMenu
    
    /// <summary>
    /// Turbo counterpart of LevelSelectMenuEnter, showing the chapter's turbo level buttons.
    /// </summary>
    private void LevelTurboSelectMenuEnter()
    {
        uiLevelSelect.ShowLevelTurboButtons(currentChapter);

        buttonBack.hidden = false;

        float xPos = buttonBack.localPosition.x;
        float yPos = Mathf.Round(Screen.height * backButtonY);

        buttonBack.localPosition = new Vector3(xPos, -yPos, 0);

        messageBox.hidden = false;
        messageBox.color = UnityEngine.Color.white;
    }

    void LevelTurboSelectMenu()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnTouchUpInsideBackButton(null);
        }
    }

    void LevelTurboSelectMenuExit()
    {
        uiLevelSelect.HideTurboLevelButtons(currentChapter);
    }

    #endregion

    #region ChapterSelectMenu
    /// <summary>
    /// Shows the chapter buttons, slides the back button in and fades the message box in over 0.35
    /// s. When returning from a level list these are already at their targets.
    /// </summary>
    private void ChapterSelectEnter()
    {
        uiLevelSelect.ShowChapterButtons();

        buttonBack.hidden = false;
        float xPos = buttonBack.localPosition.x;
        float yPos = Mathf.Round(Screen.height * backButtonY);

        buttonBack.positionTo(0.35f, new Vector3(xPos, -yPos, 0), Easing.Circular.easeIn);

        messageBox.hidden = false;
        messageBox.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeIn);
    }

    void ChapterSelect()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnTouchUpInsideBackButton(null);
        }
    }

    void ChapterSelectExit()
    {
        StartCoroutine(MoveChapterSelectButtonsOff());
    }

    /// <summary>
    /// Hides the chapter buttons. The back button and box are removed only when heading to the main
    /// menu, because a level list reuses both. desiredState holds the destination here, since
    /// ChangeState is called with it.
    /// </summary>
    IEnumerator MoveChapterSelectButtonsOff()
    {

        uiLevelSelect.HideChapterButtons();

        if (desiredState == state.mainMenu)
        {
            float xPos = buttonBack.localPosition.x;
            float yPos = _bottomOfScreen;

            buttonBack.positionTo(0.35f, new Vector3(xPos, yPos, 0), Easing.Circular.easeIn);

            messageBox.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeIn);
            // Waits out the fade before hiding, so the box does not vanish mid-fade.
            yield return new WaitForSeconds(0.35f);

            messageBox.hidden = true;
        }

        yield return null;
    }

    #endregion

    #region Options
    /// <summary>
    /// Slides the back button in, fades in the sound, music and easy-mode controls over 0.35 s, and
    /// shows the quality selector. Also rerun by OnShowUI.
    /// </summary>
    private void OptionEnter()
    {
        buttonBack.hidden = false;

        float xPos = buttonBack.localPosition.x;
        float yPos = Mathf.Round(Screen.height * backButtonY);

        buttonBack.positionTo(0.35f, new Vector3(xPos, -yPos, 0), Easing.Circular.easeOut);

        mute.hidden = false;
        mute.colorTo(0.35f, Color.white, Easing.Circular.easeInOut);

        muteMusic.hidden = false;
        muteMusic.colorTo(0.35f, Color.white, Easing.Circular.easeInOut);

        toggleEasyMode.hidden = false;
        toggleEasyMode.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);

        easyModeUIText.hidden = false;
        easyModeUIText.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);

        qualitySelector.Show();
    }

    void Option()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnTouchUpInsideBackButton(null);
        }
    }

    void OptionExit()
    {
        // The quality selector hides at once; everything else fades out first.
        qualitySelector.Hide();
        StartCoroutine(OptionExitCo());
    }

    IEnumerator OptionExitCo()
    {
        float xPos = buttonBack.localPosition.x;
        float yPos = _bottomOfScreen;

        buttonBack.positionTo(0.35f, new Vector3(xPos, yPos, 0), Easing.Circular.easeIn);

        mute.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
        muteMusic.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);

        toggleEasyMode.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
        easyModeUIText.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);

        // Hiding waits until the 0.35 s fades have finished.
        yield return new WaitForSeconds(0.35f);

        buttonBack.hidden = true;
        mute.hidden = true;
        muteMusic.hidden = true;
        toggleEasyMode.hidden = true;
        easyModeUIText.hidden = true;
    }

    #endregion

    #region Comics
    /// <summary>
    /// Shows the back button, message box, caption and each comic's button, icon and label, fading
    /// them in over 0.35 s. Turbo sprites are shown only for locked comics.
    /// </summary>
    private void ComicsEnter()
    {

        buttonBack.hidden = false;

        float xPos = buttonBack.localPosition.x;
        float yPos = Mathf.Round(Screen.height * backButtonY);
        buttonBack.positionTo(0.35f, new Vector3(xPos, -yPos, 0), Easing.Circular.easeOut);

        messageBox.hidden = false;
        messageBox.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);

        comicButtonText.hidden = false;
        comicButtonText.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);

        foreach (var comicButton in comicButtons)
        {
            comicButton.uiButton.hidden = false;
            comicButton.uiLockedSprite.hidden = false;
            comicButton.uiTextInstance.hidden = false;
            buttonBack.hidden = false;

            comicButton.uiButton.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);
            comicButton.uiLockedSprite.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);
            comicButton.uiTextInstance.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);

            buttonBack.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);

            if (comicButton.IsLocked)
            {
                comicButton.turboSprite.hidden = false;
                comicButton.turboSprite.colorTo(0.35f, UnityEngine.Color.white, Easing.Circular.easeInOut);
            }
        }
    }

    void Comics()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnTouchUpInsideBackButton(null);
        }
    }

    void ComicsExit()
    {
        StartCoroutine(ComicsExitCoroutine());
    }

    /// <summary>
    /// Slides the back button off and fades every comic part out, including the turbo sprites of
    /// unlocked comics, which are already transparent. After 0.35 s it hides them all.
    /// </summary>
    IEnumerator ComicsExitCoroutine()
    {
        float xPos = buttonBack.localPosition.x;
        float yPos = _bottomOfScreen;

        buttonBack.positionTo(0.35f, new Vector3(xPos, yPos, 0), Easing.Circular.easeIn);
        messageBox.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
        comicButtonText.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);

        foreach (var comicButton in comicButtons)
        {
            comicButton.uiButton.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
            comicButton.uiLockedSprite.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
            comicButton.uiTextInstance.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
            comicButton.turboSprite.colorTo(0.35f, UnityExtensions.Transparent(Color.white), Easing.Circular.easeInOut);
        }

        yield return new WaitForSeconds(0.35f);

        messageBox.hidden = true;
        comicButtonText.hidden = true;

        foreach (var comicButton in comicButtons)
        {
            comicButton.uiButton.hidden = true;
            comicButton.uiLockedSprite.hidden = true;
            comicButton.uiTextInstance.hidden = true;
            comicButton.turboSprite.hidden = true;
        }

    }
    #endregion

    #region Credits

    private void CreditsEnter()
    {
    }

    private void CreditsExit()
    {
    }

    #endregion

    #endregion

    #region State Machine Management
    /// <summary>
    /// Fills the three delegate tables. initial has no enter method, and a state without entries
    /// does nothing on entry, per frame or on exit.
    /// </summary>
    private void SetupStateMachine()
    {
        stateMethods[(int)state.initial] = new stateMethod(Initial);
        exitStateMethods[(int)state.initial] = new stateMethod(InitialExit);

        enterStateMethods[(int)state.mainMenu] = new stateMethod(MainMenuEnter);
        stateMethods[(int)state.mainMenu] = new stateMethod(MainMenu);
        exitStateMethods[(int)state.mainMenu] = new stateMethod(MainMenuExit);

        enterStateMethods[(int)state.levelSelectMenu] = new stateMethod(LevelSelectMenuEnter);
        stateMethods[(int)state.levelSelectMenu] = new stateMethod(LevelSelect);

        exitStateMethods[(int)state.levelSelectMenu] = new stateMethod(LevelSelectMenuExit);

        enterStateMethods[(int)state.chapterSelectMenu] = new stateMethod(ChapterSelectEnter);
        stateMethods[(int)state.chapterSelectMenu] = new stateMethod(ChapterSelect);
        exitStateMethods[(int)state.chapterSelectMenu] = new stateMethod(ChapterSelectExit);

        enterStateMethods[(int)state.options] = new stateMethod(OptionEnter);
        stateMethods[(int)state.options] = new stateMethod(Option);
        exitStateMethods[(int)state.options] = new stateMethod(OptionExit);

        enterStateMethods[(int) state.comicsMenu] = new stateMethod(ComicsEnter);
        stateMethods[(int) state.comicsMenu] = new stateMethod(Comics);
        exitStateMethods[(int) state.comicsMenu] = new stateMethod(ComicsExit);

        enterStateMethods[(int) state.levelSelectTurboMenu] = new stateMethod(LevelTurboSelectMenuEnter);
        stateMethods[(int) state.levelSelectTurboMenu] = new stateMethod(LevelTurboSelectMenu);
        exitStateMethods[(int) state.levelSelectTurboMenu] = new stateMethod(LevelTurboSelectMenuExit);
    }

    /// <summary>
    /// Requests a move without saving the current state, so Back does not return to it. It is
    /// ignored while another transition is pending, so the first request before Update applies it
    /// wins.
    /// </summary>
    void GotoState(state newState)
    {
        if (desiredState != currentState)
        {
            return;
        }
        desiredState = newState;
    }

    /// <summary>
    /// Saves the current state on the stack, then requests the new one. The same pending-transition
    /// guard applies.
    /// </summary>
    void PushState(state newState)
    {
        if (desiredState != currentState)
        {
            return;
        }
        stateStack.Push(currentState);
        desiredState = newState;
    }

    /// <summary>
    /// Resumes the last pushed state. Stack.Pop throws InvalidOperationException on an empty stack,
    /// so this relies on every screen with a back action having been reached by PushState or by the
    /// stack built in Start.
    /// </summary>
    void PopState()
    {
        if (desiredState != currentState)
        {
            return;
        }
        desiredState = stateStack.Pop();
    }

    /// <summary>
    /// The old state's exit runs while currentState still names it, and the new state's enter runs
    /// after the switch. Exits that start coroutines keep animating while the next state enters.
    /// </summary>
    void ChangeState(state newState)
    {
        if (exitStateMethods[(int) currentState] != null)
        {
            exitStateMethods[(int)currentState]();
        }
        currentState = newState;
        if (enterStateMethods[(int)currentState] != null)
        {
            enterStateMethods[(int)currentState]();
        }
    }
    

    #endregion

    #region Touch Up methods


    /// <summary>
    /// If the first level is still locked, this loads scene index 2 directly; that is the index the
    /// level formula below gives chapter 0, level 0. Otherwise it opens chapter select.
    /// </summary>
    void OnTouchUpInsidePlayButton(UIButton sender)
    {
        RFR_GameManager.Instance.currentGameMode = GameMode.normal;

        LevelData levelData = RFR_GameManager.Instance.gameSaveData.levelDatas[0];

        if (levelData.medal == Medal.locked)
        {
            UI.instance.playSound(UI.instance.buttonClick);
            RFR_LoadManager.Instance.LoadLevel(2);
        }
        else
        {
            UI.instance.playSound(UI.instance.buttonClick);
            PushState(state.chapterSelectMenu);
        }
    }

    void OnTouchUpInsideOptionsButton(UIButton sender)
    {
        UI.instance.playSound(UI.instance.buttonClick);
        PushState(state.options);
    }

    void OnTouchUpInsideRankingsButton(UIButton sender)
    {
        UI.instance.playSound(UI.instance.buttonClick);
        GameCenterCentre.ShowLeaderboard();
    }
    
    void OnTouchUpInsideComicsButton(UIButton sender)
    {
        UI.instance.playSound(UI.instance.buttonClick);
        PushState(state.comicsMenu);
    }

    /// <summary>
    /// Loads the Credits scene by name, with no click sound and no state change.
    /// </summary>
    void OnTouchUpInsideCreditsButton(UIButton sender)
    {
        RFR_LoadManager.Instance.LoadLevel("Credits");
    }


    /// <summary>
    /// Shared by the back button and by Escape in the submenus, which pass null as sender.
    /// </summary>
    void OnTouchUpInsideBackButton(UIButton sender)
    {
        UI.instance.playSound(UI.instance.buttonClick);
        PopState();
    }

    void OnChapterButtonPressed(int id)
    {
        // The chapter is stored before pushing, because the level-select enter methods read it.
        currentChapter = id;
        PushState(state.levelSelectMenu);
        UI.instance.playSound(UI.instance.buttonClick);
    }
    
    void OnChapterTurboButtonPressed(int id)
    {
        currentChapter = id;
        PushState(state.levelSelectTurboMenu);
        UI.instance.playSound(UI.instance.buttonClick);
    }

    void OnLevelButtonPressed(int id)
    {
        // The chapter's level buttons are disabled before the scene load starts.
        uiLevelSelect.DisableLevelButtons(currentChapter);
        
        UI.instance.playSound(UI.instance.buttonClick);
        // Scene index is the level counts of all earlier chapters, plus id, plus 2. For example,
        // with chapters of 5 and 6 levels, chapter 2 and id 3: 5 + 6 + 3 + 2 = 16.
        int levelIndex = 0;

        for (int i = 0; i < currentChapter; i++)
        {
            levelIndex += uiLevelSelect.uiChapters[i].uiLevel.numberOfLevels;
        }

        levelIndex += id;

        levelIndex += 2; 

        // Cleared here and set in the turbo handler, so the game manager carries the mode into the
        // loaded level.
        RFR_GameManager.Instance.IsTurbo = false;
        RFR_LoadManager.Instance.LoadLevel(levelIndex);
    }
    
    /// <summary>
    /// Same index formula as OnLevelButtonPressed, with the turbo buttons disabled and IsTurbo set.
    /// </summary>
    void OnLevelTurboButtonPressed(int id)
    {
        uiLevelSelect.DisableLevelTurboButtons(currentChapter);

        UI.instance.playSound(UI.instance.buttonClick);
        int levelIndex = 0;

        for (int i = 0; i < currentChapter; i++)
        {
            levelIndex += uiLevelSelect.uiChapters[i].uiLevel.numberOfLevels;
        }

        levelIndex += id;

        levelIndex += 2; 

        RFR_GameManager.Instance.IsTurbo = true;
        RFR_LoadManager.Instance.LoadLevel(levelIndex);
    }

    void OnMutePressed(UIToggleButton sender, bool selected)
    {
        // selected means muted, matching the saved isSoundFXMute that initialised the toggle. The
        // click plays after the change.
        if (selected)
        {
            SoundFX.Mute();
        }
        else
        {
            SoundFX.UnMute();
        }
        UI.instance.playSound(UI.instance.buttonClick);
    }

    void OnMuteMusicPressed(UIToggleButton sender, bool selected)
    {
        // Same mapping for music, with no click sound.
        if (selected)
        {
            Music.Mute();
        }
        else
        {
            Music.UnMute();
        }
    }

    void OnEasyModePressed(UIToggleButton sender, bool selected)
    {
        // Writes straight into the game manager's save data.
        RFR_GameManager.Instance.gameSaveData.isEasyModeOn = selected;
        UI.instance.playSound(UI.instance.buttonClick);
    }

    void OnHideUI()
    {
        // Replays the current screen's exit animation while the dialogue is open, without changing
        // currentState or the stack. Other states are left as they are.
        if (currentState == state.options)
        {
            OptionExit();
        }
        else if (currentState == state.mainMenu)
        {
            MainMenuExit();
        }
    }
    void OnShowUI()
    {
        // Replays the enter animation when the dialogue closes.
        if (currentState == state.options)
        {
            OptionEnter();
        }
        else if (currentState == state.mainMenu)
        {
            MainMenuEnter();
        }
    }

    void QuitGame()
    {
        Application.Quit();
    }

    #endregion

    /// <summary>
    /// Destroys the title letters (each null-checked) and the Play and Options buttons, then
    /// deregisters the music.
    /// </summary>
    void OnDestroy()
    {
        if (r != null)
        {
            r.destroy();
        }
        if (u != null)
        {

            u.destroy();
        }
        if (n != null)
        {

            n.destroy();
        }
        if (f != null)
        {
            f.destroy();
        }
        if (a != null)
        {
            a.destroy();
        }
        if (t != null)
        {
            t.destroy();
        }
        if (t2 != null)
        {
            t2.destroy();
        }
        if (y != null)
        {
            y.destroy();
        }
        if (r2 != null)
        {
            r2.destroy();
        }
        if (u2 != null)
        {
            u2.destroy();
        }
        if (n2 != null)
        {
            n2.destroy();
        }
        buttonPlay.destroy();
        buttonOptions.destroy();
        Music.DeregisterMusic(music);
    }

    /// <summary>
    /// Values index the delegate tables, so they must stay zero-based and without gaps. initial is
    /// the default that both state fields start with.
    /// </summary>
    public enum state
    {
        initial,
        mainMenu,
        options,
        chapterSelectMenu,
        levelSelectMenu,
        levelSelectTurboMenu,
        comicsMenu,
        credits
    }
}
