/*
 * One credits block: a heading followed by description lines. Initialise stacks them at the centre
 * of the screen, one scaled spacing apart. ScrollTo later tweens every text instance by the same
 * distance.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditListing
{
    public string heading;
    public string[] description;

    private UITextInstance _headingTextInstance;
    private UITextInstance[] _descriptionTextInstances;

    public void Initialise(Color headingColor, UIText uiText, float uiScale, ref int currentLine, int spacing)
    {
        int xPosition = Screen.width / 2;

        _headingTextInstance = uiText.addTextInstance(heading, xPosition, currentLine, uiScale, 0, headingColor);
        // Each line advances by spacing times uiScale, truncated to an int. For example, a spacing
        // of 50 at scale 2 moves 100 px per line.
        currentLine += (int)(spacing * uiScale);

        _descriptionTextInstances = new UITextInstance[description.Length];
        for (int i = 0; i < description.Length; i++)
        {
            _descriptionTextInstances[i] = uiText.addTextInstance(description[i], xPosition, currentLine, uiScale, 0, Color.white);
            currentLine += (int)(spacing * uiScale);
        }

        // An extra gap follows the block. With a spacing of 50, a scale of 2 and two description
        // lines, the block advances currentLine by 100 + 200 + 100 = 400.
        currentLine += (int)(spacing * uiScale);
    }
    
    public void ScrollTo(int distance, float time)
    {
    	int xPosition = Screen.width / 2;
		// Each target is the instance's current y plus distance, so every line keeps its offset
		// from the others. The x position is recentred on the screen.
		float yPosition = _headingTextInstance.localPosition.y + distance;
	
	    _headingTextInstance.positionTo(time, new Vector3(xPosition, yPosition, 0), Easing.Linear.easeIn);
		
		
		foreach(UITextInstance uiTextInstance in _descriptionTextInstances)
		{
			yPosition = uiTextInstance.localPosition.y + distance;
	    	uiTextInstance.positionTo(time, new Vector3(xPosition, yPosition, 0), Easing.Linear.easeIn);
		}
    }
}
