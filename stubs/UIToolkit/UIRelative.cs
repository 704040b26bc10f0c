// Stand-in for the UI sprite toolkit's UIRelative (with UIxAnchor, UIyAnchor): a screen coordinate (y down) a fraction of the screen from an edge.
using UnityEngine;

public enum UIxAnchor { Left, Right }

public enum UIyAnchor { Top, Bottom }

public static class UIRelative
{
    public static float xPercentFrom(UIxAnchor anchor, float percent)
    {
        float x = Screen.width * percent;
        return anchor == UIxAnchor.Left ? x : Screen.width - x;
    }

    public static float yPercentFrom(UIyAnchor anchor, float percent)
    {
        float y = Screen.height * percent;
        return anchor == UIyAnchor.Top ? y : Screen.height - y;
    }
}
