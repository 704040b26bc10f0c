/*
 * Each frame, maps the player's leftward speed onto the breathing loop's pitch. With min speed 2,
 * max 10 and velocity.x of -6, the fraction is 0.5, giving the midpoint pitch. Speeds at or below
 * MidevikMinSpeed give BreatheMinPitch.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Scripts/Sound/Puffing")]
public class PuffingController : MonoBehaviour {

  public GameObject breatheInsGameObject;
  public GameObject breatheOutsGameObject;
  public RFR_PlayerController Midevik;
  public float MidevikMaxSpeed;
  public float MidevikMinSpeed;
  public float BreatheMinPitch;
  public float BreatheMaxPitch;
  public AudioSource breatheLoop;

  AudioSource currentClip;

  void Start () {
    StartCoroutine(ModulatePitch());
  }

  IEnumerator ModulatePitch() {
    while (true) {
      Debug.Log(-Midevik.Controller.velocity.x);
      float speedFraction = Mathf.InverseLerp(MidevikMinSpeed, MidevikMaxSpeed, -Midevik.Controller.velocity.x);
      breatheLoop.pitch = Mathf.Lerp(BreatheMinPitch, BreatheMaxPitch, speedFraction);
      yield return null;
    }
  }
}
