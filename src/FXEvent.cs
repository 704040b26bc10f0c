/*
 * Replays one of the listed particle systems, children included, picked by index.
 */
using UnityEngine;

public class FXEvent : MonoBehaviour
{
    public ParticleSystem[] particleSystem;

    public void PlayFX(int i)
    {
        particleSystem[i].Simulate(0.005f, true);
        particleSystem[i].Play(true);
    }
}
