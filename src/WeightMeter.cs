/*
 * Animates the player's saved weight toward its new value on a progress bar, with one small sprite
 * per weight category. Start builds the bar, the background and the category sprites hidden, and
 * enlarges the sprite for the saved weight's category. Play, run as a coroutine, counts from the
 * saved weight toward that weight plus the calorie counter's weightloss. While counting it plays
 * the rising bling, fires a star burst on the first category change, and finally saves the result.
 * WeightToWeightCategory is the shared rule that maps a weight to an index into
 * weightCategoryInfos.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class WeightCategoryInfo{
	public float weight;
	public string spriteTexture;
	public int xOffset;
}

public class WeightMeter : MonoBehaviour {
	public float weightMeterXpos;
	public float weightMeterYpos;
	public int barXOffset;
	public int barYOffset;
	public int barXLeftOffset;
	public int barXRightOffset;
	public string weightMeterTexture;
	public string weightMeterBarTexture;
	public string weightMeterBackgroundTexture;
	public float bigMidevikScale = 1.1f;
	public float littleMidevikScale = 0.85f;
	public WeightCategoryInfo[] weightCategoryInfos;
	public float counterSpeed = 1;
	public StarBurst starBurst;
	public MeterBling meterBling;
	
	private UIProgressBar _weightMeter;
	private UISprite _background;
	private float _uiScale;
	private float _bertsWeight;
	private UISprite[] _littleBerts;
    private AudioSource _soundFX;
	public bool hasWeightCategoryChanged {get;set;}
	
	void Awake(){
		// The inspector fields hold templates, and each meter works on its own copies.
		starBurst = Instantiate(starBurst) as StarBurst;
		meterBling = Instantiate(meterBling) as MeterBling;
	}

	void Start () {
		_uiScale = UI.instance.scaleFactor;
        if (RFR_GameLevel.instance != null)
        {
            _soundFX = RFR_GameLevel.instance.LevelSummary.soundFX;
        }
		int x = Mathf.RoundToInt(weightMeterXpos*Screen.width);
		int y = Mathf.RoundToInt(weightMeterYpos*Screen.height);
        _weightMeter = UIProgressBar.create(UIToolkitManager.instance.uiToolKitBackground, weightMeterBarTexture, weightMeterTexture, barXOffset, barYOffset, x, y, false);
        _weightMeter.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_weightMeter.resizeTextureOnChange = true;

		// The background is placed at the bar's offset, scaled by the UI scale.
		int backgroundX = Mathf.RoundToInt(x+barXOffset*_uiScale);
		int backgroundY = Mathf.RoundToInt(y+barYOffset*_uiScale);
		_background = UIToolkitManager.instance.uiToolKitBackBackGround.addSprite(weightMeterBackgroundTexture, backgroundX, backgroundY, 0);
		_background.localScale = new Vector3(_uiScale, _uiScale, _uiScale);

		_littleBerts = new UISprite[weightCategoryInfos.Length];
		int categoryNumber = WeightToWeightCategory(RFR_GameManager.Instance.gameSaveData.bertsWeight);
		for(int i=0; i<_littleBerts.Length; i++){
			x = Mathf.RoundToInt(_weightMeter.localPosition.x+weightCategoryInfos[i].xOffset*_uiScale);
			// The category sprites sit half the bar's scaled height from its position, and y is
			// negated when passed to addSprite.
			y = Mathf.RoundToInt(_weightMeter.localPosition.y-_weightMeter.height*_uiScale*0.5f);
			_littleBerts[i] = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite(weightCategoryInfos[i].spriteTexture, x, -y, 0);
			_littleBerts[i].localScale = new Vector3(_uiScale, _uiScale, _uiScale)*littleMidevikScale;
			if(i==categoryNumber){
				_littleBerts[i].localScale = new Vector3(_uiScale, _uiScale, _uiScale)*bigMidevikScale;
			}
		}
		Hide();
	}
	
	public IEnumerator Play(){
		_weightMeter.hidden = false;
		_background.hidden = false;
		foreach(UISprite sprite in _littleBerts){
			sprite.hidden = false;
		}

		hasWeightCategoryChanged = false;
		float bertsStartingWeight = RFR_GameManager.Instance.gameSaveData.bertsWeight;
		Debug.Log("Midevik started weighing "+bertsStartingWeight+" pounds.");
		Debug.Log("Midevik started in weight range number "+WeightToWeightCategory(bertsStartingWeight));
		int startingWeightRange = WeightToWeightCategory(bertsStartingWeight);
		// The target weight is clamped to the save data's limits before counting starts.
		_bertsWeight = bertsStartingWeight+RFR_GameLevel.instance.calorieCounter.weightloss;
        _bertsWeight = Mathf.Clamp(_bertsWeight, GameSaveData.bertsMinWeight, GameSaveData.bertsMaxWeight);

        // The bar is full at the minimum weight and empty at the maximum; with limits 200 and 400,
        // a weight of 300 gives 0.5.
        _weightMeter.value = Mathf.InverseLerp(GameSaveData.bertsMaxWeight, GameSaveData.bertsMinWeight, bertsStartingWeight);
		
		yield return new WaitForSeconds(0.5f);
		float weightCounter = bertsStartingWeight;
		meterBling.Play(_soundFX);
		// MoveTowards lands exactly on the target, so the float comparison ends the loop; with
		// counterSpeed 0 the counter never moves.
		while(weightCounter != _bertsWeight){
			weightCounter = Mathf.MoveTowards(weightCounter, _bertsWeight, Time.deltaTime*counterSpeed);
            _weightMeter.value = Mathf.InverseLerp(GameSaveData.bertsMaxWeight, GameSaveData.bertsMinWeight, weightCounter);
			// This fires once, on the first frame the counter leaves the starting category.
			if(WeightToWeightCategory(weightCounter) != startingWeightRange && hasWeightCategoryChanged == false){
				hasWeightCategoryChanged = true;
				// The category he ends the count in, heavier or lighter than the start.
				int categoryToHighlight = WeightToWeightCategory(_bertsWeight);
				StartCoroutine(HighlightWeightCategory(categoryToHighlight));
			}
			yield return null;
		}
		meterBling.Stop();
		// The new weight is saved only after the count finishes.
		RFR_GameManager.Instance.gameSaveData.bertsWeight = _bertsWeight;
		Debug.Log("Midevik lost "+RFR_GameLevel.instance.calorieCounter.weightloss+" calories this level.");
		Debug.Log("Midevik finished weighing "+_bertsWeight+" pounds.");
		Debug.Log("Midevik finished in weight range number "+WeightToWeightCategory(_bertsWeight));
	}
	
	public void Hide(){
		_weightMeter.hidden = true;
		_background.hidden = true;
		foreach(UISprite sprite in _littleBerts){
			sprite.hidden = true;
		}
	}
	
	/// <summary>
	/// Returns the last index whose weight threshold is at or above the given weight, or 0 when
	/// none is; with thresholds 300, 250 and 200, a weight of 240 gives 1.
	/// </summary>
	public int WeightToWeightCategory(float weight){
		int returnValue = 0;
		for(int i=0; i<weightCategoryInfos.Length; i++){
			if(weight <= weightCategoryInfos[i].weight){
				returnValue = i;
			}
		}
		return returnValue;
	}
	
	private IEnumerator HighlightWeightCategory(int category){
		// Resets every category sprite to the small scale, then enlarges the chosen one.
		foreach(UISprite midevik in _littleBerts){
			midevik.localScale = new Vector3(_uiScale, _uiScale, _uiScale)*littleMidevikScale;
		}
		_littleBerts[category].localScale = new Vector3(_uiScale, _uiScale, _uiScale)*bigMidevikScale;
		int x = Mathf.RoundToInt(_littleBerts[category].localPosition.x);
		// The y is negated back because StarBurst.Play negates it again.
		int y = Mathf.RoundToInt(-_littleBerts[category].localPosition.y);
		StartCoroutine(starBurst.Play(x, y, false));
		yield return null;
	}
}
