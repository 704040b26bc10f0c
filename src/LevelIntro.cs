/*
 * Holds the player and tiger at their current transforms, then runs the panting audio, the pant
 * animation and the tiger's roar on a fixed timeline. Awake creates the audio source from
 * bertsPantingAudio and registers it with SoundFX until this object is destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Short scene at a level start: Midevik pants, the tiger roars, then play resumes.
/// </summary>
[AddComponentMenu("Cutscenes/Level Intro")]
public class LevelIntro : Cutscene
{
    RFR_PlayerController _playerController;
    RFR_PlayerAnimator _playerAnimator;
    RFR_Tiger _tiger;
    AudioSource _audioSource;

    public AudioClip bertsPantingAudio;


    void Awake()
    {
        _playerController = RFR_GameLevel.instance.PlayerController;
        _playerAnimator = _playerController.GetComponent<RFR_PlayerAnimator>();
        _tiger = RFR_GameLevel.instance.Tiger;

        _audioSource = gameObject.AddComponent<AudioSource>();
        _audioSource.clip = bertsPantingAudio;
        _audioSource.playOnAwake = false;
        SoundFX.RegisterAudioSource(_audioSource);
    }

    public override IEnumerator Play()
    {
        // Cutscene positions and rotations are seeded from the live transforms, so the scene
        // starts from where the player and tiger stand.
        _playerController.CutscenePosition = _playerController.transform.position;
        _playerController.CutsceneRotation = _playerController.transform.rotation;
        _audioSource.Play();

        _tiger._cutscenePosition = _tiger.transform.position;
        _tiger._cutsceneRotation = _tiger.transform.rotation;

        RFR_Messager.FireEventCutsceneStarted();

        // Nudges Midevik one unit along x during the pant.
        _playerController.CutscenePosition += new Vector3(1, 0, 0);
        // The pant animation starts after a wait of 0.016 seconds.
        yield return new WaitForSeconds(0.016f);

        _playerAnimator.OnCutsceneAnimation("pant_copy", 0);
        // Timeline: pant for 2 seconds, roar, wait 1 more second, then stop the audio and end.
        // About 3.016 seconds in all.
        yield return new WaitForSeconds(2);

        RFR_Messager.FireEventTigerRoared();

        yield return new WaitForSeconds(1);

        _audioSource.Stop();
    }

    void OnDestroy()
    {
        SoundFX.DeregisterAudioSource(_audioSource);
    }
}
