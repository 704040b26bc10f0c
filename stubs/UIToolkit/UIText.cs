// Stand-in for the UI sprite toolkit's UIText (with UITextAlignMode, UITextVerticalAlignMode): a font on a layer that makes text instances; no glyphs are laid out.
using UnityEngine;

public enum UITextAlignMode { Left, Center }

public enum UITextVerticalAlignMode { Top, Middle }

public class UIText
{
    public UITextAlignMode alignMode;
    public UITextVerticalAlignMode verticalAlignMode;

    private UIToolkit _manager;

    public UIText(UIToolkit manager, string fontName, string fontImage)
    {
        _manager = manager;
    }

    // xPos, yPos: screen place, y down.
    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale = 1f, int depth = 1)
    {
        return addTextInstance(text, xPos, yPos, scale, depth, Color.white);
    }

    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth, Color color)
    {
        return addTextInstance(text, xPos, yPos, scale, depth, color, alignMode, verticalAlignMode);
    }

    public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth, Color color, UITextAlignMode alignMode, UITextVerticalAlignMode verticalAlignMode)
    {
        UITextInstance instance = new UITextInstance(_manager, text, xPos, yPos, depth);
        instance.color = color;
        return instance;
    }
}
