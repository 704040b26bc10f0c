using UnityEngine;

/// <summary>
/// A trigger on the track that shows its message in the message box when Midevik passes.
/// </summary>
[AddComponentMenu("Level Components/Trigger Messager")]
public class TriggerMessager : MonoBehaviour {

  public string message;

  void OnTriggerEnter(Collider other) {
    if (other.GetComponent<RFR_PlayerController>() != null)
      RFR_MessageBoxManager.Instance.DrawMessage(message, MessagePosition.atLeftEdge);
  }
}
