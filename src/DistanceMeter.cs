/*
 * Shows the end-of-level distance meter. Start creates copies of the starburst and bling prefabs
 * and builds the bar, background, sprite and text, all hidden and scaled by the UI scale factor.
 * Play reveals them and fills the bar from 0 up to escapedBy as a fraction of goldStarDistance.
 * While it fills, the sprite slides along the bar, the text counts up, and small bursts fire at
 * the bronze, silver and gold points. Afterwards Play picks a medal, records it in the level
 * summary and waits for the large starburst. Start must run before Play or Hide.
 */
using UnityEngine;
using System.Collections;

public class DistanceMeter : MonoBehaviour 
{
	public int starXOffset;
	public int starYOffset;
	
	public int textXOffset;
	public int textYOffset;

	public string distanceSuffix = "ft";
	
	public int midevikXOffsetLeft;
	public int midevikXOffsetRight;

	public int midevikYOffset;

	
	/// <summary>
	/// This is the fraction of the bar gained per unit of GameTime.DeltaTime. At the default of
	/// 0.01, a full bar takes 100 units.
	/// </summary>
	public float incrementAmount = 0.01f;
	
	
	/// <summary>
	/// These are fractions of the screen size that give the bar's anchor. For example, 0.1 on a
	/// 1024-wide screen gives RoundToInt(102.4) = 102.
	/// </summary>
	public float progressBarBorderX;
	public float progressBarBorderY;
	
	public int progressBarXOffset;
	public int progressBarYOffset;

	/// <summary>
	/// This is an unscaled length. Play puts the silver burst at half of it and the gold burst at
	/// its end.
	/// </summary>
	public int progressBarLength;

	public string bronzeTexture;
	public string silverTexture;
	public string goldTexture;

	public string littleBronzeTexture;
    public string littleSilverTexture;
    public string littleGoldTexture;

	public string distanceMeterFrameTexture;
	public string distanceMeterBarTexture;
	public string distanceMeterBackgroundTexture;
	
	public string midevikTexture;
	
	public StarBurst starburst;
	public StarBurst littleBronzeStarburst;
	public StarBurst littleSilverStarburst;

	public StarBurst littleGoldStarburst;

	public MeterBling meterBling;
	
	private float _uiScale;
	private RFR_GameLevel _gameLevel;
	private RFR_LevelSummary _levelSummary;
	
	private UIProgressBar _distanceMeter;
	private UISprite _background;

	private UISprite _midevik;
	
	private UIText _uiText;

	private UITextInstance _distanceText;
	
	/// <summary>
	/// The star position is computed once in Start and reused by every burst and by the final
	/// starburst in Play.
	/// </summary>
	private int _starPosX;
	private int _starPosY;

	private void Start()
	{
		_gameLevel = RFR_GameLevel.instance;
		_uiScale = UI.instance.scaleFactor;
		_levelSummary = _gameLevel.LevelSummary;

		// Each assigned reference is replaced with a new instance, so Play and Hide act on those
		// copies.
		starburst = Instantiate(starburst) as StarBurst;
		littleBronzeStarburst = Instantiate(littleBronzeStarburst) as StarBurst;
		littleSilverStarburst = Instantiate(littleSilverStarburst) as StarBurst;
		littleGoldStarburst = Instantiate(littleGoldStarburst) as StarBurst;
		meterBling = Instantiate(meterBling) as MeterBling;

		int xPos = Mathf.RoundToInt(progressBarBorderX * Screen.width);
		int yPos = Mathf.RoundToInt(progressBarBorderY * Screen.height);

		_distanceMeter = UIProgressBar.create(UIToolkitManager.instance.uiToolKitBackground, distanceMeterBarTexture, distanceMeterFrameTexture, progressBarXOffset, progressBarYOffset, xPos, yPos, false);
		_distanceMeter.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_distanceMeter.resizeTextureOnChange = true;
		// Play overwrites this value every frame, starting from 0.
		_distanceMeter.value = 0.5f;
		_distanceMeter.hidden = true;


		// The sprite starts at the left offset. Play moves it toward the right offset as the bar
		// fills.
		int midevikTransformX = xPos + Mathf.RoundToInt(midevikXOffsetLeft * _uiScale);
		int midevikTransformY = yPos + Mathf.RoundToInt(midevikYOffset * _uiScale);

		_midevik = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(midevikTexture, midevikTransformX, midevikTransformY, 0, true);
		_midevik.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_midevik.hidden = true;

		
		_starPosX = xPos + Mathf.RoundToInt(starXOffset * _uiScale);
		_starPosY = yPos + Mathf.RoundToInt(starYOffset * _uiScale);
		
		int textPosX = xPos + Mathf.RoundToInt(textXOffset * _uiScale);
		int textPosY = yPos + Mathf.RoundToInt(textYOffset * _uiScale);
		
		// xPos and yPos are reassigned only after the sprite, star and text offsets have used the
		// unshifted anchor, so only the background gets the bar offset.
		xPos = Mathf.RoundToInt(xPos + progressBarXOffset * _uiScale);
		yPos = Mathf.RoundToInt(yPos + progressBarYOffset * _uiScale);

		_background = UIToolkitManager.instance.uiToolKitBackBackGround.addSprite(distanceMeterBackgroundTexture, xPos, yPos, 0);
		_background.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_background.hidden = true;

		_uiText = new UIText(UIToolkitManager.instance.uiToolKitMiddleGround, "Hobo_24", "Hobo_24_0.png");
		// Play clears this placeholder text and rewrites it every frame.
		_distanceText = _uiText.addTextInstance("test", textPosX, textPosY, _uiScale, 0, Color.white, UITextAlignMode.Center, UITextVerticalAlignMode.Middle);
		_distanceText.hidden = true;
	}
	
