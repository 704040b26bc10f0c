using UnityEngine;
using System.Collections;


// SOUND "Bling" that plays according to the meter.  While the meter fills, bling rises in pitch.
public class MeterBling : MonoBehaviour {
	public AudioClip audioClip;
	private bool _isEnabled;
	private bool _isLooping;
	private float _originalVolume;
	private float _originalPitch;

	public float timeBetweenBlings = 0.1f;
	public float volume = 1;
	public float startingPitch = 1;
	public float pitchRaise = 0.1f;

	/// <summary>
	/// Saves the source's pitch and volume so the coroutine can put them back once Stop ends the
	/// loop. A loop still running is replaced, and the values saved before it are kept.
	/// </summary>
	public void Play(AudioSource audioSource){
		if(!_isLooping){
			_originalPitch = audioSource.pitch;
			_originalVolume = audioSource.volume;
		}
		StopAllCoroutines();
		_isEnabled = true;
		StartCoroutine(PlayCoroutine(audioSource));
	}

	public void Stop(){
		_isEnabled = false;
	}

	private IEnumerator PlayCoroutine(AudioSource audioSource){
		_isLooping = true;
		audioSource.pitch = startingPitch;
		audioSource.volume = volume;
		while(_isEnabled){
			audioSource.PlayOneShot(audioClip, volume);
			// Pitch climbs by pitchRaise on each bling with no cap, so a long fill gives a high
			// pitch: 20 blings at 0.1 from 1 reach 3.
			audioSource.pitch += pitchRaise;
			yield return new WaitForSeconds(timeBetweenBlings);
		}
		audioSource.pitch = _originalPitch;
		audioSource.volume = _originalVolume;
		_isLooping = false;
	}
}
