/*
 * Plays a one-shot sound whenever the player controller enters a matching state. Start adds
 * handlers to the controller's per-state enter delegate arrays, indexed by the state enum, and
 * registers every AudioSource with SoundFX. OnDestroy deregisters the same sources. Each handler
 * null-checks its source, so a sound left unassigned is skipped without error. Running and eating
 * share the moving sound, and smashing plays the barging sound.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/StateSound")]
public class PlayerSound : MonoBehaviour {

  public AudioSource waitingSound;
  public AudioSource movingSound;
  public AudioSource rollingSound;
  public AudioSource fallingOverSound;
  public AudioSource beingDraggedOffSound;
  public AudioSource pantingSound;
  public AudioSource stumblingSound;
  public AudioSource bodyslamSound;
  public AudioSource bargingSound;
  public AudioSource beingShovedSound;
  public AudioSource chargingSound;

  RFR_PlayerController _playerController;

  /// <summary>
  /// The controller comes from the level singleton, so RFR_GameLevel.instance must already exist
  /// when this Start runs.
  /// </summary>
  void Start() {
    _playerController = RFR_GameLevel.instance.PlayerController;

    // += adds to handlers other components put in the same slot, such as RFR_PlayerAnimator's
    // MovingStateEnter for running. A single state change therefore triggers both sound and
    // animation.
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.running] += MovingStateEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.rolling] += RollingEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.charging] += ChargingEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.falling] += FallingOverEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.drag] += BeingDraggedOffEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.eating] += MovingStateEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.panting] += PantingEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.stumble] += StumblingEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.bodySlam] += BodySlamEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.smashing] += SmashingEnter;
    _playerController.enterStateMethods[(int)RFR_PlayerController.state.shoved] += BeingShovedEnter;

    // OnDestroy deregisters exactly this list, so a source added here should be added there as
    // well.
    SoundFX.RegisterAudioSource(waitingSound);
    SoundFX.RegisterAudioSource(movingSound);
    SoundFX.RegisterAudioSource(rollingSound);
    SoundFX.RegisterAudioSource(fallingOverSound);
    SoundFX.RegisterAudioSource(beingDraggedOffSound);
    SoundFX.RegisterAudioSource(pantingSound);
    SoundFX.RegisterAudioSource(stumblingSound);
    SoundFX.RegisterAudioSource(bodyslamSound);
    SoundFX.RegisterAudioSource(bargingSound);
    SoundFX.RegisterAudioSource(beingShovedSound);
    SoundFX.RegisterAudioSource(chargingSound);

  }

  /// <summary>
  /// Bound to both running and eating, so entering either state restarts movingSound from the
  /// beginning.
  /// </summary>
  void MovingStateEnter() {
    if (movingSound)
      movingSound.Play();
  }

  void RollingEnter() {
    if (rollingSound)
      rollingSound.Play();
  }

  void PantingEnter() {
    if (pantingSound)
      pantingSound.Play();
  }

  void WaitingEnter() {
    if (waitingSound)
      waitingSound.Play();
  }

  void FallingOverEnter() {
    if (fallingOverSound)
      fallingOverSound.Play();
  }

  void BeingDraggedOffEnter() {
    if (beingDraggedOffSound)
      beingDraggedOffSound.Play();
  }

  void BodySlamEnter() {
    if (bodyslamSound)
      bodyslamSound.Play();
  }

  /// <summary>
  /// Bound to the smashing state, so a smash is voiced by bargingSound.
  /// </summary>
  void SmashingEnter() {
    if (bargingSound)
      bargingSound.Play();
  }

  void StumblingEnter() {
    if (stumblingSound)
      stumblingSound.Play();
  }

  /// <summary>
  /// Bound to the shoved state. Play restarts the clip even if it is already sounding.
  /// </summary>
  void BeingShovedEnter() {
    if (beingShovedSound)
      beingShovedSound.Play();
  }

  void ChargingEnter() {
    if (chargingSound)
      chargingSound.Play();
  }

  /// <summary>
  /// Undoes each SoundFX registration made in Start, for the same eleven sources.
  /// </summary>
  void OnDestroy() {
    SoundFX.DeregisterAudioSource(waitingSound);
    SoundFX.DeregisterAudioSource(movingSound);
    SoundFX.DeregisterAudioSource(rollingSound);
    SoundFX.DeregisterAudioSource(fallingOverSound);
    SoundFX.DeregisterAudioSource(beingDraggedOffSound);
    SoundFX.DeregisterAudioSource(pantingSound);
    SoundFX.DeregisterAudioSource(stumblingSound);
    SoundFX.DeregisterAudioSource(bodyslamSound);
    SoundFX.DeregisterAudioSource(bargingSound);
    SoundFX.DeregisterAudioSource(beingShovedSound);
    SoundFX.DeregisterAudioSource(chargingSound);
  }
}
