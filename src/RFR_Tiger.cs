using UnityEngine;

/// <summary>
/// Chases Midevik toward -x once play starts; reaching him knocks him over, once, and drags him
/// back the way they came.
/// </summary>
[AddComponentMenu("Scripts/Tiger/Tiger")]
public class RFR_Tiger : MonoBehaviour {

  public float speed = 7;
  // How close to Midevik, along x, the tiger catches him.
  public float catchDistance = 1.5f;
  public float dragSpeed = 3;

  [HideInInspector]
  public Vector3 _cutscenePosition;
  [HideInInspector]
  public Quaternion _cutsceneRotation;

  bool _isChasing;
  bool _hasCaught;

  public bool IsInCutscene { get; private set; }

  void Start() {
    RFR_Messager.EventCutsceneStarted += OnCutsceneStarted;
  }

  void OnDestroy() {
    RFR_Messager.EventCutsceneStarted -= OnCutsceneStarted;
  }

  void Update() {
    if (IsInCutscene) {
      transform.position = _cutscenePosition;
      transform.rotation = _cutsceneRotation;
    } else if (_hasCaught) {
      transform.rotation = Quaternion.LookRotation(Vector3.right);
      transform.position += Vector3.right * dragSpeed * GameTime.ClampedDeltaTime;
    } else if (_isChasing) {
      transform.rotation = Quaternion.LookRotation(Vector3.left);
      transform.position += Vector3.left * speed * GameTime.ClampedDeltaTime;
      if (transform.position.x - RFR_GameLevel.instance.PlayerController.transform.position.x < catchDistance) {
        _hasCaught = true;
        RFR_Messager.FireEventKnockedByTiger();
      }
    }
  }

  void OnCutsceneStarted() {
    _cutscenePosition = transform.position;
    _cutsceneRotation = transform.rotation;
    IsInCutscene = true;
  }

  public void OnCutsceneEnded() {
    IsInCutscene = false;
    _isChasing = true;
  }

  public void OnFinished() {
    _isChasing = false;
  }
}
