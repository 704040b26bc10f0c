/*
 * Drives the willpower and greed effects around the player. Combo-button events start the "got"
 * effects, and the player's charge and body-slam events play the "used" ones. Losing the combo,
 * being knocked by the tiger, or the level summary starting stops them. Start caches the game
 * level, records the willpower trail's authored width and collapses both trails to zero width. The
 * trail coroutine then grows them back to that recorded width and shrinks them again.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/Flame Controller")]
public class FlameController : MonoBehaviour {
  [HideInInspector]
  public RFR_ComboButton comboButton;

  public ParticleSystem  gotWillPowerFX;        // show on got
  public TrailRenderer   usedWillPowerFX;       // show on use
  public TrailRenderer   fallbackUsedWillPowerFX;
  public ParticleSystem  gotGreedFX;            // show on got
  public ParticleSystem  usedGreedFX;           // show on use

  RFR_GameLevel  gameLevel;

  /// <summary>
  /// Authored start width of usedWillPowerFX, read once in Start. It is the target width the trail
  /// coroutine grows both trails toward.
  /// </summary>
  float          trailHeight;


  /// <summary>
  /// Event handlers are wired here; the level-over ones are removed in OnDestroy.
  /// </summary>
  void Start() {
    gameLevel = (RFR_GameLevel) UnityEngine.Object.FindObjectOfType(typeof(RFR_GameLevel));

    comboButton.GotWillpower += OnGotWillPower;
    comboButton.GotBodySlamPower += OnGotGreed;
    comboButton.LostCombo += OnLostCombo;
    gameLevel.PlayerController.BodySlammed += OnUsedGreed;
    gameLevel.PlayerController.Charged += OnUsedWillPower;

    RFR_Messager.EventKnockedByTiger += OnLevelOver;
    gameLevel.LevelSummary.LevelSummaryStarted += OnLevelOver;

    gotWillPowerFX.Stop();
    gotGreedFX.Stop();
    fallbackUsedWillPowerFX.renderer.enabled = false;
    usedWillPowerFX.renderer.enabled = false;
    // The width must be read before it is zeroed; otherwise trailHeight would be 0 and the trails
    // would never widen.
    trailHeight = usedWillPowerFX.startWidth;
    usedWillPowerFX.startWidth = 0f;
    fallbackUsedWillPowerFX.startWidth = 0f;
    usedGreedFX.Stop();
  }

  void OnGotWillPower() {
    gotWillPowerFX.Play();
  }

  void OnUsedWillPower() {
    gotWillPowerFX.Stop();

    fallbackUsedWillPowerFX.renderer.enabled = true;
    // The fallback trail is always shown. The main trail is added only on devices not flagged as
    // low power.
    if (!RFR_GameManager.Instance.IsLowPowerDevice)
      usedWillPowerFX.renderer.enabled = true;

    StartCoroutine(UsedWillPowerCoroutine());
  }

  /// <summary>
  /// Both trails follow the main trail's width. The width grows by 8 per second, holds for two
  /// seconds, then shrinks by 12 per second, after which both renderers are hidden. With
  /// trailHeight 1, growing takes about 0.125 s and shrinking about 0.083 s.
  /// </summary>
  IEnumerator UsedWillPowerCoroutine() {
    while (usedWillPowerFX.startWidth < trailHeight) {
      float currentTrailHeight = Mathf.Min(trailHeight, usedWillPowerFX.startWidth + GameTime.ClampedDeltaTime * 8);
      usedWillPowerFX.startWidth = currentTrailHeight;
      fallbackUsedWillPowerFX.startWidth = currentTrailHeight;
      yield return null;
    }

    yield return new WaitForSeconds(2f); 

    while (usedWillPowerFX.startWidth > 0f) {
      float currentTrailHeight = Mathf.Max(0f, usedWillPowerFX.startWidth - GameTime.ClampedDeltaTime * 12);
      usedWillPowerFX.startWidth = currentTrailHeight;
      fallbackUsedWillPowerFX.startWidth = currentTrailHeight;
      yield return null;
    }

    usedWillPowerFX.renderer.enabled = false;
    fallbackUsedWillPowerFX.renderer.enabled = false;
  }

  void OnGotGreed() {
    gotGreedFX.Play();
  }

  /// <summary>
  /// Moves the slam effect to the reported position before playing it, so it appears where the slam
  /// happened.
  /// </summary>
  void OnUsedGreed(Vector3 pos) {
    gotGreedFX.Stop();
    usedGreedFX.transform.position = pos;
    usedGreedFX.Play();
  }

  void OnLostCombo() {
    gotWillPowerFX.Stop();
    gotGreedFX.Stop();
  }

  /// <summary>
  /// Each effect is null-checked, so any that are unassigned or already destroyed are skipped.
  /// </summary>
  void OnLevelOver() {
    if (gotWillPowerFX != null)
      gotWillPowerFX.Stop();
    if (usedWillPowerFX != null)
      usedWillPowerFX.renderer.enabled = false;
    if (fallbackUsedWillPowerFX != null)
      fallbackUsedWillPowerFX.renderer.enabled = false;
    if (gotGreedFX != null)
      gotGreedFX.Stop();
    if (usedGreedFX != null)
      usedGreedFX.Stop();
  }

  void OnDestroy() {
    RFR_Messager.EventKnockedByTiger -= OnLevelOver;
    gameLevel.LevelSummary.LevelSummaryStarted -= OnLevelOver;
  }
}
