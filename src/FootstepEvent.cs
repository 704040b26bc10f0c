/*
 * Plays a random footstep sound from the AudioSources on footstepGameObject. Pitch and volume
 * scale with the character's horizontal speed. Start registers all of those sources with SoundFX,
 * and they stay registered until this object is destroyed.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Sound/FootStepEvent")]
public class FootstepEvent : MonoBehaviour {

    const float upperSpeed = 12;
    const float lowerSpeed = 0;

    public GameObject footstepGameObject;
    public CharacterController characterController;
    public float upperPitch;
    public float lowerPitch;
    public float upperVolume;
    public float lowerVolume;

    AudioSource[] footSteps;

	void Start () {
	    footSteps = footstepGameObject.GetComponents<AudioSource>();
	    foreach (AudioSource footStep in footSteps)
	    {
	        SoundFX.RegisterAudioSource(footStep);
	    }
	}

    public void Footstep()
    {
        // The integer Range excludes its maximum, so every source on the object can be picked.
        int randomSound = Random.Range(0, footSteps.Length);

        // InverseLerp clamps speed to 0–12 and normalises it. At 6 units per second it gives 0.5,
        // so pitch and volume land halfway between their lower and upper values.
        float speed = Mathf.InverseLerp(0, upperSpeed, Mathf.Abs(characterController.velocity.x));

        footSteps[randomSound].pitch = Mathf.Lerp(lowerPitch, upperPitch, speed);
        footSteps[randomSound].volume = Mathf.Lerp(lowerVolume, upperVolume, speed);

        footSteps[randomSound].PlayOneShot(footSteps[randomSound].clip);
    }

    void OnDestroy()
    {
        foreach (AudioSource footStep in footSteps)
        {
            SoundFX.DeregisterAudioSource(footStep);
        }
    }
}
