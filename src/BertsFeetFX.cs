/*
 * Turns foot smoke and foot spark particle emission on and off each frame, depending on whether
 * the player's button-mash force is above two separate thresholds. Left and right emitters are
 * always switched together, and the left emitter is checked to decide whether a change is needed.
 */
using UnityEngine;


[AddComponentMenu("Scripts/Midevik/FeetFX")]
public class BertsFeetFX : MonoBehaviour {

  public Animation animation;

  public ParticleSystem leftFootSmoke;
  public ParticleSystem rightFootSmoke;

  public ParticleSystem leftFootSparks;
  public ParticleSystem rightFootSparks;

  public RFR_PlayerController player;

  public float sparksSpeed;
  public float smokeSpeed;

  /// <summary>
  /// Emission starts off on all four emitters, so nothing shows until the force first passes a
  /// threshold.
  /// </summary>
  void Start() {
    leftFootSmoke.enableEmission = false;
    rightFootSmoke.enableEmission = false;
    leftFootSparks.enableEmission = false;
    rightFootSparks.enableEmission = false;
  }

  void Update() {
    if (leftFootSmoke && rightFootSmoke) {

      // Both comparisons are strict. With smokeSpeed 5, a force of exactly 5 leaves smoke off and
      // 5.1 turns it on. Sparks use their own threshold, so either effect can run without the
      // other.
      bool footSmokeOn = player.ButtonMashForce > smokeSpeed;
      bool footSparksOn = player.ButtonMashForce > sparksSpeed;

      if (footSmokeOn && !leftFootSmoke.enableEmission) {
        leftFootSmoke.enableEmission = true;
        rightFootSmoke.enableEmission = true;
      }

      if (!footSmokeOn && leftFootSmoke.isPlaying) {
        leftFootSmoke.enableEmission = false;
        rightFootSmoke.enableEmission = false;
      }


      if (footSparksOn && !leftFootSparks.enableEmission) {
        leftFootSparks.enableEmission = true;
        rightFootSparks.enableEmission = true;
      }

      if (!footSparksOn && leftFootSparks.enableEmission) {
        leftFootSparks.enableEmission = false;
        rightFootSparks.enableEmission = false;
      }
    }
  }   
}
