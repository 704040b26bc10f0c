/*
 * Like BertsMeshManager, shows the one skinned mesh matching the saved weight category. It uses
 * its own copy of the assigned weight meter and sets no drop shadow.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/BertsMeshManagerFrontend")]

public class BertsMeshManagerFrontend : MonoBehaviour {

  public SkinnedMeshRenderer[] bertsMeshes;

  public WeightMeter weightMeter;

  void Start() {

    // create clone of original weight meter so original doesnt get destroyed
    weightMeter = Object.Instantiate(weightMeter) as WeightMeter;

    float bertsWeight = RFR_GameManager.Instance.gameSaveData.bertsWeight;

    int meshIndex = weightMeter.WeightToWeightCategory(bertsWeight);

    SwitchMesh(meshIndex);
  } 

  /// <summary>
  /// All renderers are disabled before the chosen one is enabled. An index outside bertsMeshes
  /// throws.
  /// </summary>
  public void SwitchMesh(int meshIndex) {

    foreach (SkinnedMeshRenderer smr in bertsMeshes) {
      smr.enabled = false;
    }

    bertsMeshes[meshIndex].enabled = true;
  }
}
