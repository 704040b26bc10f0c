/*
 * Plays a star reward effect on the middle UI layer: one large star that can zoom and fade into
 * place, then a ring of small stars that fly outward from it and fade. Start builds all the
 * sprites hidden and must run before Play. Hide fades them out and hides them half a second later.
 * Sound comes from the level summary's source when a level exists and is skipped otherwise.
 */
using UnityEngine;
using System.Collections;


public class StarBurst : MonoBehaviour {
    private AudioSource _soundFX;
    private UISprite _medalSprite;
	private UISprite[] _medalFXSprites;
	private float _uiScale;

	public string defaultLargeStarTexture;
	public string defaultSmallStarTexture;
    public float starRevealVolume;
    public AudioClip starRevealAudio;
    public float starBurstVolume;
    public AudioClip starBurstAudio;
    public float starAnimateScale = 3.0f;
    public float littleStarScale = 1.0f;
    public Vector3 starAnimatePosition = Vector3.zero;
    public float starAnimateTime = 1.0f;
    public int numberOfFxStars = 8;
    public float FxStarMovement = 50.0f;
    public float FxStarMovementTime = 3.0f;
    public float starBurstPitch = 1.0f;

	void Start () {
        // Without a level instance, _soundFX stays null and Play skips both sounds.
        if (RFR_GameLevel.instance != null)
        {
            _soundFX = RFR_GameLevel.instance.LevelSummary.soundFX;
        }
		_uiScale = UI.instance.scaleFactor;
		_medalSprite = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(defaultLargeStarTexture, 0, 0);
		_medalSprite.hidden = true;
		_medalSprite.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		// The ring size is fixed here from numberOfFxStars, and Play builds its target positions
		// from the same field.
		_medalFXSprites = new UISprite[numberOfFxStars];
		for(int i=0; i<_medalFXSprites.Length; i++){
			_medalFXSprites[i] = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(defaultSmallStarTexture, 0, 0);
			_medalFXSprites[i].localScale = new Vector3(_uiScale*littleStarScale, _uiScale*littleStarScale, _uiScale*littleStarScale);
			_medalFXSprites[i].hidden = true;
		}
	}
	
	/// <summary>
	/// Starts the full Play with the default textures and returns after one frame, without waiting
	/// for the animation to end.
	/// </summary>
	public IEnumerator Play(int x, int y, bool isPlayingZoom){
		StartCoroutine(Play(x, y, isPlayingZoom, defaultLargeStarTexture, defaultSmallStarTexture));
		yield return null;
	}

	public IEnumerator Play(int x, int y, bool isPlayingZoom, string largeStarTexture, string smallStarTexture){
		Vector3 finalPosition = new Vector3(x, -y, 0);
        // This is the resting scale set in Start, which the zoom tweens back to.
        Vector3 finalScale = _medalSprite.localScale;

		Vector3[] finalPositions = new Vector3[numberOfFxStars];
		for(int i=0; i<finalPositions.Length; i++){
			// Spreads the small stars evenly round a circle.
			Vector3 directionOffset = Quaternion.Euler (0, 0, 360f / finalPositions.Length * i)*Vector3.left; // use quaternion to make point for each rotation
			// Each target lies FxStarMovement scaled units from the centre. With 8 stars, 50 and
			// scale 1, star 2 is turned 90° from left and ends 50 units out along that direction.
			finalPositions[i] = finalPosition + FxStarMovement*_uiScale*directionOffset;
		}

        if (isPlayingZoom)
        {
            // The zoom starts offset by starAnimatePosition, at starAnimateScale and fully
            // transparent. Over starAnimateTime it then moves, shrinks and fades in to the final
            // place.
            _medalSprite.localPosition = finalPosition + starAnimatePosition * _uiScale;
            _medalSprite.localScale = new Vector3(starAnimateScale, starAnimateScale, starAnimateScale);
            _medalSprite.color = Color.white.Transparent();
            _medalSprite.setSpriteImage(largeStarTexture);
            _medalSprite.hidden = false;
            // Outside a level there is no sound source, and the star is shown without sound.
            if (_soundFX != null)
            {
                _soundFX.volume = starRevealVolume;
                _soundFX.PlayOneShot(starRevealAudio);
            }
            _medalSprite.positionTo(starAnimateTime, finalPosition, Easing.Circular.easeIn);
            _medalSprite.scaleTo(starAnimateTime, finalScale, Easing.Circular.easeIn);
            _medalSprite.colorTo(starAnimateTime, Color.white, Easing.Circular.easeIn);
            // Waiting here makes the burst start when the large star lands.
            yield return new WaitForSeconds(starAnimateTime);
        }
		if (_soundFX != null)
		{
			// The pitch is set on the shared source and left there after the sound.
			_soundFX.pitch = starBurstPitch;
			_soundFX.volume = starBurstVolume;
			_soundFX.PlayOneShot(starBurstAudio);
		}

        for (int i = 0; i < _medalFXSprites.Length; i++)
        {
            _medalFXSprites[i].localPosition = finalPosition;
            _medalFXSprites[i].setSpriteImage(smallStarTexture);
            _medalFXSprites[i].color = Color.white;
            _medalFXSprites[i].hidden = false;
            // Easing out makes the small stars fast at first and slow as they fade.
            _medalFXSprites[i].positionTo(FxStarMovementTime, finalPositions[i], Easing.Circular.easeOut);
            _medalFXSprites[i].colorTo(FxStarMovementTime, Color.white.Transparent(), Easing.Circular.easeOut);
        }
	}

	public void Hide(){
		// FinishHiding is called by name, so renaming it breaks the hide; its delay matches the
		// 0.5 second fade.
		Invoke("FinishHiding", 0.5f);
		foreach(UISprite sprite in _medalFXSprites){
			sprite.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
		}
		_medalSprite.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
	}

	private void FinishHiding(){
		foreach(UISprite sprite in _medalFXSprites){
			sprite.hidden = true;
		}
		_medalSprite.hidden = true;
	}
}
