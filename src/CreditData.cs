/*
 * Lays out scrolling credits and raises FinishedScrolling when they are done. Initialise places
 * every listing, starting at the screen height and advancing a shared line counter. StartScrolling
 * then moves all listings by that accumulated distance and waits the matching time on the Credits
 * behaviour, so Initialise must run first.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditData
{
    public CreditListing[] creditListings;

    public int spacing = 50;
    public Color headingColour;
    public int creditSpacing;

    private UIText _uiText;
    private int currentLine;

	public float scrollSpeed;

    private Credits _credits;

    public event Action FinishedScrolling;

    public void Initialise(Credits credits)
    {
        _credits = credits;
        _uiText = new UIText(UIToolkitManager.instance.uiToolKitMiddleGround, "Hobo_24", "Hobo_24_0.png");
        _uiText.alignMode = UITextAlignMode.Center;

		// Each listing adds its own lines to currentLine, so once the loop finishes currentLine
		// holds the screen height plus the full laid-out extent.
		currentLine = Screen.height;
			
		float uiScale = UI.instance.scaleFactor;
        for (int i = 0; i < creditListings.Length; i++)
        {
			creditListings[i].Initialise(headingColour, _uiText, uiScale, ref currentLine, spacing);
        }
    }

    public void StartScrolling()
    {
		int pixelDistance = currentLine;
		// For example, a currentLine of 2000 with a scrollSpeed of 100 gives 20 seconds. Every
		// listing uses that same duration, so all the text moves together.
		float time = Mathf.Abs(pixelDistance / scrollSpeed);
		
		foreach(CreditListing creditListing in creditListings)
			creditListing.ScrollTo(pixelDistance, time);
		
		// The event is raised after the same time the text tweens take, so listeners hear it once
		// the scroll has finished.
		_credits.StartCoroutine(FinishScrolling(time));
    }

    private System.Collections.IEnumerator FinishScrolling(float time)
    {
        yield return new WaitForSeconds(time);

        if (FinishedScrolling != null) FinishedScrolling();
    }
}
