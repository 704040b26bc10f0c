/*
 * Runs the end-of-level summary: music, a completion message, the distance and weight meters (or a
 * star burst in turbo mode), then buttons to go to the main menu, retry or move on. Start must run
 * before ShowLevelSummary, because it copies the audio, cutscene, star burst and weight meter
 * prefabs and builds the hidden, disabled buttons. ShowLevelSummary picks one of two coroutines,
 * and each ends by revealing the buttons and calling UpdateGameData, which writes progress into
 * the shared save data and saves it. Each button handler may first play the weight change cutscene
 * and then asks RFR_LoadManager for the next scene.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/UI/LevelSummary")]
public class RFR_LevelSummary : MonoBehaviour {
    /// <summary>
    /// Raised once per summary, from whichever coroutine ShowLevelSummary starts, before any meter
    /// or star burst plays.
    /// </summary>
    public event System.Action LevelSummaryStarted;
    private UIButton _mainMenu;
	private UIButton _keepPlaying;
    private UIButton _retry;
    private UISprite _background;
	
	public AudioSource music;
	public AudioSource soundFX;
	
	public LevelSummaryComments levelSummaryComments = null;
	/// <summary>
	/// Duration handed to FadeTo in the normal summary; turbo mode uses FadeUp with a fixed 0.5
	/// instead.
	/// </summary>
	public float musicFadeTime = 0.5f;
	public string mainMenuTexture;	
	public string mainMenuHighlightTexture;	
	public string retryTexture;	
	public string retryHighlightTexture;
	
	public string keepPlayingTexture;	
	public string keepPlayingHighlightTexture;
	public string backgroundTexture 					= "Background.png";

	public string lightningTexture;
	public string littleLightningTexture;
	
	public string comicsTexture;
	public string comicsHighlightTexture;
	/// <summary>
	/// Set to bronze in Start; UpdateGameData copies it into the level's save entry only when it
	/// compares lower than the stored medal.
	/// </summary>
	public Medal medal { get; set; }
	
	public float buttonYPos;
	public float buttonInset;
	public float scalesYPos;
	public int medalYOffset;
	
	public string unlockedLevelMessage					= "TEMP  New level unlocked.";
	public string newHighScoreMessage					= "TEMP New high score.";
	public string unlockedComicMessage					= "TEMP New Comic Unlocked.";
	public string unlockedChapterMessage				= "TEMP New Chapter Unlocked.";
	public string newChapterHighScore					= "TEMP New Chapter high score.";
    
	public string[] midevikLostWeightMessages;
	public string[] midevikGainedWeightMessages;
	
	public float StarBurstXPos							= 0.5f;
	public float StarBurstYPos							= 0.5f;
	
	/// <summary>
	/// Copied from UI.instance.scaleFactor in Start and used to scale the buttons and the distance
	/// between them.
	/// </summary>
	private float _uiScale								= 1.0f;
	
    private RFR_GameLevel _gameLevel;
    /// <summary>
    /// Volume the music prefab was authored with, captured before the summary sets the volume to
    /// zero; FadeUp uses it as its target.
    /// </summary>
    private float _musicLevel;
	/// <summary>
	/// Latch set by ShowLevelSummary; see its summary.
	/// </summary>
	private bool _isActive;
	
	public DistanceMeter distanceMeter;
	public WeightMeter weightMeter;
	public StarBurst starBurst;
	public Cutscene weightChangeCutscene;
	
	void Start() {
		// The prefabs are replaced by instances so volume changes and registration act on copies
		// owned by this summary, which OnDestroy deregisters.
		soundFX = Instantiate(soundFX) as AudioSource;
		music = Instantiate(music) as AudioSource;
		
		weightChangeCutscene = Instantiate(weightChangeCutscene) as Cutscene;
		starBurst = Instantiate(starBurst) as StarBurst;
		weightMeter = Instantiate(weightMeter) as WeightMeter;
		SoundFX.RegisterAudioSource(soundFX);
		Music.RegisterMusic(music);
		// Must be read before any coroutine zeroes music.volume, or FadeUp would fade up to
		// silence.
		_musicLevel = music.volume;
		medal = Medal.bronze;
		
		_uiScale = UI.instance.scaleFactor;
		_gameLevel = RFR_GameLevel.instance;
		_queueMessager = _gameLevel.QueueMessagerInstance;
		
		int x = Mathf.RoundToInt(Screen.width / 2);
		int y = Mathf.RoundToInt(Screen.height * 0.5f);		
		y = Mathf.RoundToInt(Screen.height * scalesYPos);		
		// Main menu sits right of centre by buttonInset times the scale and retry sits the same
		// distance left, with keep playing on centre; for a 1024-wide screen, scale 1 and inset
		// 200 that gives 712, 312 and 512.
		int offset = Mathf.RoundToInt(x + _uiScale * buttonInset);
		y = Mathf.RoundToInt(Screen.height * buttonYPos);
		_mainMenu = UIButton.create(	UIToolkitManager.instance.uiToolKitMiddleGround, 
		                            	mainMenuTexture, 
		                            	mainMenuHighlightTexture, 
		                            	offset, 
		                            	y ); 
		_mainMenu.centerize();
		// localPosition takes a negated y, so a larger buttonYPos fraction puts the buttons
		// further down the screen.
		_mainMenu.localPosition = new Vector3(offset, -y, 0.0f);
		_mainMenu.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_mainMenu.onTouchUpInside += ReturnToMainMenu;
		// All three buttons start hidden and disabled so nothing can be pressed until a summary
		// coroutine finishes and reveals them.
		_mainMenu.hidden = true;	
		_mainMenu.disabled = true;
		
		offset = (int)(x - (_uiScale * buttonInset));
		_retry = UIButton.create( 	UIToolkitManager.instance.uiToolKitMiddleGround, 
		                        	retryTexture, 
		                        	retryHighlightTexture, 
		                        	0, 
		                        	0); 
		_retry.centerize();
		_retry.localPosition = new Vector3(offset, -y, 0.0f);
		_retry.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_retry.onTouchUpInside += RetryLevel;
		_retry.hidden = true;
		_retry.disabled = true;

		_keepPlaying = UIButton.create( UIToolkitManager.instance.uiToolKitMiddleGround, 
		                               	keepPlayingTexture, 
		                               	keepPlayingHighlightTexture, 
		                               	x, 
		                               	0); 
		_keepPlaying.centerize();
		_keepPlaying.localPosition = new Vector3(x, -y, 10.0f);
		_keepPlaying.localScale = new Vector3(_uiScale, _uiScale, _uiScale);
		_keepPlaying.hidden = true;	
		_keepPlaying.disabled = true;
		_keepPlaying.onTouchUpInside += NextLevel;

		_background = UIToolkitManager.instance.uiToolKitBackBackGround.addSprite(	backgroundTexture, 
		                                                                		Screen.width / 2, 
		                                                                        Screen.height / 2, 
		                                                                        0, 
		                                                                        true );
		// Twice the screen size so the centred sprite covers the whole screen under any scaling;
		// it starts transparent and hidden.
		_background.setSize(Screen.width * 2, Screen.height * 2);
		_background.color = Color.white.Transparent();
		_background.hidden = true;
	}
	
	/// <summary>
	/// A second call while a summary is already showing does nothing; _isActive is never cleared
	/// here, so the summary runs only once per instance.
	/// </summary>
	public void ShowLevelSummary(bool isTurboMode) {
		if (!_isActive) {
			_isActive = true;
			if (isTurboMode) {
				StartCoroutine(ShowLevelSummaryTurboModeCoroutine());
			} else {
				StartCoroutine(ShowLevelSummaryCoroutine());
			}
		}
	}	
	
	/// <summary>
	/// Normal sequence: the music starts at zero and FadeTo is asked for volume 1.0 over
	/// musicFadeTime, then a message, the started event, a one second pause, the distance meter,
	/// another second, and the weight meter, each awaited in turn.
	/// </summary>
	private IEnumerator ShowLevelSummaryCoroutine() {
		music.volume = 0.0f;
		music.Play();
		music.FadeTo(this, 1.0f, musicFadeTime);
		
		DisplayRandomCompletionMessage();
		if (LevelSummaryStarted != null) {
			LevelSummaryStarted();
		}
		yield return new WaitForSeconds(1.0f);
		
		yield return StartCoroutine(distanceMeter.Play());
		
		yield return new WaitForSeconds(1.0f);
		
		yield return StartCoroutine(weightMeter.Play());
		
		// The buttons only become usable after both meters have finished, so the weight meter's
		// hasWeightCategoryChanged is settled before any handler reads it.
		_mainMenu.hidden = false;	
		_mainMenu.disabled = false;
		_keepPlaying.hidden = false;	
		_keepPlaying.disabled = false;
		_retry.hidden = false;
		_retry.disabled = false;
		
		// Runs last, so save data is written only when the whole sequence has completed.
		UpdateGameData(false);
	}
	
	/// <summary>
	/// Turbo sequence: fades the music up in parallel, records the turbo completion and comic
	/// messages, then plays the star burst before revealing the buttons.
	/// </summary>
	private IEnumerator ShowLevelSummaryTurboModeCoroutine() {
		if (LevelSummaryStarted != null) {
			LevelSummaryStarted();
		}

		StartCoroutine(FadeUp(0.5f));
		LevelData[] leveldatas = RFR_GameManager.Instance.gameSaveData.levelDatas;
		// Only the first turbo completion of a level counts, so a repeated turbo run shows no
		// unlock or progress message.
		if (leveldatas[_gameLevel.Id].isCompletedInTurboMode == false) {
			bool unlockedComic = false;
			leveldatas[_gameLevel.Id].isCompletedInTurboMode = true;
			
			int lightningStrikeCount = 0;
			// The count is taken over every level after the current one has been marked, so it
			// already includes this run.
			foreach (LevelData data in leveldatas) {
				if (data.isCompletedInTurboMode) {
					lightningStrikeCount++;
				}
			}
			foreach (int unlockAmount in RFR_GameManager.Instance.ComicUnlockAmounts) {
				// Fires on an exact match only; if two entries equal the count, the message is
				// drawn once for each.
				if (lightningStrikeCount == unlockAmount) {
					// new comic unlocked
					unlockedComic = true;
					RFR_MessageBoxManager.Instance.DrawMessage(unlockedComicMessage, MessagePosition.atLeftEdge);
				}
			}
			
			// informational message for when it's close to unlocking a new comic
			if (!unlockedComic) {
				// Takes the first entry in array order that exceeds the count; with amounts {3, 6,
				// 10} and a count of 4 it reports 2 more strikes to go and stops.
				for (int i = 0; i < RFR_GameManager.Instance.ComicUnlockAmounts.Length; i++) {
					if (lightningStrikeCount < RFR_GameManager.Instance.ComicUnlockAmounts[i]) {
						int lightningStrikesToGo = RFR_GameManager.Instance.ComicUnlockAmounts[i] - lightningStrikeCount;
						RFR_MessageBoxManager.Instance.DrawMessage("Collect " + lightningStrikesToGo + " more lightning strikes to unlock the next thrilling comic strip.", MessagePosition.atLeftEdge);
						break; // quit now because we found the closest unlock amount
					}
				}
			}
		}
		
		yield return new WaitForSeconds(1.0f);
		int x = Mathf.RoundToInt(Screen.width * StarBurstXPos);
		int y = Mathf.RoundToInt(Screen.height * StarBurstYPos);
		// Awaited, so the buttons below appear only after the star burst finishes and half a
		// second has passed.
		yield return StartCoroutine(starBurst.Play(x, y, true, lightningTexture, littleLightningTexture));
		
		yield return new WaitForSeconds(0.5f);
		starBurst.Hide();
		_mainMenu.hidden = false;
		_mainMenu.disabled = false;
		_retry.hidden = false;
		_retry.disabled = false;
		_keepPlaying.hidden = false;
		_keepPlaying.disabled = false;
		// Passing true skips the level data updates; the turbo flag set above is saved by the
		// SaveData call inside.
		UpdateGameData(true);
		yield return null;
	}
	
	private void DisplayRandomCompletionMessage() {
		Comment comment = levelSummaryComments.RandomComment;
		
		// An empty heading selects the one-text overload so no blank heading is drawn.
		if (comment.heading.Length == 0) {
			RFR_MessageBoxManager.Instance.DrawMessage(comment.comment, MessagePosition.atLeftEdge);
		} else {
			RFR_MessageBoxManager.Instance.DrawMessage(comment.heading, comment.comment, MessagePosition.atLeftEdge);
		}
	}
	
	private void ReturnToMainMenu(UIButton sender) {
		StartCoroutine(ReturnToMainMenuCoroutine());
	}
	
	/// <summary>
	/// If the weight category changed, the cutscene is awaited before any scene load, so leaving
	/// the summary always shows it first.
	/// </summary>
	private IEnumerator ReturnToMainMenuCoroutine() {
		UI.instance.playSound(UI.instance.buttonClick);
		if (weightMeter.hasWeightCategoryChanged) {
			Debug.Log("Playing weight change cutscene.");
			yield return StartCoroutine(weightChangeCutscene.Play());
		}
		
		yield return null;
		// Destination order: scene index 37 goes to CutsceneSelector, otherwise turbo mode goes to
		// the turbo level select and anything else to the normal level select.
		if (Application.loadedLevel == 37) {
			RFR_LoadManager.Instance.LoadLevel("CutsceneSelector");
		} else if (RFR_GameManager.Instance.IsTurbo) {
			RFR_LoadManager.Instance.LoadFrontEnd(FrontEndMode.turboLevelSelect);
		} else {
			RFR_LoadManager.Instance.LoadFrontEnd(FrontEndMode.levelSelect);
		}
			
	}
	
	/// <summary>
	/// Turbo mode jumps to another unfinished turbo level at once, without the click sound or
	/// cutscene used by the normal path.
	/// </summary>
	private void NextLevel(UIButton sender) {
		if (RFR_GameManager.Instance.IsTurbo) {
			NextTurboLevel();
		} else {
			StartCoroutine(NextLevelCoroutine());
		}
	}

	private IEnumerator NextLevelCoroutine() {
		UI.instance.playSound(UI.instance.buttonClick);
		
		if (weightMeter.hasWeightCategoryChanged) {
			Debug.Log("Playing weight change cutscene.");
			// Before the cutscene the meters are hidden and the buttons disabled and faded out, so
			// none of them can start a second load while it plays.
			distanceMeter.Hide();
			weightMeter.Hide();
			_retry.disabled = true;
			_mainMenu.disabled = true;
			_keepPlaying.disabled = true;
			_retry.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
			_mainMenu.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
			_keepPlaying.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
			yield return StartCoroutine(weightChangeCutscene.Play());
		}
		yield return null;
		
		// The next level is taken to be the following scene in build order.
		RFR_LoadManager.Instance.LoadLevel(Application.loadedLevel + 1);
	}
	
	private void NextTurboLevel() {
		// walk through the level data to see if there's any more levels they can play
		// turbo independant, where they're not complete via the TurboMode yet.
		int levelId = _gameLevel.Id;
		bool foundLevel = false;
		
		// Scans the level ids after the current one, up to 35, for the first level with a gold
		// medal that has not yet been completed in turbo mode; at id 35 the loop never runs.
		while(levelId < 35) {
			levelId++;
			
			bool hasFinishedLevel = RFR_GameManager.Instance.gameSaveData.levelDatas[levelId].medal == Medal.gold;
			bool hasCompletedLevelInTurbo = RFR_GameManager.Instance.gameSaveData.levelDatas[levelId].isCompletedInTurboMode;
			if (hasFinishedLevel && !hasCompletedLevelInTurbo) {
				foundLevel = true;
				break;
			}
		}
		
		if (foundLevel) {
			// Scene index is the level id plus 2, so a match at level id 5 loads scene 7.
			RFR_LoadManager.Instance.LoadLevel(levelId + 2);
		} else {
			RFR_LoadManager.Instance.LoadFrontEnd(FrontEndMode.turboLevelSelect);
		}
	}
	
	/// <summary>
	/// The click sound plays here, before the coroutine, unlike the main menu and next level paths
	/// that play it inside theirs.
	/// </summary>
	private void RetryLevel(UIButton sender) {
		UI.instance.playSound(UI.instance.buttonClick);
		StartCoroutine(RetryLevelCoroutine());
	}
	
	private IEnumerator RetryLevelCoroutine() {
		if (weightMeter.hasWeightCategoryChanged) {
			Debug.Log("Playing weight change cutscene.");
			distanceMeter.Hide();
			weightMeter.Hide();
			_retry.disabled = true;
			_mainMenu.disabled = true;
			_keepPlaying.disabled = true;
			_retry.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
			_mainMenu.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
			_keepPlaying.colorTo(0.5f, Color.white.Transparent(), Easing.Circular.easeInOut);
			yield return StartCoroutine(weightChangeCutscene.Play());
		}
		yield return null;
		
		// Reloads the scene that is currently loaded.
		RFR_LoadManager.Instance.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Taken from the game level in Start; messages queued on it are not drawn by this class.
	/// </summary>
	private QueueMessager _queueMessager;
	private void UpdateGameData(bool isTurboMode) {
		if (!isTurboMode) { // update normal game data
			LevelData leveldata = RFR_GameManager.Instance.gameSaveData.levelDatas[_gameLevel.Id];
			// Weight loss is overwritten on every normal completion, whether or not the score
			// improved.
			leveldata.weightloss = _gameLevel.calorieCounter.weightloss;

			// A new high score needs easy mode off and a strictly greater escapedBy; an equal
			// score changes nothing here.
			if (!RFR_GameManager.Instance.gameSaveData.isEasyModeOn && _gameLevel.escapedBy > leveldata.escapedBy) {
				if (medal < leveldata.medal) {
					leveldata.medal = medal;
				}
				
				_queueMessager.QueueMessage(newHighScoreMessage);
				
				// set the score
				leveldata.escapedBy = _gameLevel.escapedBy;
				
				// if the current chapter is complete
				if (RFR_GameManager.Instance.IsCurrentChapterComplete(_gameLevel.Id)) {
					int chapter = RFR_GameManager.Instance.CurrentChapter(_gameLevel.Id);
					
					GameCenterCentre.UploadChapterScore(chapter, _gameLevel.escapedBy);
				}
			}
			
			// Level id 35 has no following entry to unlock; for other ids the next entry moves
			// from locked to none only once, so the unlock message is not repeated.
			if (_gameLevel.Id != 35) {
				LevelData unlockedLeveldata = RFR_GameManager.Instance.gameSaveData.levelDatas[_gameLevel.Id + 1];
				if (unlockedLeveldata.medal == Medal.locked) {
					unlockedLeveldata.medal = Medal.none; // unlock the next level
					_queueMessager.QueueMessage(unlockedLevelMessage);
					
					// Unlocking level id 12 or 24 also queues the chapter message.
					if ((_gameLevel.Id + 1) == 12 || (_gameLevel.Id + 1) == 24) {
						_queueMessager.QueueMessage(unlockedChapterMessage);
					}
				}
			}
		}
		// Saves in both modes, including the turbo flag written by the turbo coroutine.
		RFR_GameManager.Instance.SaveData();
	}
	
	private IEnumerator FadeUp(float time) {
		music.volume = 0.0f;
		music.Play();
		while (music.volume < _musicLevel) {
			// The volume rises at 1/time units per second, capped at _musicLevel; with time 0.5 it
			// gains 2 per second, so a level of 0.6 is reached after about 0.3 seconds.
			music.volume = Mathf.Min(_musicLevel, music.volume + ((1.0f / time) * GameTime.ClampedDeltaTime));
			yield return null;
		}		
	}
	
	private IEnumerator FadeDown(float time) {
		while (music.volume > 0.0f) {
			// Mirror of FadeUp: falls at 1/time units per second and stops at exactly zero.
			music.volume = Mathf.Max(0.0f, music.volume - ((1.0f / time) * GameTime.ClampedDeltaTime));
			yield return null;
		}		
	}
	
	void OnDestroy() {
		// Pairs with the registrations in Start so the shared sound managers drop the instances
		// this summary owned.
		Music.DeregisterMusic(music);
		SoundFX.DeregisterAudioSource(soundFX);
	}	
}
