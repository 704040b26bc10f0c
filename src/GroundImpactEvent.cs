using UnityEngine;

[AddComponentMenu("Scripts/Sound/GroundImpactEvent")]

public class GroundImpactEvent : MonoBehaviour {

  public GameObject impactSoundGameObject;

  AudioSource _audioSource;

  void Start() {
    _audioSource = impactSoundGameObject.GetComponent<AudioSource>();
  }

  /// <summary>
  /// The name suggests this is called by an animation event.
  /// </summary>
  public void GroundImpact() {
    _audioSource.Play();
  }
}
