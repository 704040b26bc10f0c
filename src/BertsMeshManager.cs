/*
 * Shows one of Bert's skinned meshes by mapping the saved weight through the level's weight meter
 * to a category index. The chosen mesh also becomes the drop shadow's caster.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Midevik/BertsMeshManager")]

public class BertsMeshManager : MonoBehaviour {

  public SkinnedMeshRenderer[] bertsMeshes;

  public RFR_DropShadow bertsDropShadow;

  void Start() {

    WeightMeter weightMeter = RFR_GameLevel.instance.LevelSummary.weightMeter;

    float bertsWeight = RFR_GameManager.Instance.gameSaveData.bertsWeight;

    int meshIndex = weightMeter.WeightToWeightCategory(bertsWeight);

    SwitchMesh(meshIndex);
  } 

  /// <summary>
  /// Every mesh is disabled first so only the indexed one stays visible. meshIndex must be a valid
  /// index into bertsMeshes.
  /// </summary>
  public void SwitchMesh(int meshIndex) {

    foreach (SkinnedMeshRenderer smr in bertsMeshes) {
      smr.enabled = false;
    }

    bertsMeshes[meshIndex].enabled = true;
    bertsDropShadow.shadowCasterRenderer = bertsMeshes[meshIndex];
  }
}
