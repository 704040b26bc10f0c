/*
 * A static registry of music sources. Registering a source applies the saved music mute flag to
 * it. Mute and UnMute store the flag in the save data and apply it to each live source. The volume
 * and fade calls also act on every live registered source, and destroyed sources are skipped but
 * stay in the list until deregistered.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Music
{
	private static List<AudioSource> audioSources = new List<AudioSource>();
	
	/// <summary>
	/// List.Add accepts duplicates, so registering one source twice puts it in the list twice.
	/// </summary>
	public static void RegisterMusic(AudioSource audioSource) { 
		if(audioSource) { 
			audioSource.mute = RFR_GameManager.Instance.gameSaveData.isMusicMute;
			audioSources.Add(audioSource); 
		}
	}
	
	public static void DeregisterMusic(AudioSource audioSource) { 
		if(audioSources.Contains(audioSource))
		{
			audioSources.Remove(audioSource); 
		}
	}
	
	public static void Mute()
	{
		RFR_GameManager.Instance.gameSaveData.isMusicMute = true;
	
		foreach(AudioSource audioSource in audioSources)
		{
			if(audioSource)audioSource.mute = true;
		}
		
	}
	
	public static void UnMute()
	{
		RFR_GameManager.Instance.gameSaveData.isMusicMute = false;
		
		foreach(AudioSource audioSource in audioSources)
		{
			if(audioSource)audioSource.mute = false;
		}
		
	}

	/// <summary>
	/// DipVolume and RestoreVolume must be paired. For example, 0.8 becomes 0.2 and then 0.8 again,
	/// but two dips followed by one restore leave a quarter of the original volume.
	/// </summary>
	public static void DipVolume()
	{
		foreach(AudioSource audioSource in audioSources)
		{
			if(audioSource)audioSource.volume *= 0.25f;
		}
	}

	public static void RestoreVolume()
	{
		foreach(AudioSource audioSource in audioSources)
		{
			if(audioSource)audioSource.volume *= 4f;
		}
	}

	/// <summary>
	/// Each source gets its own fade coroutine, all run on the given behaviour.
	/// </summary>
	public static void FadeAll(MonoBehaviour behaviour, float fadeLevel, float fadeTime)
	{
		foreach(AudioSource audioSource in audioSources)
		{
			if(audioSource)audioSource.FadeTo(behaviour, fadeLevel, fadeTime);
		}
	}
	
}
