/*
 * Serializable data for one comic-selection button: its UI pieces, lock state and turbo unlock
 * count. Pressing it loads the level named by levelName.
 */
using System;

[Serializable]
public class ComicButton
{
	public string description;
	public string levelName;
	public UIButton uiButton;
	public UITextInstance uiTextInstance;
	public UISprite uiLockedSprite;
	
	public UISprite turboSprite;
	public int turboLevelsToUnlock;

	
	public bool IsLocked { get; set; }
	
	public void OnComicButtonPressed(UIButton sender)
	{
    	RFR_LoadManager.Instance.LoadLevel(levelName);
	}
}
