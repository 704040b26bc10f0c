/*
 * Shows a single high-quality graphics toggle with a label in the front end, hidden until Show is
 * called. Turning it on asks a warning question first. A yes sets the saved setting to mid,
 * re-applies the post effects by calling the IOSPostEffects Awake method, and then asks whether to
 * keep the change. A no to either question switches it back to low. Turning it off goes straight
 * to low. The graphics value lives on the game manager's save data, and each change is followed by
 * the Awake call so the effects pick it up.
 */
using UnityEngine;


public class QualitySelector : MonoBehaviour
{
    public string qualityDisclaimer = "Raising quality settings may have unpredictable results on low-power Android devices.  Continue?";
    public string areYouSure = "Do you wish to keep these settings?";
    public GraphicQualitySettings[] graphicQualitySettings;
    public float yPos;
    public float xOffset;
    public float qualityToggleXPos;
    public float qualityToggleYPos;
    public string qualityToggleString = "High Graphics Quality";
    public string leftArrowTexture;
    public string leftArrowHighlightedTexture;
    public string rightArrowTexture;
    public string rightArrowHighlightedTexture;
    public string qualityToggleOffTexture;
    public string qualityToggleOnTexture;
    public string qualityToggleHighlightedTexture;

    private UIText _uiText;
    private UIToggleButton qualityToggle;
    private UITextInstance qualityToggleTextInstance;
    private GraphicsSettings oldSettings;
    private RFR_FrontEnd _frontEnd;
    private float _uiScale;
    private GraphicsSettings graphicsSettings;
    private IOSPostEffects iosPostEffects;

    void Start()
    {
        graphicsSettings = RFR_GameManager.Instance.gameSaveData.graphicSettings;
        // This is a copy of the enum value as it was at Start, and RevertSettings restores it.
        oldSettings = graphicsSettings;
        iosPostEffects = (IOSPostEffects)FindObjectOfType(typeof(IOSPostEffects));
        _frontEnd = (RFR_FrontEnd)FindObjectOfType(typeof(RFR_FrontEnd));
        _uiScale = UI.instance.scaleFactor;
        _uiText = new UIText(UIToolkitManager.instance.uiToolKitMiddleGround, "Hobo_24", "Hobo_24_0.png");
        _uiText.alignMode = UITextAlignMode.Center;
        _uiText.verticalAlignMode = UITextVerticalAlignMode.Middle;

        int x = Mathf.RoundToInt(qualityToggleXPos * Screen.width);
        int y = Mathf.RoundToInt(qualityToggleYPos * Screen.height);
        qualityToggle = UIToggleButton.create(UIToolkitManager.instance.uiToolKitMiddleGround, qualityToggleOffTexture, qualityToggleOnTexture, qualityToggleHighlightedTexture);
        // Any setting above the first enum value counts as high quality for the toggle.
        if (RFR_GameManager.Instance.gameSaveData.graphicSettings > 0)
        {
            qualityToggle.selected = true;
        }
        qualityToggle.centerize();
        qualityToggle.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
        qualityToggle.localPosition = new Vector3(x, -y);
        qualityToggle.onToggle += OnToggle;

        // The label starts right of the toggle centre by two thirds of its scaled width; for
        // example, width 96 at scale 1 moves it 64 pixels.
        x += Mathf.RoundToInt(qualityToggle.width * _uiScale / 1.5f);
        qualityToggleTextInstance = _uiText.addTextInstance(qualityToggleString, x, y, _uiScale, 0, Color.white, UITextAlignMode.Left, UITextVerticalAlignMode.Middle);

        Hide();
    }

    public void Show()
    {
        qualityToggle.hidden = false;
        qualityToggleTextInstance.hidden = false;
    }

    public void Hide()
    {
        qualityToggle.hidden = true;
        qualityToggleTextInstance.hidden = true;
    }

    void ToggleOnEffects()
    {
        qualityToggle.selected = true;
        RFR_GameManager.Instance.gameSaveData.graphicSettings = GraphicsSettings.mid;
        iosPostEffects.Awake();
        // Only a no answer is handled here; a yes leaves the mid setting in place.
        _frontEnd.yesOrNoDialogue.AskQuestion(areYouSure, null, ToggleOffEffects, 5);
    }

    void ToggleOffEffects()
    {
        qualityToggle.selected = false;
        RFR_GameManager.Instance.gameSaveData.graphicSettings = GraphicsSettings.low;
        iosPostEffects.Awake();
    }

    void RevertSettings()
    {
        graphicsSettings = oldSettings;
        RFR_GameManager.Instance.gameSaveData.graphicSettings = graphicsSettings;
        iosPostEffects.Awake();
    }

    void UpdateText()
    {
        RFR_GameManager.Instance.gameSaveData.graphicSettings = graphicsSettings;
        iosPostEffects.Awake();
    }

    void CheckIfSwitchingOnScreenCapture(System.Action action)
    {
        // The warning is asked only when moving up from low. Otherwise the action runs at once,
        // and a null action does nothing.
        if (graphicsSettings == GraphicsSettings.low)
        {
            // Display warning dialogue that this might cause some strange behavior on some android devices.
            _frontEnd.yesOrNoDialogue.AskQuestion(qualityDisclaimer, action, null);
        }
        else
        {
            if (action != null)
                action();
        }
    }

    void OnToggle(UIToggleButton sender, bool selected)
    {
        if (selected)
        {
            // The toggle is already selected here; a "no" answer switches it back off.
            _frontEnd.yesOrNoDialogue.AskQuestion(qualityDisclaimer, ToggleOnEffects, ToggleOffEffects);
        }
        else
        {
            // Turning the toggle off needs no confirmation.
            ToggleOffEffects();
        }
    }
}
