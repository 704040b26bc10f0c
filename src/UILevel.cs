/*
 * Builds one chapter's level buttons, medal icons and numbers, all hidden, transparent and
 * disabled, then fades them in or out when asked. Initialise must run before Show, Hide or
 * Disable, which index its arrays. The turbo flag picks which set those three act on: every
 * level's normal button and medal, or the turbo button and icon that only gold levels get, at the
 * same place; the number labels serve both.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One chapter's level buttons: a button per level with its medal (a locked level's button is
/// disabled under a padlock), and turbo buttons for the levels with gold, marked when completed
/// in turbo.
/// </summary>
[System.Serializable]
public class UILevel {

    public int numberOfLevels = 12;

    private UILevelSelect uiLevelSelect;
    private UIButton[] buttons;
    private UISprite[] medals;
    /// <summary>
    /// Kept for Show, which re-enables buttons and must leave locked levels' disabled.
    /// </summary>
    private bool[] locked;
    // Null for the levels without gold.
    private UIButton[] turboButtons;
    private UISprite[] turboIcons;
    private UITextInstance[] numbers;
    private float fadeTime;

    public void Initialise(int chapterId, UILevelSelect uiLevelSelect) {
        this.uiLevelSelect = uiLevelSelect;
        fadeTime = uiLevelSelect.fadeTime;
        float uiScale = UI.instance.scaleFactor;

        // Counts the earlier chapters' levels: with 12 a chapter, chapter 2 starts at 24, reading
        // levelDatas[24] to [35], labelled 25 to 36.
        int chapterOffset = 0;
        for (int i = 0; i < chapterId; i++) {
            chapterOffset += uiLevelSelect.uiChapters[i].uiLevel.numberOfLevels;
        }

        buttons = new UIButton[numberOfLevels];
        medals = new UISprite[numberOfLevels];
        locked = new bool[numberOfLevels];
        turboButtons = new UIButton[numberOfLevels];
        turboIcons = new UISprite[numberOfLevels];
        numbers = new UITextInstance[numberOfLevels];

        int columns = uiLevelSelect.levelColumns;
        for (int i = 0; i < numberOfLevels; i++) {
            LevelData levelData = RFR_GameManager.Instance.gameSaveData.levelDatas[chapterOffset + i];
            // Columns are evenly spaced: with 4 columns on a 1024-wide screen, i = 5 is column 1,
            // at 1024 * 2 / 5f = 409.6, rounded to 410.
            int x = Mathf.RoundToInt(Screen.width * (i % columns + 1) / (columns + 1f));
            // Integer division gives the row, so i = 5 with 4 columns is row 1, one scaled
            // levelRowSpacing below levelButtonY's fraction of screen height.
            int y = Mathf.RoundToInt(uiLevelSelect.levelButtonY * Screen.height + (i / columns) * uiLevelSelect.levelRowSpacing * uiScale);
            int iconX = Mathf.RoundToInt(x + uiLevelSelect.iconX * uiScale);
            int iconY = Mathf.RoundToInt(y + uiLevelSelect.iconY * uiScale);

            locked[i] = levelData.medal == Medal.locked;
            buttons[i] = CreateButton(uiLevelSelect.levelButtonTexture, uiLevelSelect.levelButtonPressedTexture, x, y, i, false);
            // The Medal value indexes medalTextures, which needs an entry for each value in enum
            // order, locked last.
            medals[i] = CreateIcon(uiLevelSelect.medalTextures[(int)levelData.medal], iconX, iconY);

            // Other levels keep null turbo entries, which Show, Hide and Disable skip.
            if (levelData.medal == Medal.gold) {
                turboButtons[i] = CreateButton(uiLevelSelect.turboLevelButtonTexture, uiLevelSelect.turboLevelButtonPressedTexture, x, y, i, true);
                turboIcons[i] = CreateIcon(levelData.isCompletedInTurboMode ? uiLevelSelect.turboDoneTexture : uiLevelSelect.turboNotDoneTexture, iconX, iconY);
            }

            uiLevelSelect.uiText.alignMode = UITextAlignMode.Center;
            uiLevelSelect.uiText.verticalAlignMode = UITextVerticalAlignMode.Middle;
            numbers[i] = uiLevelSelect.uiText.addTextInstance((chapterOffset + i + 1).ToString(), x, y, uiScale);
            // Starting transparent lets Show fade each number in from nothing to white.
            numbers[i].setColorForAllLetters(Color.white.Transparent());
            numbers[i].hidden = true;
        }
    }

    private UIButton CreateButton(string texture, string pressedTexture, int x, int y, int id, bool turbo) {
        float uiScale = UI.instance.scaleFactor;
        UIButton button = UIButton.create(UIToolkitManager.instance.uiToolKitBackground, texture, pressedTexture, 0, 0);
        button.centerize();
        button.localScale = new Vector3(uiScale, uiScale, uiScale);
        button.localPosition = new Vector3(x, -y, 0);
        // id is the index within this chapter, not in the save data.
        button.onTouchUpInside += sender => uiLevelSelect.OnLevelButtonPressed(id, turbo);
        button.color = Color.white.Transparent();
        button.hidden = true;
        button.disabled = true;
        return button;
    }

    private UISprite CreateIcon(string texture, int x, int y) {
        float uiScale = UI.instance.scaleFactor;
        UISprite icon = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(texture, x, y, 0, true);
        icon.localScale = new Vector3(uiScale, uiScale, uiScale);
        icon.color = Color.white.Transparent();
        icon.hidden = true;
        return icon;
    }

    public void Show(bool turbo) {
        for (int i = 0; i < numberOfLevels; i++) {
            UIButton button = turbo ? turboButtons[i] : buttons[i];
            // In turbo mode a level without gold is skipped, number label included.
            if (button == null) {
                continue;
            }
            UISprite icon = turbo ? turboIcons[i] : medals[i];
            button.hidden = false;
            // Only normal buttons of locked levels stay disabled; turbo buttons exist only for
            // gold levels, so none is locked.
            button.disabled = !turbo && locked[i];
            icon.hidden = false;
            numbers[i].hidden = false;
            button.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
            icon.colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
            numbers[i].colorTo(fadeTime, Color.white, Easing.Circular.easeIn);
        }
    }

    public void Hide(bool turbo) {
        // Disabled at once, while the sprites stay visible through the fade until HideCo hides
        // them.
        Disable(turbo);
        for (int i = 0; i < numberOfLevels; i++) {
            UIButton button = turbo ? turboButtons[i] : buttons[i];
            if (button == null) {
                continue;
            }
            UISprite icon = turbo ? turboIcons[i] : medals[i];
            button.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
            icon.colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
            numbers[i].colorTo(fadeTime, Color.white.Transparent(), Easing.Circular.easeIn);
        }
        // Run on the front end's object, since UILevel is not a MonoBehaviour and has no
        // StartCoroutine.
        uiLevelSelect.frontEnd.StartCoroutine(HideCo(turbo));
    }

    private IEnumerator HideCo(bool turbo) {
        // Hidden once the fade has finished.
        yield return new WaitForSeconds(fadeTime);
        for (int i = 0; i < numberOfLevels; i++) {
            UIButton button = turbo ? turboButtons[i] : buttons[i];
            if (button != null) {
                button.hidden = true;
                (turbo ? turboIcons[i] : medals[i]).hidden = true;
                numbers[i].hidden = true;
            }
        }
    }

    // So no second press starts another load.
    public void Disable(bool turbo) {
        foreach (UIButton button in turbo ? turboButtons : buttons) {
            if (button != null) {
                button.disabled = true;
            }
        }
    }
}
