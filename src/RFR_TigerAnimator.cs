using UnityEngine;

/// <summary>
/// Plays the tiger's run, or in a cutscene the clip the cutscene names.
/// </summary>
[AddComponentMenu("Scripts/Tiger/Tiger Animator")]
public class RFR_TigerAnimator : MonoBehaviour {

  public string cutsceneAnimation = "Tiger_idle";
  public string runAnimation = "Tiger_run";

  Animation _animation;
  RFR_Tiger _tiger;

  void Start() {
    _animation = GetComponentInChildren<Animation>();
    _tiger = GetComponent<RFR_Tiger>();
  }

  void Update() {
    _animation.CrossFade(_tiger.IsInCutscene ? cutsceneAnimation : runAnimation, 0.2f);
  }
}
