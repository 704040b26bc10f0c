using UnityEngine;

/// <summary>
/// Follows Midevik from cameraDistance at the set angles, or in a cutscene takes its place from
/// CutscenePosition and CutsceneRotation.
/// </summary>
[AddComponentMenu("Scripts/Camera/Camera Controller")]
public class RFR_CameraController : MonoBehaviour {

  public float cameraDistance = 20;
  // Passed to Quaternion.Euler in the order Z, X, Y, as IntroCutscene.CalcCameraPos does.
  public float cameraZRotation = -25;
  public float cameraXRotation;
  public float cameraYRotation;
  // Shaken by CameraShakerController; its rotation is the shake alone, added to the view.
  public Transform cameraShaker;

  bool _isInCutscene;

  public Vector3 CutscenePosition { get; set; }
  public Quaternion CutsceneRotation { get; set; }

  void LateUpdate() {
    if (_isInCutscene) {
      transform.position = CutscenePosition;
      transform.rotation = CutsceneRotation;
      return;
    }
    Vector3 midPoint = RFR_GameLevel.instance.PlayerController.transform.position;
    midPoint.z = midPoint.z * .35f;
    Quaternion angle = Quaternion.Euler(cameraZRotation, cameraXRotation, cameraYRotation);
    transform.position = midPoint + angle * Vector3.forward * cameraDistance;
    transform.rotation = Quaternion.LookRotation(midPoint - transform.position) * cameraShaker.rotation;
  }

  public void OnCutsceneStarted() {
    CutscenePosition = transform.position;
    CutsceneRotation = transform.rotation;
    _isInCutscene = true;
  }

  public void OnCutsceneEnded() {
    _isInCutscene = false;
  }
}
