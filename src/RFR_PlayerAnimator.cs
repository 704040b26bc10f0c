/*
 * Drives Bert's legacy Animation clips from the player controller's state machine. Start assigns
 * layers to the clips, syncs the locomotion layer and limits eating to one bone subtree. It then
 * attaches enter, per-frame and exit handlers to the controller's delegate arrays, indexed by the
 * state enum. While moving, walk, jog and run are crossfaded or blended by horizontal speed; the
 * other states crossfade a single clip.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/Animator")]
public class RFR_PlayerAnimator : MonoBehaviour {

  /// <summary>
  /// Overwritten in Start by the first Animation found on this object or its children.
  /// </summary>
  public Animation animation;

  /// <summary>
  /// Horizontal speed thresholds in units per second. The bands in MovingState expect walkSpeed
  /// &lt; jogSpeed &lt; runSpeed.
  /// </summary>
  public float walkSpeed;

  public float jogSpeed;

  public float runSpeed;

  public float sprintSpeed;

  /// <summary>
  /// These values are divided by 30 where used, so the default 10 gives a crossfade of about 0.33
  /// s.
  /// </summary>
  public float toIdleBlendTime        = 10f;
  public float toPantingBlendTime     = 10f;
  public float toFallDownBlendTime    = 10f;
  public float toDraggedOffBlendTime  = 10f;
  public float toBodySlamBlendTime    = 10f;

  public Transform animIsolateTransformEating;

  RFR_PlayerController _playerController;

  CharacterController _characterController;

  float _playerSpeed;

  void Start() {
    animation = GetComponentInChildren<Animation>();
    // Idle, barge and stumbling sit on layer 0. Walk, jog and run sit on layer 1, which is synced
    // so their cycles stay in phase while blended. Roll and eating sit on layer 2, which takes
    // precedence over the lower layers.
    animation["roll_copy"].layer = 2;
    animation["idle_copy"].layer = 0;
    animation["walk_copy"].layer = 1;
    animation["jog_copy"].layer = 1;
    animation["run_copy"].layer = 1;
    animation.SyncLayer(1);
    animation["eating_copy"].layer = 2;
    animation["barge_copy"].layer = 0;
    animation["stumbling_copy"].layer = 0;

    // Restricts eating_copy to this transform and its children, so on layer 2 it overrides only
    // that part of the body while the rest follows the lower layers.
    animation["eating_copy"].AddMixingTransform(animIsolateTransformEating);
    
    _playerController = GetComponent<RFR_PlayerController>();
    if (_playerController == null) {
      Debug.LogError("No RFR_PlayerController component found");
    }

    _characterController = GetComponent<CharacterController>();
    if (_characterController == null) {
      Debug.LogError("No CharacterController component found");
    }

    // Slots are indexed by casting the state enum. Running, charging and eating all share the
    // moving handlers, so one speed-driven blend serves all three.
    _playerController.stateMethods[(int)RFR_PlayerController.state.idle]         += Waiting;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.running]  += MovingStateEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.running]       += MovingState;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.rolling]  += RollingEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.rolling]       += Rolling;
    _playerController.exitStateMethods[(int)RFR_PlayerController.state.rolling]    += RollingExit;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.charging]  += MovingStateEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.charging]       += MovingState;
    _playerController.exitStateMethods[(int)RFR_PlayerController.state.charging]    += MovingStateExit;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.falling]  += FallingOverEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.falling]       += FallingOver;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.drag]     += BeingDraggedOffEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.drag]          += BeingDraggedOff;
    _playerController.stateMethods[(int)RFR_PlayerController.state.lyingDown]     += LyingDown;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.lyingDown] += LyingDownEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.gettingUp]     += GettingUp;
    _playerController.exitStateMethods[(int)RFR_PlayerController.state.gettingUp] += GettingUpExit;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.eating]   += MovingStateEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.eating]        += MovingState;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.panting] += PantingEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.panting]      += Panting;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.cutscene] += CutsceneEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.cutscene]      += Cutscene;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.stumble]  += StumblingEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.stumble]       += Stumbling;
    _playerController.exitStateMethods[(int)RFR_PlayerController.state.stumble]   += StumblingExit;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.bodySlam] += BodySlamEnter;
    _playerController.stateMethods[(int)RFR_PlayerController.state.bodySlam]      += BodySlam;
    _playerController.exitStateMethods[(int)RFR_PlayerController.state.bodySlam]  += BodySlamExit;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.smashing] += SmashingEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.smashing] += Smashing;
    _playerController.exitStateMethods[(int)RFR_PlayerController.state.smashing] += SmashingExit;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.shoved] += BeingShovedEnter;

    // The roll starts frozen. Rolling sets its speed from velocity, and RollingExit freezes it
    // again.
    animation["roll_copy"].speed = 0;
  }

  void MovingStateEnter() { }
  void MovingState() {

    // Roll and run are faded toward zero first; the speed bands below can raise run again.
    animation.Blend("roll_copy", 0f);
    animation.Blend("run_copy", 0f);

    _playerSpeed = Mathf.Abs(_characterController.velocity.x);

    // Speeds from 0.01 up to 0.1 match no band, so the previous frame's blend carries on.
    if (_playerSpeed < 0.01f) {
      animation.CrossFade("idle_copy", toIdleBlendTime / 30.0f, PlayMode.StopAll);

    } else if (_playerSpeed >= 0.1f && _playerSpeed < walkSpeed) {

      // Walk playback scales with speed: with walkSpeed 2 and a speed of 1, the clip runs at half
      // rate.
      float walkSpeedMultiplier = Mathf.InverseLerp(0, walkSpeed, _playerSpeed);
      animation["walk_copy"].speed = walkSpeedMultiplier;
      animation.CrossFade("walk_copy", 0.35f);

    } else if (_playerSpeed >= walkSpeed && _playerSpeed < jogSpeed) {

      // Between thresholds the two clips are weighted by position. For example, walk 2, jog 4 and
      // speed 3 give half walk and half jog.
      ProportionBlend("walk_copy", "jog_copy", _playerSpeed, walkSpeed, jogSpeed);
      animation["run_copy"].speed = 1f;

    } else if (_playerSpeed >= jogSpeed && _playerSpeed < runSpeed) {

      ProportionBlend("jog_copy", "run_copy", _playerSpeed, jogSpeed, runSpeed);
      animation["run_copy"].speed = 1f;

    } else if (_playerSpeed >= runSpeed) {

      animation.CrossFade("run_copy");
      // Above runSpeed the clip speeds up by 0.2 per extra unit. With runSpeed 8 and speed 13, it
      // plays at 2x.
      float runSpeedMultiplier = (_playerSpeed - runSpeed) / 5f + 1f;
      animation["run_copy"].speed = runSpeedMultiplier;
    }

    // Eating fades in on layer 2 over whatever locomotion was chosen above, and fades out as soon
    // as IsEating is false.
    if (_playerController.IsEating) {
      animation.Blend("eating_copy", 1f);
    } else {
      animation.Blend("eating_copy", 0f);
    }
  }
  void MovingStateExit() { }

  void RollingEnter() {
    animation.CrossFade("roll_copy", 0.1f, PlayMode.StopAll);
  }
  void Rolling() {
    // A velocity.x of -7 plays the roll at normal rate and -3.5 at half rate. Positive velocity
    // gives a negative speed, so the clip plays backward.
    float rollSpeedMultiplier = _characterController.velocity.x / -7f;
    animation["roll_copy"].speed = rollSpeedMultiplier;
  }
  void RollingExit() {
    animation["roll_copy"].speed = 0;
  }

  void PantingEnter() { }
  void Panting() {
    animation.CrossFade("pant_copy", toPantingBlendTime / 30f, PlayMode.StopAll);
  }
  void PantingExit() { }

  void WaitingEnter() { }
  void Waiting() {
    animation.CrossFade("idle_copy", toIdleBlendTime / 30.0f, PlayMode.StopAll);
  }
  void WaitingExit() { }

  void FallingOverEnter() {
    animation.CrossFade("fallDown_copy", toFallDownBlendTime / 30, PlayMode.StopAll);
  }
  void FallingOver() { }
  void FallingOverExit() { }

  void LyingDownEnter() { }
  void LyingDown() { }
  void LyingDownExit() { }

  void GettingUpEnter() { }
  void GettingUp() { }
  void GettingUpExit() { }

  void BeingDraggedOffEnter() { }
  void BeingDraggedOff() {
    animation.CrossFade("draggedOff_copy", toDraggedOffBlendTime / 30, PlayMode.StopAll);
  }
  void BeingDraggedOffExit() { }

  void BodySlamEnter() {
    animation.CrossFade("bodySlam_copy", toBodySlamBlendTime / 30, PlayMode.StopAll);
  }
  void BodySlam() { }
  void BodySlamExit() { }

  void SmashingEnter() {
    animation.CrossFade("barge_copy", 0.1f, PlayMode.StopAll);
  }
  void Smashing() { }
  void SmashingExit() { }

  void StumblingEnter() {
    animation.CrossFade("stumbling_copy", 0.1f, PlayMode.StopAll);
  }
  void Stumbling() { }
  void StumblingExit() { }

  void BeingShovedEnter() {
    animation.CrossFade("beingShoved_copy", 0.03f, PlayMode.StopAll);
  }

  /// <summary>
  /// Lets a cutscene crossfade to any named clip, stopping all others. The cutscene state handlers
  /// themselves do nothing.
  /// </summary>
  public void OnCutsceneAnimation(string cutSceneAnim, float fadeTime) {
    animation.CrossFade(cutSceneAnim, fadeTime, PlayMode.StopAll);
  }

  void CutsceneEnter() { }
  void Cutscene() { }
  void CutsceneExit() { }

  /// <summary>
  /// The two weights always sum to 1, and each is reached over 0.5 s. Speeds outside the limits
  /// clamp, giving one clip full weight.
  /// </summary>
  void ProportionBlend(string animationFrom, string animationTo, float speed, float lowerLimit, float upperLimit) {

    float blendFactor = Mathf.InverseLerp(lowerLimit, upperLimit, speed);
    animation.Blend(animationFrom, (1f - blendFactor), 0.5f);
    animation.Blend(animationTo, blendFactor, 0.5f);
  }
}
