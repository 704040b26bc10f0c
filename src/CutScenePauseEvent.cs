/*
 * Drives an animated cutscene that holds until the player taps. Pause freezes every animation
 * state and a tap sets them moving again. A tap after the animation has finished fades the audio
 * and loads levelToLoadWhenComplete. Start throws if the object has no Animation component.
 */
using UnityEngine;

public class CutScenePauseEvent : MonoBehaviour {

    private Animation _animation;
    private AudioSource _audio;
    public float audioFadeTime = 1;

    public string levelToLoadWhenComplete = "FrontEnd";
	
    public void Pause()
    {
        // Zeroing each state's speed holds it on its current frame rather than stopping it.
        foreach (AnimationState state in _animation)
        {
            state.speed = 0;
        }

    }

    void Start()
    {
        _animation = GetComponent<Animation>();
        if (_animation == null)
            throw new System.NullReferenceException("Make sure this component is attached to a Gameobject with animation.");

        _audio = GetComponent<AudioSource>();
	
	    RFR_TouchInput.Instance.Tapped += OnTap;
        StartCutscene();
    }

    void StartCutscene()
    {
        if (_audio != null)
        {
			Music.RegisterMusic(_audio);
			
            // The inspector volume is kept as the fade target, so the audio starts silent and
            // rises to that level over audioFadeTime seconds.
            float tempVol = _audio.volume;
            _audio.volume = 0;
            _audio.Play();
            _audio.FadeTo(this, tempVol, audioFadeTime);
        }
        // Speeds are zeroed before Play is called, so playback starts held and moves only once a
        // tap sets the speeds back to 1.
        Pause();
        _animation.Play();
        RFR_LoadManager.Instance.FadeIn();
    }


    void OnTap()
    {
        // Once the animation is no longer playing, the next tap leaves the scene instead of
        // resuming.
        if(!_animation.isPlaying)
        {
            LoadFrontEnd();
        }
        else
        {
            foreach (AnimationState state in _animation)
            {
				state.speed = 1;
            }
            
            _animation.Play();
        }
    }

    private void LoadFrontEnd()
    {
        if (_audio != null)
        {
            _audio.FadeTo(this, 0, 1);
        }
        RFR_LoadManager.Instance.LoadLevel(levelToLoadWhenComplete);
    }

    void OnDestroy()
    {
		Music.DeregisterMusic(_audio);
    }
}
