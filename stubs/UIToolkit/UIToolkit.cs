// Stand-in for the UI sprite toolkit's UIToolkit: one draw layer (a component) holding its sprites and texts and running their tweens.
using System.Collections.Generic;
using UnityEngine;

public class UIToolkit : MonoBehaviour
{
    // Stand-in only: layers with a higher drawOrder are drawn (and touched) in front.
    public int drawOrder;

    // Sprites and text instances in the order they were made.
    internal List<UIObject> objects = new List<UIObject>();

    // positionCenter: x, y is the sprite's centre (as after centerize), else its top-left corner.
    public UISprite addSprite(string name, int xPos, int yPos, int depth = 1, bool positionCenter = false)
    {
        UISprite sprite = new UISprite(this, name, xPos, yPos, depth);
        if (positionCenter)
            sprite.centerize();
        return sprite;
    }

    void Update()
    {
        foreach (UIObject o in objects.ToArray())
            o.step(Time.deltaTime);
    }
}
