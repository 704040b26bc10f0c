/*
 * Plays this object's audio whenever the tiger-roared message fires. The source is registered with
 * SoundFX so the effects mute setting applies to it.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Sound/Roar")]
public class Roar : MonoBehaviour
{
    private AudioSource _audioSource;

	private void Start()
	{
		_audioSource = GetComponent<AudioSource>();
		SoundFX.RegisterAudioSource(_audioSource);
		RFR_Messager.EventTigerRoared += OnTigerRoared;
	}

	private void OnTigerRoared()
	{
		_audioSource.Play();
	}

	private void OnDestroy()
	{
		SoundFX.DeregisterAudioSource(_audioSource);
		// The handler is removed here because the static event would otherwise keep calling into
		// this destroyed component.
		RFR_Messager.EventTigerRoared -= OnTigerRoared;
	}
}
