/*
 * Builds the chapter and level select screens of the front end from serialized layout settings.
 * UILevelSelect.Initialise lays the chapters out evenly across the screen, and each UIChapter sets
 * up its chapter button, its turbo button (placed at an offset from it) and its UILevel. Each
 * button reads the save data once, during Initialise, to decide whether it is locked and what
 * count to show, so later changes appear only after the buttons are built again. Show fades
 * elements in; Hide fades them out and sets them hidden once fadeTime has passed, using a
 * coroutine run on the front end because these classes are not MonoBehaviours. Presses travel back
 * through UILevelSelect, which raises its events.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UIChapterButton {
    public string name;
    public string levelScreenshotTexture;
    
    /// <summary>
    /// Only used as the denominator of the star text, so the display always reads out of 12.
    /// </summary>
    private float numberOfGoldStarsMax = 12.0f;
    
    private UIButton uiButton;
    private UITextInstance nameTextInstance;
    private UITextInstance goldStarsTextInstance;
    private UISprite levelScreenshot;
    private UILevelSelect uiLevelSelect;
    private UISprite goldStar;
    private UISprite padlock;
    /// <summary>
    /// A float so it prints directly in the star text; 5 gold medals give "5/12".
    /// </summary>
    private float numberOfGoldStars;
    private float fadeTime;
    private bool locked;
    [HideInInspector] public int id;
    private float _uiScale;
    
    public void Initialise(int x, int y, UILevelSelect uiLevelSelect, int id) {
        _uiScale = UI.instance.scaleFactor;
        
        this.uiLevelSelect = uiLevelSelect;
        this.id = id;
        
        LevelData[] leveldatas = RFR_GameManager.Instance.gameSaveData.levelDatas;
        
        int chapterOffset = 0;
        for (int i = 0; i < id; i++) {
            // The chapter's first level index is the sum of the earlier chapters' level counts;
            // with 12 levels per chapter, chapter id 2 starts at 24.
            chapterOffset += uiLevelSelect.uiChapters[i].uiLevel.numberOfLevels;
        }
        
        // determine if chapter is locked or not
        if (leveldatas[chapterOffset].medal == Medal.locked) {
            locked = true;
        }

        // determine how many gold stars there are for the chapter
        for ( int i = chapterOffset; i < chapterOffset + 12; i++) {
            if (leveldatas[i].medal == Medal.gold) {
                numberOfGoldStars++;
            }
        }

        fadeTime = uiLevelSelect.fadeTime;
        
        uiButton = UIButton.create(UIToolkitManager.instance.uiToolKitBackground, uiLevelSelect.buttonTexture, uiLevelSelect.buttonPressedTexture, 0, 0); 
        uiButton.centerize();
        uiButton.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        uiButton.localPosition = new Vector3(x, -y, 0);
        uiButton.onTouchUpInside += OnButtonPressed;
        uiButton.color = Color.white.Transparent();
        uiButton.hidden = true;
        // Created hidden, transparent and disabled; a locked chapter stays disabled because Show
        // enables the button only when unlocked.
        uiButton.disabled = true;

        padlock = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(uiLevelSelect.padlockTexture, x, y, 0, true);
    	padlock.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        padlock.hidden = true;
        padlock.color = Color.white.Transparent();

        int xPos = 0;
        
        int yPos = Mathf.RoundToInt(y + uiLevelSelect.screenShotY * _uiScale);
        levelScreenshot = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(levelScreenshotTexture, 0, 0);
        levelScreenshot.centerize();
        levelScreenshot.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        levelScreenshot.localPosition = new Vector3(x, -yPos, 0); 
        levelScreenshot.color = Color.white.Transparent();
        levelScreenshot.hidden = true;
        
        yPos = Mathf.RoundToInt(y + uiLevelSelect.titleY * _uiScale);
        // The alignment is set on the shared UIText before adding, and it also applies to
        // instances added later, including the turbo button's text, which changes only the
        // horizontal mode.
        uiLevelSelect.uiText.alignMode = UITextAlignMode.Center;
        uiLevelSelect.uiText.verticalAlignMode = UITextVerticalAlignMode.Top;
        nameTextInstance = uiLevelSelect.uiText.addTextInstance(name, x, yPos, _uiScale); 
        nameTextInstance.setColorForAllLetters(Color.white.Transparent());
        nameTextInstance.hidden = true;
       
        xPos = Mathf.RoundToInt(x + uiLevelSelect.starX * _uiScale);
        yPos = Mathf.RoundToInt(y + uiLevelSelect.starY * _uiScale);
        goldStar = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(uiLevelSelect.goldStarTexture, xPos, yPos, 0, true); 
        goldStar.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        goldStar.color = Color.white.Transparent();
        goldStar.hidden = true;
        
        xPos = Mathf.RoundToInt(x + uiLevelSelect.starTextX * _uiScale);
        yPos = Mathf.RoundToInt(y + uiLevelSelect.starTextY * _uiScale);
        string starText = numberOfGoldStars + "/" + numberOfGoldStarsMax;
        goldStarsTextInstance = uiLevelSelect.uiText.addTextInstance(starText, xPos, yPos, _uiScale); 
        goldStarsTextInstance.setColorForAllLetters(Color.white.Transparent());
        goldStarsTextInstance.hidden = true;
    }

    public void Hide() {
        uiButton.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        // Disabled at once, while hiding waits for the fade in HideCo, so the button cannot be
        // pressed during the fade-out.
        uiButton.disabled = true; // so the player can't press it. Container needs to be transparent for it to work though.
        levelScreenshot.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        nameTextInstance.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        goldStar.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        goldStarsTextInstance.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        padlock.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        
        // StartCoroutine needs a MonoBehaviour, so the front end runs it.
        uiLevelSelect.frontEnd.StartCoroutine(HideCo());     
    }
    
    private IEnumerator HideCo() {
        yield return new WaitForSeconds(fadeTime);
        uiButton.hidden = true;
        levelScreenshot.hidden = true;
        nameTextInstance.hidden = true;
        goldStar.hidden = true;
        goldStarsTextInstance.hidden = true;
        padlock.hidden = true;
        
    }
    
    /// <summary>
    /// All elements are faded to white, but only the unhidden ones become visible: a locked chapter
    /// shows just its button and padlock, and the button stays disabled.
    /// </summary>
    public void Show() {
        uiButton.hidden = false;
        if (!locked) {
            uiButton.disabled = false; // so the player can press it. Container needs to be transparent for it to work though.
            levelScreenshot.hidden = false;
            nameTextInstance.hidden = false;
            goldStar.hidden = false;
            goldStarsTextInstance.hidden = false;
        } else {
            padlock.hidden = false;
        }
        
        levelScreenshot.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
        uiButton.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
        nameTextInstance.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
        goldStar.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
        goldStarsTextInstance.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
        padlock.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
    }
    
    private void OnButtonPressed(UIButton sender) {
        uiLevelSelect.OnChapterButtonPressed(id);
    }
}

[System.Serializable]
public class UIChapterTurboButton {
    
    private const float maxNumberOfTurbos = 12.0f;
    private UIButton uiButton;
    private UITextInstance turbosTextInstance;
    private UILevelSelect uiLevelSelect;
    private UISprite turbo;
    /// <summary>
    /// A float so it prints directly in the counter text; 3 turbo completions give "3/12".
    /// </summary>
    private float numberOfTurbos;
    private float fadeTime;
    private bool locked;
    [HideInInspector] public int id;
    private float _uiScale;
    
    public void Initialise(int x, int y, UILevelSelect uiLevelSelect, int id) {
        _uiScale = UI.instance.scaleFactor;
        
        this.uiLevelSelect = uiLevelSelect;
        this.id = id;
        
        LevelData[] leveldatas = RFR_GameManager.Instance.gameSaveData.levelDatas;
        
        int chapterOffset = 0;
        for (int i = 0; i < id; i++) {
            chapterOffset += uiLevelSelect.uiChapters[i].uiLevel.numberOfLevels;
        }
        
        // determine how many levels of the chapter are completed in turbo mode
        for (int i = chapterOffset; i < chapterOffset + 12; i++) {
            if (leveldatas[i].isCompletedInTurboMode) {
                numberOfTurbos++;
            }
        }
        
        // the chapter is locked for turbo mode until one of its levels has a gold medal
        int goldCount = 0;
        for (int i = chapterOffset; i < chapterOffset + 12; i++) {
            if (leveldatas[i].medal == Medal.gold) {
                goldCount++;
            }
        }
        
        // A chapter with no gold medal in those 12 entries is locked, and then Show and Hide do
        // nothing for this button.
        locked = goldCount == 0;
        
        fadeTime = uiLevelSelect.fadeTime;
        
        uiButton = UIButton.create(UIToolkitManager.instance.uiToolKitBackground, uiLevelSelect.turboButtonTexture, uiLevelSelect.turboButtonPressedTexture, 0, 0); 
        uiButton.centerize();
        uiButton.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        uiButton.localPosition = new Vector3(x, -y, 0);
        uiButton.onTouchUpInside += OnButtonPressed;
        uiButton.color = Color.white.Transparent();
        uiButton.hidden = true;
       
        // The lightning icon and its counter are placed at offsets from the button that are scaled
        // by the UI factor.
        int xPos = x + Mathf.RoundToInt(uiLevelSelect.lightningX * _uiScale);
        turbo = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(uiLevelSelect.lightningTexture, xPos, y, 0, true);
        turbo.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        turbo.color = Color.white.Transparent();
        turbo.hidden = true;
        
        string starText = numberOfTurbos.ToString() + "/" + maxNumberOfTurbos.ToString();
        xPos = x + Mathf.RoundToInt(uiLevelSelect.lightningTextX * _uiScale);
        int yPos = y + Mathf.RoundToInt(uiLevelSelect.lightningTextY * _uiScale);
        uiLevelSelect.uiText.alignMode = UITextAlignMode.Center;
        turbosTextInstance = uiLevelSelect.uiText.addTextInstance(starText, xPos, yPos, _uiScale); 
        turbosTextInstance.setColorForAllLetters(Color.white.Transparent());
    }

    public void Hide() {
        // hide buttons only if the chapter is not locked
        if (!locked) {
            uiButton.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
            uiButton.disabled = true; // so the player can't press it. Container needs to be transparent for it to work though.
            turbo.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
            turbosTextInstance.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
            uiLevelSelect.frontEnd.StartCoroutine(HideCo());    
        }
    }
    
    private IEnumerator HideCo() {
        yield return new WaitForSeconds(fadeTime);
        uiButton.hidden = true;
        turbo.hidden = true;
        turbosTextInstance.hidden = true;
    }
    
    public void Show() {
        
        // show buttons only if the chapter is not locked
        if (!locked) {
            uiButton.hidden = false;
            uiButton.disabled = false; // so the player can press it. Container needs to be transparent for it to work though.
            uiButton.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
            turbo.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
            turbo.hidden = false;
            turbosTextInstance.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
            turbosTextInstance.hidden = false;
        }
    }
    
    private void OnButtonPressed(UIButton sender) {
        uiLevelSelect.OnChapterTurboButtonPressed(id);
    }
}


[System.Serializable]
public class UIChapter {
    
    public UIChapterButton uiChapterButton;
    public UIChapterTurboButton uiChapterTurboButton;
    public UILevel uiLevel;
    
    public void Initialise(int x, int y, UILevelSelect uiLevelSelect, int id) {
        uiChapterButton.Initialise(x, y, uiLevelSelect, id);
        // The turbo button shares the chapter's x and is shifted in y by turboChapterButtonOffset
        // times the UI scale factor.
        uiChapterTurboButton.Initialise(
                x, 
                (int)(y + (uiLevelSelect.turboChapterButtonOffset * UI.instance.scaleFactor)), 
                uiLevelSelect, 
                id);
        uiLevel.Initialise(id, uiLevelSelect);
    }	
}

/// <summary>
/// Chapter and level select of the front end: the chapter buttons with their turbo buttons, and
/// each chapter's level buttons. Presses are passed on to RFR_FrontEnd through the events.
/// </summary>
[System.Serializable]
public class UILevelSelect {

    public UIChapter[] uiChapters;

    /// <summary>
    /// Shared by every chapter button and turbo button for both fading in and the delay before
    /// hiding.
    /// </summary>
    public float fadeTime = 0.35f;
    // Chapter buttons sit in a row at this fraction of the screen height.
    public float chapterButtonY;
    public float turboChapterButtonOffset;

    public string buttonTexture;
    public string buttonPressedTexture;
    public string padlockTexture;
    public float screenShotY;
    public float titleY;
    public string goldStarTexture;
    public float starX;
    public float starY;
    public float starTextX;
    public float starTextY;

    public string turboButtonTexture;
    public string turboButtonPressedTexture;
    public string lightningTexture;
    public float lightningX;
    public float lightningTextX;
    public float lightningTextY;

    // Level buttons: levelColumns to a row, the first row at levelButtonY (fraction of the screen
    // height), rows levelRowSpacing apart; the medal (indexed by Medal, locked is the padlock) and
    // the turbo icon sit at iconX, iconY from the button.
    public int levelColumns = 4;
    public float levelButtonY;
    public float levelRowSpacing;
    public string levelButtonTexture;
    public string levelButtonPressedTexture;
    public string[] medalTextures;
    public string turboLevelButtonTexture;
    public string turboLevelButtonPressedTexture;
    public string turboNotDoneTexture;
    public string turboDoneTexture;
    public float iconX;
    public float iconY;

    /// <summary>
    /// Set by Initialise; the buttons run their hide coroutines on it.
    /// </summary>
    [HideInInspector] public RFR_FrontEnd frontEnd;
    /// <summary>
    /// One text object shared by every chapter name and counter; it must exist before the chapters
    /// are initialised.
    /// </summary>
    [HideInInspector] public UIText uiText;

    public event System.Action<int> ChapterButtonPressed;
    public event System.Action<int> ChapterTurboButtonPressed;
    public event System.Action<int> LevelButtonPressed;
    public event System.Action<int> LevelTurboButtonPressed;

    public void Initialise(RFR_FrontEnd frontEnd) {
        this.frontEnd = frontEnd;
        // frontEnd and uiText are assigned before the chapter loop because every button's
        // Initialise uses them.
        uiText = new UIText(UIToolkitManager.instance.uiToolKitMiddleGround, "Hobo_24", "Hobo_24_0.png");

        int y = Mathf.RoundToInt(chapterButtonY * Screen.height);
        for (int i = 0; i < uiChapters.Length; i++) {
            // Chapters split the width into equal gaps; with 3 chapters on a 1024-wide screen they
            // land at 256, 512 and 768.
            int x = Mathf.RoundToInt(Screen.width * (i + 1) / (uiChapters.Length + 1f));
            uiChapters[i].Initialise(x, y, this, i);
        }
    }

    public void ShowChapterButtons() {
        foreach (UIChapter uiChapter in uiChapters) {
            uiChapter.uiChapterButton.Show();
            uiChapter.uiChapterTurboButton.Show();
        }
    }

    public void HideChapterButtons() {
        foreach (UIChapter uiChapter in uiChapters) {
            uiChapter.uiChapterButton.Hide();
            uiChapter.uiChapterTurboButton.Hide();
        }
    }

    public void ShowLevelButtons(int chapter) {
        // The flag picks the set in UILevel: false for the normal level buttons, true for the
        // turbo ones, as the methods below do.
        uiChapters[chapter].uiLevel.Show(false);
    }

    public void HideLevelButtons(int chapter) {
        uiChapters[chapter].uiLevel.Hide(false);
    }

    public void DisableLevelButtons(int chapter) {
        uiChapters[chapter].uiLevel.Disable(false);
    }

    public void ShowLevelTurboButtons(int chapter) {
        uiChapters[chapter].uiLevel.Show(true);
    }

    public void HideTurboLevelButtons(int chapter) {
        uiChapters[chapter].uiLevel.Hide(true);
    }

    public void DisableLevelTurboButtons(int chapter) {
        uiChapters[chapter].uiLevel.Disable(true);
    }

    public void OnChapterButtonPressed(int id) {
        // Presses with no subscriber are dropped.
        if (ChapterButtonPressed != null) ChapterButtonPressed(id);
    }

    public void OnChapterTurboButtonPressed(int id) {
        if (ChapterTurboButtonPressed != null) ChapterTurboButtonPressed(id);
    }

    // id is the level's index inside its chapter.
    public void OnLevelButtonPressed(int id, bool turbo) {
        // The turbo flag picks which event is raised; both receive the same in-chapter index.
        System.Action<int> pressed = turbo ? LevelTurboButtonPressed : LevelButtonPressed;
        if (pressed != null) pressed(id);
    }
}
