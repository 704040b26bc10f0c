/*
 * Plays the breathing clip each time Footstep is called, setting its pitch and volume from the
 * character's horizontal speed. Start caches the AudioSource, so Footstep must not run before
 * Start.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Sound/Breathing")]
public class BreathingSound : MonoBehaviour
{
	private const float _upperSpeed = 12;
	private const float _lowerSpeed = 0;

    public GameObject breathingAudioGameObject;
	public CharacterController characterController;

	public float upperPitch;
	public float lowerPitch;

	public float upperVolume;
	public float lowerVolume;

	private AudioSource _audioSource;

	private void Start()
	{
		_audioSource = breathingAudioGameObject.GetComponent<AudioSource>();
	}
	
	public void Footstep()
	{
		// Horizontal speed from 0 to 12 maps to 0 to 1 and is clamped. For example, a speed of 6
		// gives 0.5, so pitch and volume sit halfway between their lower and upper values.
		float lerp = Mathf.InverseLerp(_lowerSpeed, _upperSpeed, Mathf.Abs(characterController.velocity.x));
		_audioSource.pitch = Mathf.Lerp(lowerPitch, upperPitch, lerp);
		_audioSource.volume = Mathf.Lerp(lowerVolume, upperVolume, lerp);
		_audioSource.Play();
	}
}
