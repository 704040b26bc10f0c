using UnityEngine;

/// <summary>
/// The on-screen message box: a box sprite with a heading and a text drawn by the toolkit.
/// </summary>
public class RFR_MessageBoxManager : MonoBehaviour
{
    public static RFR_MessageBoxManager Instance;

    public string messageBoxTexture;
    public string font;
    // The box's top as a fraction of screen height, its width as a fraction of screen width and
    // its height in pixels before the UI scale.
    public float messageBoxY;
    public float messageBoxXSize;
    public int messageBoxYSize;
    public int textInset;

    private UIText _uiText;
    private UISprite _messageBox;
    private UITextInstance _heading;
    private UITextInstance _text;

    void Awake()
    {
        Instance = this;
    }

    public void DrawMessage(string text, MessagePosition position)
    {
        DrawMessage(null, text, position);
    }

    // atLeftEdge, the only position, puts the box against the screen's left edge.
    public void DrawMessage(string heading, string text, MessagePosition position)
    {
        ClearMessage();
        float uiScale = UI.instance.scaleFactor;
        int top = Mathf.RoundToInt(Screen.height * messageBoxY);
        int height = Mathf.RoundToInt(messageBoxYSize * uiScale);
        if (_messageBox == null)
        {
            _uiText = new UIText(UIToolkitManager.instance.uiToolKitMiddleGround, font, font + "_0.png");
            _uiText.verticalAlignMode = UITextVerticalAlignMode.Middle;
            _messageBox = UIToolkitManager.instance.uiToolKitBackground.addSprite(messageBoxTexture, 0, top, 0);
            _messageBox.setSize(Mathf.Round(messageBoxXSize * Screen.width), height);
        }
        _messageBox.hidden = false;

        if (heading == null)
        {
            _text = _uiText.addTextInstance(text, textInset, top + height / 2, uiScale);
        }
        else
        {
            _heading = _uiText.addTextInstance(heading, textInset, top + height / 3, uiScale);
            _text = _uiText.addTextInstance(text, textInset, top + height * 2 / 3, uiScale);
        }
    }

    public void ClearMessage()
    {
        if (_messageBox != null)
        {
            _messageBox.hidden = true;
        }
        if (_heading != null)
        {
            _heading.clear();
            _heading = null;
        }
        if (_text != null)
        {
            _text.clear();
            _text = null;
        }
    }
}
