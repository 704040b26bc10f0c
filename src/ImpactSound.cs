/*
 * Plays an impact sound on collision, with volume scaled by impact strength. The source is
 * registered with SoundFX on Start and deregistered on OnDestroy, so the sound-effect mute setting
 * applies to it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Sound/ImpactSound")]
public class ImpactSound : MonoBehaviour
{
	private const float minImpactStrength = 1;
	private const float maxImpactStrength = 40;

	public GameObject soundGameObject;

	private AudioSource _audioSource;

	private void Start()
	{
		_audioSource = soundGameObject.GetComponent<AudioSource>();
		SoundFX.RegisterAudioSource(_audioSource);
	}
	
	private void OnCollisionEnter(Collision collision)
   	{
		// Impacts are ignored while the sound is already playing and during the first second after
		// a level loads.
		if(!_audioSource.isPlaying && Time.timeSinceLevelLoad > 1)
		{
			float impact = 0; 

			RFR_PlayerController playerController = collision.transform.GetComponent<RFR_PlayerController>();
			if(playerController != null)
			{
				// A player's hit uses its controller speed doubled; any other collision uses the
				// relative velocity.
				impact = playerController.Controller.velocity.magnitude * 2;
			}
			else
			{
				impact = collision.relativeVelocity.magnitude;
			}
			
			// Impact from 1 to 40 maps to volume 0 to 1 and is clamped. For example, an impact of
			// 20.5 gives 0.5.
			_audioSource.volume = Mathf.InverseLerp(minImpactStrength, maxImpactStrength, impact);
			_audioSource.Play();
		}
   	}

	private void OnDestroy()
	{
		SoundFX.DeregisterAudioSource(_audioSource);
	}
}
