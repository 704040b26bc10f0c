using System;
using UnityEngine;

/// <summary>
/// The combo that quick taps build: willpower at one count, body slam power at a higher one. The
/// next tap with a power held uses it; a gap longer than comboWindow loses the combo.
/// </summary>
[AddComponentMenu("Scripts/Midevik/Combo Button")]
public class RFR_ComboButton : MonoBehaviour {

  public event Action GotWillpower;
  public event Action GotBodySlamPower;
  public event Action LostCombo;

  public float comboWindow = 0.25f;
  public int willpowerCount = 15;
  public int bodySlamCount = 30;

  enum Power { none, willpower, bodySlam }

  RFR_PlayerController _player;
  int _count;
  float _sinceTap;
  Power _power;

  void Awake() {
    _player = GetComponent<RFR_PlayerController>();
  }

  void Update() {
    if (_count == 0)
      return;
    _sinceTap += GameTime.ClampedDeltaTime;
    if (_sinceTap > comboWindow) {
      _count = 0;
      _power = Power.none;
      if (LostCombo != null)
        LostCombo();
    }
  }

  /// <summary>
  /// Called by the player for each tap that drives him on.
  /// </summary>
  public void Tap() {
    _sinceTap = 0;
    _count++;
    if (_power == Power.willpower) {
      _power = Power.none;
      _player.Charge();
    } else if (_power == Power.bodySlam) {
      // The slam tops the combo, which then builds again from nothing.
      _power = Power.none;
      _count = 0;
      _player.BodySlam();
    } else if (_count == willpowerCount) {
      _power = Power.willpower;
      if (GotWillpower != null)
        GotWillpower();
    } else if (_count == bodySlamCount) {
      _power = Power.bodySlam;
      if (GotBodySlamPower != null)
        GotBodySlamPower();
    }
  }
}
