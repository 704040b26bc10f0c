/*
 * Plays a puffing sound whose pitch follows a smoothed heart rate that trails the player's
 * button-mash force. Start caches the player controller and the audio source, registers the source
 * with SoundFX and launches a per-frame coroutine. OnDestroy deregisters the same source.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/Puffing")]
public class BertsHeart : MonoBehaviour {

  public float upperPitch;
  public float lowerPitch;
  public float heartDeltaRate;
  public float puffingThreshold;
  public GameObject puffingGameObject;

  RFR_PlayerController _playerController;

  float _heartRate;

  AudioSource _puffingSound;

  void Start() {
    _playerController = RFR_GameLevel.instance.PlayerController;
    _puffingSound = puffingGameObject.GetComponent<AudioSource>();

    SoundFX.RegisterAudioSource(_puffingSound);

    StartCoroutine(UpdateCoroutine());
  }

  /// <summary>
  /// Loops once per frame without end. Each frame the rate closes a frame-time-scaled share of the
  /// gap to the mash force; with heartDeltaRate 2 and a 0.05 step, it closes 10% of the gap.
  /// </summary>
  IEnumerator UpdateCoroutine() {
    while (true) {
      _heartRate = Mathf.Lerp(_heartRate,
                              _playerController.ButtonMashForce,
                              GameTime.ClampedDeltaTime * heartDeltaRate);

      bool isInPuffingState = (_playerController.CurrentState == RFR_PlayerController.state.running);
      bool isHeartRateHigh  = (_heartRate > puffingThreshold);
      bool isPanting        = (_playerController.CurrentState == RFR_PlayerController.state.panting);

      // While panting the sound is never stopped. Otherwise it stops once the player leaves
      // running or the rate drops to the threshold or below.
      if (_puffingSound.isPlaying && (!isInPuffingState || !isHeartRateHigh) && !isPanting) {
        _puffingSound.Stop();
      }

      if (!_puffingSound.isPlaying && ((isHeartRateHigh && isInPuffingState) || isPanting)) {
        _puffingSound.Play();

        // Pitch is set only when playback starts. With threshold 50 and a rate of 75, the factor
        // is 0.5, giving the midpoint of lowerPitch and upperPitch. Rates above 100 clamp to
        // upperPitch.
        float lerpFactor = Mathf.InverseLerp(puffingThreshold, 100, _heartRate);
        _puffingSound.pitch = Mathf.Lerp(lowerPitch, upperPitch, lerpFactor);
      }


      yield return null;
    }
  }

  void OnDestroy() {
    SoundFX.DeregisterAudioSource(_puffingSound);
  }
}
