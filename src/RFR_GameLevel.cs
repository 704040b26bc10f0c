using System.Collections;
using UnityEngine;

/// <summary>
/// One per level scene: holds the level's parts and runs it, the scene's cutscene first, then its
/// tutorial screen where it has one, then play until the tiger catches Midevik or he reaches the
/// end trigger (RFR_GameManager.EndLevel).
/// </summary>
[AddComponentMenu("Level Components/Game Level")]
public class RFR_GameLevel : MonoBehaviour {

  static RFR_GameLevel _instance;

  // Found on first use, so scripts can reach it from their Awake in whatever order the scene wakes.
  public static RFR_GameLevel instance {
    get {
      if (_instance == null)
        _instance = (RFR_GameLevel) FindObjectOfType(typeof(RFR_GameLevel));
      return _instance;
    }
  }

  // The level id, the scene index less 2.
  public int Id;
  public RFR_PlayerController PlayerController;
  public RFR_Tiger Tiger;
  public RFR_CameraController CameraController;
  public RFR_LevelSummary LevelSummary;
  public QueueMessager QueueMessagerInstance;
  public CalorieCounter calorieCounter;
  public float goldStarDistance;
  public float silverStarDistance;
  public Cutscene cutscene;
  public TutorialScreen tutorialScreen;
  public LoseSummary loseSummary;

  // How far Midevik finished ahead of the tiger; set by RFR_GameManager.EndLevel.
  public float escapedBy { get; set; }

  void Awake() {
    // As the front end does, so a level started on its own reads and keeps the saved game.
    if (false == RFR_GameManager.Instance.gameInitialised)
      RFR_GameManager.Instance.InitialiseGame();
    PlayerController.GetComponent<FlameController>().comboButton = PlayerController.GetComponent<RFR_ComboButton>();
  }

  void Start() {
    RFR_GameManager.Instance.lastPlayedLevel = Id;
    RFR_Messager.EventKnockedByTiger += OnKnockedByTiger;
    StartCoroutine(RunLevel());
  }

  void OnDestroy() {
    RFR_Messager.EventKnockedByTiger -= OnKnockedByTiger;
  }

  IEnumerator RunLevel() {
    // One frame, so every script of the scene has started.
    yield return null;
    yield return StartCoroutine(cutscene.Play());
    PlayerController.OnCutsceneEnded();
    Tiger.OnCutsceneEnded();
    CameraController.OnCutsceneEnded();
    if (tutorialScreen != null)
      yield return StartCoroutine(tutorialScreen.ShowTutorial());
  }

  void OnKnockedByTiger() {
    loseSummary.ShowLoseSummary();
  }
}
