/*
 * Runs the lose screen. Start builds a menu button and a retry button, both hidden and disabled.
 * ShowLoseSummary then fades the music in, pauses play, shows a random comment and reveals both
 * buttons two seconds later. The menu button returns to the turbo or normal level select, and
 * retry reloads the current scene. Start must have run before ShowLoseSummary, since it sets the
 * music source and both buttons.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("Scripts/UI/LoseSummary")]
public class LoseSummary : MonoBehaviour
{
    public float buttonsYPos;
    public float buttonsXOffset;
    public float musicFadeTime;
    private AudioSource music;
    private UIButton buttonQuit;
    private UIButton buttonRetry;
    private LevelSummaryComments _levelSummaryComments;
    private float _uiScale;

    void Start()
    {
        music = GetComponent<AudioSource>();
        Music.RegisterMusic(music);

        _uiScale = UI.instance.scaleFactor;
        _levelSummaryComments = GetComponent<LevelSummaryComments>();
        // This uses Unity's overloaded bool check on the component; without the component
        // RandomComment would fail later, so Start stops here instead.
        if (!_levelSummaryComments)
        {
            throw new System.ArgumentNullException("Level summary comments component on LoseSummary.");
        }

        buttonQuit = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Menu.png", "Button_Menu_pressed.png");
        buttonQuit.centerize();
        // The buttons sit either side of the centre, and Screen.width / 2 is integer division:
        // with width 1024 and offset 0.2, quit lands at 512 - 204.8 = 307 and retry at 717.
        int buttonX = Mathf.RoundToInt(Screen.width / 2 - buttonsXOffset * Screen.width);
        int buttonY = Mathf.RoundToInt(Screen.height * buttonsYPos);
        // The y is passed negated.
        buttonQuit.localPosition = new Vector3(buttonX, -buttonY, 0);
        buttonQuit.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        buttonQuit.onTouchUpInside += LoadMainMenu;
        buttonQuit.disabled = true;
        buttonQuit.hidden = true;

        buttonRetry = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, "Button_Retry.png", "Button_Retry_pressed.png");
        buttonRetry.centerize();
        buttonX = Mathf.RoundToInt(Screen.width / 2 + buttonsXOffset * Screen.width);
        buttonRetry.localPosition = new Vector3(buttonX, -buttonY, 0);
        buttonRetry.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        buttonRetry.onTouchUpInside += Restart;
        buttonRetry.disabled = true;
        buttonRetry.hidden = true;
    }

    public void ShowLoseSummary()
    {
        StartCoroutine(ShowLoseSummaryCoroutine());
    }

    IEnumerator ShowLoseSummaryCoroutine()
    {
        // The volume set in the inspector becomes the target of the fade, so it is read before
        // being zeroed.
        var originalVolume = music.volume;
        music.volume = 0;
        music.Play();
        music.FadeTo(this, originalVolume, musicFadeTime);

        RFR_Messager.FireEventPaused();
        RFR_MessageBoxManager.Instance.DrawMessage(_levelSummaryComments.RandomComment.comment, MessagePosition.atLeftEdge);

        // The buttons stay hidden and disabled for the first two seconds of the message.
        yield return new WaitForSeconds(2);

        buttonQuit.disabled = false;
        buttonQuit.hidden = false;
        buttonRetry.disabled = false;
        buttonRetry.hidden = false;
    }

    void LoadMainMenu(UIButton sender)
    {
        UI.instance.playSound(UI.instance.buttonClick);
        if (RFR_GameManager.Instance.IsTurbo)
        {
            RFR_LoadManager.Instance.LoadFrontEnd(FrontEndMode.turboLevelSelect);
        }
        else
        {
            RFR_LoadManager.Instance.LoadFrontEnd(FrontEndMode.levelSelect);
        }
    }

    void Restart(UIButton sender)
    {
        UI.instance.playSound(UI.instance.buttonClick);
        RFR_LoadManager.Instance.LoadLevel(Application.loadedLevel);
    }

    void OnDestroy()
    {
        // Pairs with the RegisterMusic call in Start.
        Music.DeregisterMusic(music);
    }
}
