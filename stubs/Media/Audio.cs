// Stand-in for the Unity engine's AudioSource and AudioClip: there is no sound device, nothing is heard; a source plays for its clip's length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        // Only kept: the engine calls Awake on scripts alone, and the game starts its sources itself.
        public bool playOnAwake = true;

        bool _playing;
        float _startTime;

        // Playing ends when the clip's length has passed at the current pitch.
        public bool isPlaying
        {
            get { return _playing && clip != null && (Time.time - _startTime) * System.MathF.Abs(pitch) < clip.length; }
        }

        public void Play()
        {
            _playing = clip != null;
            _startTime = Time.time;
        }

        public void Stop()
        {
            _playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
    }
}
