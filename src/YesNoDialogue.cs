using System;
using UnityEngine;

/// <summary>
/// Asks a question with Yes and No buttons over the menu. The menu is told to hide while it is
/// asked and to show again once answered; then the chosen action runs, and it may ask again.
/// </summary>
public class YesNoDialogue : MonoBehaviour
{
    // Fractions of the screen: the question's height, the buttons' height, and how far each
    // button sits from the middle.
    public float questionY = 0.4f;
    public float buttonY = 0.6f;
    public float buttonXOffset = 0.15f;

    public event Action HideUI;
    public event Action ShowUI;

    private UITextInstance _question;
    private UIButton _yes;
    private UIButton _no;
    private Action _yesAction;
    private Action _noAction;
    private bool _isTimed;
    private float _timeLeft;

    void Start()
    {
        float uiScale = UI.instance.scaleFactor;
        UIText uiText = new UIText(UIToolkitManager.instance.uiToolKitMiddleGround, "Hobo_24", "Hobo_24_0.png");
        _question = uiText.addTextInstance("", Screen.width / 2, Mathf.Round(Screen.height * questionY), uiScale, 0, Color.white, UITextAlignMode.Center, UITextVerticalAlignMode.Middle);
        _question.hidden = true;

        _yes = CreateButton("Button_Yes.png", "Button_Yes_pressed.png", 0.5f - buttonXOffset, uiScale);
        _yes.onTouchUpInside += sender => Answer(_yesAction);
        _no = CreateButton("Button_No.png", "Button_No_pressed.png", 0.5f + buttonXOffset, uiScale);
        _no.onTouchUpInside += sender => Answer(_noAction);
    }

    UIButton CreateButton(string texture, string pressedTexture, float x, float uiScale)
    {
        UIButton button = UIButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, texture, pressedTexture, 0, 0);
        button.centerize();
        button.localScale = new Vector3(uiScale, uiScale, uiScale);
        button.localPosition = new Vector3(Mathf.Round(Screen.width * x), -Mathf.Round(Screen.height * buttonY), 0);
        button.hidden = true;
        return button;
    }

    public void AskQuestion(string question, Action yes, Action no)
    {
        if (HideUI != null) HideUI();
        _yesAction = yes;
        _noAction = no;
        _isTimed = false;
        _question.text = question;
        _question.hidden = false;
        _yes.hidden = false;
        _no.hidden = false;
    }

    /// <summary>
    /// No answer within the seconds counts as No.
    /// </summary>
    public void AskQuestion(string question, Action yes, Action no, float seconds)
    {
        AskQuestion(question, yes, no);
        _isTimed = true;
        _timeLeft = seconds;
    }

    void Update()
    {
        if (_isTimed)
        {
            _timeLeft -= Time.deltaTime;
            if (_timeLeft <= 0)
            {
                Answer(_noAction);
            }
        }
    }

    void Answer(Action action)
    {
        _isTimed = false;
        _question.hidden = true;
        _yes.hidden = true;
        _no.hidden = true;
        if (ShowUI != null) ShowUI();
        if (action != null) action();
    }
}
