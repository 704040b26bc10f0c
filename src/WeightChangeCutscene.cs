/*
 * Play eases the camera from its current transform to the target view over cameraMoveTime along a
 * Hermite curve. Two side coroutines start at the same moment on their own timers. One plays the
 * animation, swaps the mesh and queues a lost-weight or gained-weight message. The other spawns
 * the particle effect and plays the sound. Event times are animation frames that are divided by 30
 * to get seconds. Play then waits out the rest of the clip plus pauseAfterPlayingAnimation.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the camera to a set view of Midevik while he plays a weight change animation and his mesh is
/// swapped to match his saved weight.
/// </summary>
[AddComponentMenu("Cutscenes/Weight Change Cutscene")]
public class WeightChangeCutscene : Cutscene
{
	public  float distanceFromMidevik;
    public  Vector3 cameraAngle;
	public  Vector3 cameraTargetOffset;
	public  float cameraMoveTime;
    public  float pauseBeforePlayingAnimation;
    public  float pauseAfterPlayingAnimation;
    
    public AnimationClip bertsWeightChangeAnimation;
    /// <summary>
    /// The frame, counted at 30 per second from the start of the animation, at which the mesh is
    /// swapped.
    /// </summary>
    public  float meshChangeAnimEvent;
    /// <summary>
    /// The frame, at 30 per second, for the effect. Its wait also adds pauseBeforePlayingAnimation.
    /// </summary>
    public  float weightChangeEffectEvent;
    
	public AudioSource audioSource;
    public ParticleSystem weightChangeEffect;
    public Vector3 weightChangeEffectPosition;

	RFR_CameraController _cameraController;
	RFR_PlayerController _playerController;
    RFR_PlayerAnimator _playerAnimator;
    BertsMeshManager bertsMeshManager;
    RFR_GameLevel _gameLevel;
    RFR_LevelSummary _levelSummary;
    QueueMessager _queueMessager;

    void Awake()
    {
        _gameLevel = RFR_GameLevel.instance;
		_cameraController = _gameLevel.CameraController;
		_playerController = _gameLevel.PlayerController;
		_levelSummary = _gameLevel.LevelSummary;
		_queueMessager = _gameLevel.QueueMessagerInstance;

        _playerAnimator = _playerController.GetComponent<RFR_PlayerAnimator>();
        bertsMeshManager = _playerController.GetComponent<BertsMeshManager>();
    }

    void Start()
    {
        SoundFX.RegisterAudioSource(audioSource);
    }

	public override IEnumerator Play()
	{
		RFR_MessageBoxManager.Instance.ClearMessage();
		Vector3 startPosition = _cameraController.transform.position;
		Quaternion startRotation = _cameraController.transform.rotation;

		// Seeding the cutscene poses from the live transforms keeps the first frame where the
		// camera and player already are.
		_cameraController.CutscenePosition = startPosition;
		_cameraController.CutsceneRotation = startRotation;
		_playerController.CutscenePosition = _playerController.transform.position;
		_playerController.CutsceneRotation = _playerController.transform.rotation;

		RFR_Messager.FireEventCutsceneStarted(); 
		_cameraController.OnCutsceneStarted();

		// The camera ends distanceFromMidevik from Midevik along cameraAngle, looking at Midevik plus
		// cameraTargetOffset.
		Vector3 endPosition = _playerController.transform.position + Quaternion.Euler(cameraAngle) * Vector3.forward * distanceFromMidevik;
		Quaternion endRotation = Quaternion.LookRotation(_playerController.transform.position + cameraTargetOffset - endPosition);

        float cutsceneTime = 0;
        StartCoroutine(WeightChangeEvent());
        StartCoroutine(WeightChangeEffectEvent());

		while (cutsceneTime < cameraMoveTime)
        {   
			// Time is clamped to cameraMoveTime, so the last frame lands exactly on the end pose.
			// A cameraMoveTime of 0 skips the loop.
			cutsceneTime = Mathf.Min(cutsceneTime + GameTime.ClampedDeltaTime, cameraMoveTime);
            float normalisedTime = cutsceneTime / cameraMoveTime;
			float smoothTime = Mathfx.Hermite(0, 1, normalisedTime);
			_cameraController.CutscenePosition  = Vector3.Lerp(startPosition, endPosition, smoothTime);
            _cameraController.CutsceneRotation = Quaternion.Lerp(startRotation, endRotation, smoothTime);
            yield return null;
        }

        // For example, a 3-second clip, a 1-second move and a 0.5-second pause leave 2.5 seconds
        // to wait. A result of zero or less skips the wait.
        float timeLeft = bertsWeightChangeAnimation.length - cameraMoveTime + pauseAfterPlayingAnimation;
        if (timeLeft > 0)
        {
            yield return new WaitForSeconds(timeLeft);
        }
	}

    IEnumerator WeightChangeEvent()
    {
        yield return new WaitForSeconds(pauseBeforePlayingAnimation);
        _playerAnimator.OnCutsceneAnimation(bertsWeightChangeAnimation.name, .2f);
        // For example, a meshChangeAnimEvent of 45 waits 1.5 seconds after the animation starts.
        yield return new WaitForSeconds(meshChangeAnimEvent / 30);

        if (bertsMeshManager != null)
        {
            WeightMeter weightMeter = RFR_GameLevel.instance.LevelSummary.weightMeter;
            float bertsWeight = RFR_GameManager.Instance.gameSaveData.bertsWeight;
            // The mesh is chosen by the weight meter's category for the saved weight.
            int meshIndex = weightMeter.WeightToWeightCategory(bertsWeight);
            bertsMeshManager.SwitchMesh(meshIndex);

            yield return new WaitForSeconds(1);

            // Weightloss is calories in minus calories out, so a negative value means more was
            // burnt than eaten. A value of exactly zero queues no message.
            if (_gameLevel.calorieCounter.weightloss < 0)
            {
                int randomIndex = Random.Range(0, _levelSummary.midevikLostWeightMessages.Length);
                _queueMessager.QueueMessage(_levelSummary.midevikLostWeightMessages[randomIndex]);
            }
            if (_gameLevel.calorieCounter.weightloss > 0)
            {
                int randomIndex = Random.Range(0, _levelSummary.midevikGainedWeightMessages.Length);
                _queueMessager.QueueMessage(_levelSummary.midevikGainedWeightMessages[randomIndex]);
            }
        }
    }

    IEnumerator WeightChangeEffectEvent()
    {
        // For example, frame 60 with a 0.5-second pause fires 2.5 seconds after Play starts.
        yield return new WaitForSeconds((weightChangeEffectEvent / 30) + pauseBeforePlayingAnimation);
        Instantiate(weightChangeEffect, _playerController.transform.position + weightChangeEffectPosition, Quaternion.identity);
        audioSource.Play();
    }

    void OnDestroy()
    {
        SoundFX.DeregisterAudioSource(audioSource);
    }
}
