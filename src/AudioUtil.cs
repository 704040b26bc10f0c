/*
 * Fades an AudioSource's volume to a target level over time. FadeTo creates a fresh AudioFader for
 * each call, runs its coroutine on the MonoBehaviour it is given, and returns the same source so
 * calls can be chained.
 */
using UnityEngine;
using System.Collections;

public static class AudioExtensions
{
    public static AudioSource FadeTo(this AudioSource audioSource, MonoBehaviour monoBehaviour, float level, float fadeTime)
    {
        AudioFader audioFader = new AudioFader();
        monoBehaviour.StartCoroutine(audioFader.FadeToCoroutine(audioSource, level, fadeTime));

        return audioSource;
    }
}

public class AudioFader
{
    public IEnumerator FadeToCoroutine(AudioSource audioSource, float level, float fadeTime)
    {
		float t = 0f;
		float startLevel = audioSource.volume;

		// A zero fade time sets the level at once, and the loop below never runs because t starts
		// at 0.
		if(fadeTime == 0f)
		{
			audioSource.volume = level;
		}

		while(t < fadeTime)
		{
			t += GameTime.ClampedDeltaTime;

			float lerp = Mathf.InverseLerp(0f, fadeTime, t);

			// The source may be destroyed partway through a fade, so each step checks it before
			// writing.
			if(audioSource)
				audioSource.volume = Mathf.Lerp(startLevel, level, lerp);

			yield return null;
		}
    }
}