	/// <summary>
	/// Run as a coroutine; it ends only when the large starburst finishes.
	/// </summary>
	public IEnumerator Play()
	{
		_distanceMeter.hidden = false;
		_background.hidden = false;
		
		_midevik.hidden = false;

		_distanceText.hidden = false;

		// Both values are clamped to 0..1. For example, with gold at 100, silver at 50 and an
		// escape of 60, endPosition is 0.6 and silverPosition is 0.5.
		float endPosition = Mathf.InverseLerp(0, _gameLevel.goldStarDistance, _gameLevel.escapedBy);
		float silverPosition = Mathf.InverseLerp(0f, _gameLevel.goldStarDistance, _gameLevel.silverStarDistance);
		
		float currentPosition = 0;


		//start bronze medal anim
		int barPos = Mathf.RoundToInt(_distanceMeter.localPosition.x + progressBarXOffset * _uiScale); 
		StartCoroutine(littleBronzeStarburst.Play(barPos, _starPosY, false));

		bool hasPlayedSilverBurst = false;
		bool hasPlayedGoldBurst = false;

		// If endPosition is 0, the loop is skipped and no bursts beyond bronze play.
		while(currentPosition < endPosition)
		{
			currentPosition += incrementAmount * GameTime.DeltaTime;
		
			// Clamping makes the last step land exactly on endPosition, which lets the exact
			// comparison with 1 below succeed.
			currentPosition = Mathf.Min(currentPosition, endPosition);
		
			// The check is strict, so the bar must pass the silver point, not just reach it.
			if(!hasPlayedSilverBurst && currentPosition > silverPosition)
			{
				Debug.Log("played silver starburst");

				hasPlayedSilverBurst = true;

				// progressBarLength / 2 is integer division. For example, a length of 201 puts the
				// silver burst 100 units along, before scaling.
				barPos = Mathf.RoundToInt(_distanceMeter.localPosition.x + (progressBarXOffset + progressBarLength / 2) * _uiScale); 
				StartCoroutine(littleSilverStarburst.Play(barPos, _starPosY, false));

			}

			// The gold burst only fires when endPosition is 1, that is, when escapedBy is at least
			// goldStarDistance.
			if(currentPosition == 1f && !hasPlayedGoldBurst)
			{
				Debug.Log("played gold starburst");

				hasPlayedGoldBurst = true;

				barPos = Mathf.RoundToInt(_distanceMeter.localPosition.x + (progressBarXOffset + progressBarLength) * _uiScale); 
				StartCoroutine(littleGoldStarburst.Play(barPos, _starPosY, false));

			}

			_distanceMeter.value = currentPosition;

			float xPosition = _distanceMeter.localPosition.x + Mathf.Lerp(midevikXOffsetLeft, midevikXOffsetRight, currentPosition) * _uiScale;

			_midevik.localPosition = _midevik.localPosition.SetX(xPosition);
			
			_distanceText.clear();
			
			// The counter runs from 0 to escapedBy as the bar fills. With endPosition at 0.6,
			// currentPosition at 0.3 and an escape of 60, it shows "30.0ft".
			float inverseEscapedLerp = Mathf.InverseLerp(0, endPosition, currentPosition);
			float distanceCounter = Mathf.Lerp(0, _gameLevel.escapedBy, inverseEscapedLerp);
			_distanceText.text = distanceCounter.ToString("F1") + distanceSuffix;
		
			yield return null;
		}
		
		meterBling.Stop();
		
		// The medal defaults to bronze. It becomes silver above silverStarDistance and gold above
		// goldStarDistance, both strictly greater. Easy mode forces bronze last. When neither
		// threshold is exceeded and easy mode is off, the summary's medal is not assigned here.
		string largeMedalTexture = bronzeTexture;
        string smallMedalTexture = littleBronzeTexture;

		Debug.Log("Midevik escaped by " + _gameLevel.escapedBy);

        if (_gameLevel.escapedBy > _gameLevel.silverStarDistance)
        {
            largeMedalTexture = silverTexture;
            smallMedalTexture = littleSilverTexture;
            _levelSummary.medal = Medal.silver;
        }

        if (_gameLevel.escapedBy > _gameLevel.goldStarDistance)
        {
            largeMedalTexture = goldTexture;
            smallMedalTexture = littleGoldTexture;
            _levelSummary.medal = Medal.gold;
        }

        if (RFR_GameManager.Instance.gameSaveData.isEasyModeOn)
        {
            largeMedalTexture = bronzeTexture;
            smallMedalTexture = littleBronzeTexture;
            _levelSummary.medal = Medal.bronze;
        }


        // The distance text fades out over 1.5 seconds while the large starburst plays.
        _distanceText.colorTo(1.5f, Color.white.Transparent(), Easing.Circular.easeInOut);

        // This waits for the large starburst so that Play's caller resumes only after it ends.
        yield return StartCoroutine(starburst.Play(_starPosX, _starPosY, true, largeMedalTexture, smallMedalTexture));
	}
	
	public void Hide()
	{
		_distanceMeter.hidden = true;
		
		_background.hidden = true;
		
		_distanceText.hidden = true;
		
		_midevik.hidden = true;
		
		starburst.Hide();
	}
}
