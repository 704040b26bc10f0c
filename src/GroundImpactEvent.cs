/*
 * Caches the AudioSource of a separate object in Start and plays it from the start on each
 * GroundImpact call.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Sound/GroundImpactEvent")]

public class GroundImpactEvent : MonoBehaviour {

  public GameObject impactSoundGameObject;

  AudioSource _audioSource;

  void Start() {
    _audioSource = impactSoundGameObject.GetComponent<AudioSource>();
  }

  /// <summary>
  /// Called by an animation event.
  /// </summary>
  public void GroundImpact() {
    _audioSource.Play();
  }
}
