/*
 * A static registry of sound-effect sources. Registering a source applies the saved effects mute
 * flag to it. Mute and UnMute store the flag in the save data and apply it to each live source.
 * The fades run one coroutine per source on the given behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SoundFX
{
	private static List<AudioSource> audiosources = new List<AudioSource>();
	
	public static void RegisterAudioSource(AudioSource audioSource) { 
		if(audioSource) { 
			audiosources.Add(audioSource); 
			audioSource.mute = RFR_GameManager.Instance.gameSaveData.isSoundFXMute;
		}
	}
	
	public static void DeregisterAudioSource(AudioSource audioSource) { 
		if(audiosources.Contains(audioSource))
		{
			audiosources.Remove(audioSource); 
		}
	}
		
	public static void Mute()
	{
		RFR_GameManager.Instance.gameSaveData.isSoundFXMute = true;
		foreach(AudioSource audiosource in audiosources)
		{
			if(audiosource) audiosource.mute = true;
		}
	}
	
	public static void UnMute()
	{
		RFR_GameManager.Instance.gameSaveData.isSoundFXMute = false;
		foreach(AudioSource audiosource in audiosources)
		{
			if(audiosource) audiosource.mute = false;
		}
	}
	
	/// <summary>
	/// Each source's current volume is taken as its target, then the volume is zeroed and faded
	/// back up. After FadeAllDown has completed, those targets are therefore 0.
	/// </summary>
	public static void FadeAllUp(MonoBehaviour behaviour, float fadeTime)
	{
		foreach(AudioSource audiosource in audiosources)
		{
			if(audiosource)
			{
				float endValue = audiosource.volume;
				audiosource.volume = 0f;

				audiosource.FadeTo(behaviour, endValue, fadeTime);
			}
		}
	}
	
	public static void FadeAllDown(MonoBehaviour behaviour, float fadeTime)
	{
		foreach(AudioSource audiosource in audiosources)
		{
			if(audiosource)
			{
				audiosource.FadeTo(behaviour, 0f, fadeTime);
			}
		}
	}
}
