/*
 * Plays a random sound from one of several groups. Each configured object forms a group holding
 * all of its AudioSources. Start registers every source with SoundFX so the effects mute applies,
 * and OnDestroy deregisters them.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Sound/Sound Event")]
public class SoundEvent : MonoBehaviour
{
    public GameObject[] audioGameObjects;

	private struct AudioSourceData
	{
		public AudioSource[] audioSources;
	}

	/// <summary>
	/// Each entry matches audioGameObjects by index, which is how PlaySound selects a group.
	/// </summary>
	private AudioSourceData[] _audioSourceDatas;

	private void Start()
	{
		_audioSourceDatas = new AudioSourceData[audioGameObjects.Length];

		for(int i = 0; i < audioGameObjects.Length; i++)
		{
			_audioSourceDatas[i].audioSources = audioGameObjects[i].GetComponents<AudioSource>();
			foreach(AudioSource audioSource in _audioSourceDatas[i].audioSources)
				SoundFX.RegisterAudioSource(audioSource);
		}
	}

	public void PlaySound(int index)
	{
		// The integer Random.Range excludes its upper bound. For example, with three sources it
		// picks 0, 1 or 2.
		int audioSourceIndex = Random.Range(0, _audioSourceDatas[index].audioSources.Length);

		// Stopping first makes a source that is already playing restart from the beginning.
		_audioSourceDatas[index].audioSources[audioSourceIndex].Stop();
		_audioSourceDatas[index].audioSources[audioSourceIndex].Play();
	}

	private void OnDestroy()
	{
		foreach(AudioSourceData audioSourceData in _audioSourceDatas)
			foreach(AudioSource audioSource in audioSourceData.audioSources)
				if(audioSource) SoundFX.DeregisterAudioSource(audioSource);
	}
}
