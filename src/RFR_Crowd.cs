using UnityEngine;

/// <summary>
/// A member of the crowd, walking forward at walkSpeed.
/// </summary>
[AddComponentMenu("Level Components/Crowd")]
public class RFR_Crowd : MonoBehaviour {

  public float walkSpeed = 2;

  void Update() {
    transform.position += transform.rotation * Vector3.forward * walkSpeed * GameTime.ClampedDeltaTime;
  }
}
