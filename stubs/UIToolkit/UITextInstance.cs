// Stand-in for the UI sprite toolkit's UITextInstance: a line of text at a screen place (localPosition as for sprites).
using UnityEngine;

public class UITextInstance : UIObject
{
    public string text;

    internal UITextInstance(UIToolkit manager, string text, float xPos, float yPos, int depth) : base(manager, xPos, yPos, depth)
    {
        this.text = text;
    }

    public void clear()
    {
        text = "";
    }

    public void setColorForAllLetters(Color color)
    {
        this.color = color;
    }

    internal override string label { get { return "text \"" + text + "\""; } }

    internal override Vector2 place { get { return new Vector2(localPosition.x, -localPosition.y); } }
}
