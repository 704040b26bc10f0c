/*
 * Builds the credits scene: first the shared objects, then a Credits component. Its CreditData
 * holds four headings of two lines each, the line spacing, the heading colour and the scroll
 * speed.
 */
using UnityEngine;

/// <summary>
/// The credits: headings and lines that scroll up the screen, then back to the front end.
/// </summary>
public static class CreditsScene
{
    public static void Build()
    {
        CommonScene.Build();
        Credits credits = new GameObject("Credits").AddComponent<Credits>();
        // The listings are fixed here. Adding a section means adding a CreditListing with its own
        // description array.
        credits.creditData = new CreditData
        {
            spacing = 40,
            headingColour = new Color(1f, 0.8f, 0.2f),
            scrollSpeed = 120,
            creditListings = new CreditListing[]
            {
                new CreditListing { heading = "Design", description = new string[] { "Game Designer", "Level Designer" } },
                new CreditListing { heading = "Programming", description = new string[] { "Lead Programmer", "Programmer" } },
                new CreditListing { heading = "Art", description = new string[] { "Artist", "Animator" } },
                new CreditListing { heading = "Sound", description = new string[] { "Composer", "Sound Designer" } },
            }
        };
    }
}
