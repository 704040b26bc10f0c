/*
 * Plays the opening cutscene. The camera eases in from an offset along x while the player walks to
 * his mark. After timeUntilInterruptable seconds, a tap skips ahead. When the pan ends or is
 * skipped, the music stops, the roar and panic events fire, and the tiger is moved to the player.
 * Awake hooks the tap and caches level objects. Start works out each crowd's end position and the
 * cutscene length, both of which Play relies on.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Cutscenes/Intro to Midevik")]
public class IntroCutscene : Cutscene {
    public float tigerTargetOffset = 0;
    public AudioSource music;

    private RFR_CameraController _cameraController;
    private RFR_PlayerController _playerController;
    private RFR_PlayerAnimator _playerAnimator;
    private TriggerMessager[] _messageTriggers;
    private RFR_Crowd[] _crowds;
    /// <summary>
    /// Where each crowd would stand after walking for the whole cutscene. A skip places them there
    /// at once.
    /// </summary>
    private Vector3[] _crowdFinalPositions;
    /// <summary>
    /// The longer of the walk and pan times. The main loop runs for this long.
    /// </summary>
    private float _introCutsceneLength;

    public float introPlayerWalkDistance = -10;
    public float introPlayerWalkTime = 10;
    public float introCameraPanDistance = -50;
    public float introCameraPanTime = 8;
    public float timeUntilInterruptable = 1.5f;

    private RFR_Tiger _tiger;
    private RFR_TigerAnimator _tigerAnimator;
    Vector3 _tigerStartPosition;

    bool _interruptable;
    bool _skipScene;

    Vector3 playerFinish;
    Vector3 cameraFinish;

    void Awake()
    {
        _cameraController = RFR_GameLevel.instance.CameraController;
        _playerController = RFR_GameLevel.instance.PlayerController;

        _playerAnimator = _playerController.GetComponent<RFR_PlayerAnimator>();

        _tiger = RFR_GameLevel.instance.Tiger;
        _tigerAnimator = _tiger.GetComponent<RFR_TigerAnimator>();
        _tigerStartPosition = _tiger.transform.position;

        RFR_TouchInput.Instance.Tapped += OnTap;
    }

    void Start()
    {
        _messageTriggers = FindObjectsOfType(typeof (TriggerMessager)) as TriggerMessager[];
        _crowds = FindObjectsOfType(typeof (RFR_Crowd)) as RFR_Crowd[];

		Music.RegisterMusic(music);
		
        // For example, walk 10 and pan 8 give 10, so the camera settles at 8 seconds while the
        // player walks for two more.
        if (introPlayerWalkTime > introCameraPanTime)
        {
            _introCutsceneLength = introPlayerWalkTime;
        }
        else
        {
            _introCutsceneLength = introCameraPanTime;
        }

        _crowdFinalPositions = new Vector3[_crowds.Length];
        for (int i = 0; i < _crowds.Length; i++)
        {
            Vector3 direction = _crowds[i].transform.rotation * Vector3.forward;
            // Forward direction times walkSpeed times the cutscene length, added to the current
            // position. A speed of 2 over 10 seconds puts a crowd 20 units ahead.
            _crowdFinalPositions[i] = direction * _crowds[i].walkSpeed * _introCutsceneLength + _crowds[i].transform.position;
        }
    }

    public override IEnumerator Play()
    {
        RFR_Messager.FireEventCutsceneStarted();
        StartCoroutine(FadeUpMusic(1));

        StartCoroutine(countDownInterrupt(timeUntilInterruptable));

        _cameraController.OnCutsceneStarted();

        playerFinish = _playerController.transform.position;
        // The player starts introPlayerWalkDistance along x from where he stands and walks back to
        // his current spot. A value of -10 brings him in from 10 units toward negative x.
        Vector3 playerStart = playerFinish + new Vector3(introPlayerWalkDistance, 0, 0);
        yield return new WaitForSeconds(0.016f);
        _playerAnimator.OnCutsceneAnimation("walk_copy", 0);
        _tigerAnimator.cutsceneAnimation = "Tiger_run";

        _tiger._cutscenePosition = _tigerStartPosition;
        _tiger._cutsceneRotation = Quaternion.LookRotation(Vector3.left);

        //Camera
        for (float i = 0; i < _introCutsceneLength; i += GameTime.ClampedDeltaTime)
        {
            // InverseLerp clamps to 1, so once introCameraPanTime has passed the offset stays at 0
            // while the player may still be walking.
            float cameraAnimProgress = Mathf.InverseLerp(0, introCameraPanTime, i);
            float cameraOffset = Mathfx.Sinerp(introCameraPanDistance, 0, cameraAnimProgress);
            _cameraController.CutscenePosition = CalcCameraPos(cameraOffset);
            // The shaker's rotation is multiplied into the fixed 25/180 view, so camera shake
            // still shows during the cutscene.
            _cameraController.CutsceneRotation = Quaternion.Euler(25, 180, 0) * _cameraController.cameraShaker.rotation;

            // Uses its own clamped progress, so the player reaches playerFinish at
            // introPlayerWalkTime however long the camera takes.
            float playerAnimProgress = Mathf.InverseLerp(0, introPlayerWalkTime, i);
            _playerController.CutscenePosition = Vector3.Lerp(playerStart, playerFinish, playerAnimProgress);
            _playerController.CutsceneRotation = Quaternion.LookRotation(Vector3.right);


            // A skip snaps the player to his mark, disables every TriggerMessager collider, moves
            // the crowds to their end positions and clears the shown message.
            if (_skipScene)
            {
                _playerController.CutscenePosition = playerFinish;

                foreach (TriggerMessager trigger in _messageTriggers)
                {
                    trigger.collider.enabled = false;
                }
            
                for (int j = 0; j < _crowds.Length; j++)
                {
                    _crowds[j].transform.position = _crowdFinalPositions[j];
                }

                RFR_MessageBoxManager.Instance.ClearMessage();
                yield return null;
                // The camera jumps to its end position one frame after the rest of the skip.
                _cameraController.CutscenePosition = CalcCameraPos(0);
                break;
            }
        
            yield return null;
        }

        // Taps from here on do nothing.
        _interruptable = false;

		music.Stop();
        RFR_Messager.FireEventTigerRoared();
        RFR_Messager.FireEventPanic();
        _playerAnimator.OnCutsceneAnimation("panic_copy", .5f);
        StartCoroutine(MoveTiger());

        // Play ends 0.2 seconds before the panic clip does. MoveTiger uses the same duration, so
        // the tiger's move and this wait run side by side.
        yield return new WaitForSeconds(_playerAnimator.animation["panic_copy"].length - .2f);
    }

    IEnumerator MoveTiger()
    {
        float timer = 0;

        float moveTime = _playerAnimator.animation["panic_copy"].length - .2f;

        Vector3 startPos = _tigerStartPosition;
        // The target is the player's position when the move starts, shifted by tigerTargetOffset
        // along x.
        Vector3 endPos = _playerController.transform.position + new Vector3(tigerTargetOffset, 0, 0);
        while (timer < moveTime)
        {
            // A linear path. With a 2-second move time, the tiger is halfway there after 1 second.
            float normalisedTime = timer / moveTime;
            _tiger._cutscenePosition = Vector3.Lerp(startPos, endPos, normalisedTime);

            timer += GameTime.ClampedDeltaTime;
            yield return null;
        }
    }

    Vector3 CalcCameraPos(float offset)
    {
        Vector3 boom = new Vector3(offset, 0, 0);

        Vector3 midPoint = _playerController.transform.position;
        // The player's z is scaled to 35 percent before the rotated distance vector is added. The
        // boom shifts only x.
        midPoint.z = midPoint.z * .35f;
        Quaternion angle = Quaternion.Euler(_cameraController.cameraZRotation, _cameraController.cameraXRotation, _cameraController.cameraYRotation);

        return midPoint + angle * Vector3.forward * _cameraController.cameraDistance + boom;
    }

    IEnumerator FadeUpMusic(float time)
    {
        float musicLevel = music.volume;
        music.volume = 0;

        music.Play();
        while (music.volume < musicLevel)
        {
            // Volume rises by 1/time per second and is capped at the starting level. With time 1
            // and a level of 0.5, the fade takes half a second.
            music.volume = Mathf.Min(musicLevel, music.volume + 1 / time * GameTime.ClampedDeltaTime);
            yield return null;
        }
    }

    IEnumerator countDownInterrupt(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        // Taps before this point are ignored.
        _interruptable = true;
    }

    void OnTap()
    {
        if (_interruptable)
        { 
            _skipScene = true;
        }
    }

    IEnumerator SkipToEnd()
    {
        // Jumps the player and camera straight to their end marks, then runs the same roar, panic
        // and tiger move that end Play.
        _playerController.CutscenePosition = playerFinish;
        _cameraController.CutscenePosition = CalcCameraPos(0);

		music.Stop();

        RFR_Messager.FireEventTigerRoared();
        RFR_Messager.FireEventPanic();
        _playerAnimator.OnCutsceneAnimation("panic_copy", .5f);
        StartCoroutine(MoveTiger());

        yield return new WaitForSeconds(_playerAnimator.animation["panic_copy"].length - .2f);

    }
	
	void OnDestroy()
	{
		Music.DeregisterMusic(music);
	}
}
