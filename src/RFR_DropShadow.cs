using UnityEngine;

/// <summary>
/// Keeps the shadow on the ground under the visible mesh.
/// </summary>
[AddComponentMenu("Scripts/Midevik/Drop Shadow")]
public class RFR_DropShadow : MonoBehaviour {

  public Renderer shadowCasterRenderer;

  void LateUpdate() {
    Vector3 caster = shadowCasterRenderer.transform.position;
    transform.position = new Vector3(caster.x, transform.position.y, caster.z);
  }
}
