/*
 * Turns Bert's head and chest toward food while he is running, and plays a random "mmmm" clip
 * while the pull is strong. Each LateUpdate builds a flat look direction from the player's food
 * forces and slerps the head toward it. It clamps that step, smooths it against the previous frame
 * and sets the chest halfway between its animated pose and the new head rotation. Because
 * LateUpdate runs after animation, these rotations override the animated ones.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/Look at Food")]
public class MidevikLookAtFood : MonoBehaviour {

  public Transform BertsHead;
  public Transform BertsChest;

  public AudioSource MmmmSound;
  public AudioClip[] MmmmSounds;

  const float blendFactor = 6.0f;
  const float turnSpeed = 360.0f;

  RFR_PlayerController _player;

  /// <summary>
  /// Head rotation written on the previous running frame; it is the starting point of the
  /// frame-rate smoothing slerp.
  /// </summary>
  Quaternion _oldHeadRotation;

  void Start() {
    _player = RFR_GameLevel.instance.PlayerController;

    SoundFX.RegisterAudioSource(MmmmSound);
  }

  void OnDestroy() {
    SoundFX.DeregisterAudioSource(MmmmSound);
  }

  void LateUpdate() {

    if (_player.CurrentState != RFR_PlayerController.state.running)
      return;

    Quaternion currentHeadRotation = BertsHead.rotation;
    Quaternion oldChestRotation = BertsChest.rotation;

    Vector3 lookVector = _player.Foodforces;
    if (lookVector == Vector3.zero) {
      // Direct up!
      lookVector = currentHeadRotation * Vector3.forward;
    }
    // The vector is flattened and negated. A food force of (3,0,4) becomes (-3,0,-4) with
    // magnitude 5, so the weight is 5/6 ≈ 0.83 and the head turns most of the way.
    lookVector.y = 0;
    lookVector *= -1;

    // Compute what the new rotation should be
    float weight = lookVector.magnitude / blendFactor;
    Quaternion newHeadRotation = Quaternion.Slerp(currentHeadRotation,
                                                  Quaternion.LookRotation(Vector3.up, lookVector),
                                                  weight);

    // Clamp the rotation step
    newHeadRotation = Quaternion.RotateTowards(currentHeadRotation, newHeadRotation, 60f);

    newHeadRotation = Quaternion.Slerp(_oldHeadRotation, newHeadRotation, GameTime.ClampedDeltaTime * 5f);

    // Blend between new rotation and old rotation
    BertsChest.rotation = Quaternion.Lerp(oldChestRotation, newHeadRotation, 0.5f);
    BertsHead.rotation = newHeadRotation;

    _oldHeadRotation = BertsHead.rotation;

    // Squared length 1 is the switch point: below it the clip stops, above it a new random clip
    // starts, and exactly 1 leaves playback unchanged.
    if (lookVector.sqrMagnitude < 1.0f && MmmmSound && MmmmSound.isPlaying) {
      MmmmSound.Stop();
    }
    if (lookVector.sqrMagnitude > 1.0f && MmmmSound && !MmmmSound.isPlaying) {
      PlayRandomMmmmmSound();
    }
  }

  void PlayRandomMmmmmSound() {

    // The integer Random.Range excludes its upper bound, so the index is always within the array;
    // an empty array throws.
    AudioClip clip = MmmmSounds[UnityEngine.Random.Range(0, MmmmSounds.Length)];
    MmmmSound.clip = clip;
    MmmmSound.Play();
  }
}
