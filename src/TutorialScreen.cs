/*
 * Shows a full-screen tutorial image. Awake sizes the image to fit the screen and centres it.
 * ShowTutorial pauses the game, shows the image, ignores input for a short delay, waits for a tap,
 * then hides the image and unpauses.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Level Components/Tutorial Screen")]
public class TutorialScreen : MonoBehaviour
{
	public float width = 1f;
	
	private bool _hasTapped;
	
	private GUITexture _guiTexture;
	
	private void Awake()
	{
		_guiTexture = guiTexture;
		
        float textureWidth = _guiTexture.texture.width;
		float textureHeight = _guiTexture.texture.height;
		float aspectRatio = textureWidth / textureHeight;
		
		// For example, on a 1024×768 screen with a width of 1, a 2:1 texture becomes 1024×512 and
		// fits. A 1:1 texture would be 1024 tall, so it falls back to 768×768.
		int outputWidth = Mathf.RoundToInt(width * Screen.width);
		
		int outputHeight = Mathf.RoundToInt(outputWidth / aspectRatio);
		
		if(outputHeight > Screen.height)
		{
			outputHeight = Mathf.RoundToInt(Screen.height * width);
			outputWidth = Mathf.RoundToInt(outputHeight * aspectRatio);
		}
		
		// The halves use integer division, so the image is centred to the nearest pixel.
		int xPos = Mathf.RoundToInt(Screen.width / 2 - outputWidth / 2);
		int yPos = Mathf.RoundToInt(Screen.height / 2 - outputHeight / 2);

        _guiTexture.pixelInset = new Rect(xPos, yPos, outputWidth, outputHeight);
	}
	
	private void Start()
	{
		guiTexture.enabled = false;
        RFR_TouchInput.Instance.Tapped += OnTapped;
	}

    public IEnumerator ShowTutorial()
    {
		GamePauser.PauseGame();

        guiTexture.enabled = true;
		
		float targetTime = Time.realtimeSinceStartup + 1.5f; //wait for a short amount of time so as to avoid them accidentally tapping through the instructions
		while(Time.realtimeSinceStartup < targetTime)
			yield return null;
		
		// The flag is reset only after the delay, so taps during the delay do not dismiss the
		// image.
		_hasTapped = false;

        while (!_hasTapped)
        {
            yield return null; 
        }
		
		guiTexture.enabled = false;
		GamePauser.UnPauseGame();
    }

    private void OnTapped()
    {
		_hasTapped = true; 
    }
}
