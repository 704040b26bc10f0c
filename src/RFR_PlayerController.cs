using System;
using UnityEngine;

/// <summary>
/// Midevik: taps build the mash force that sets his speed toward -x. Other scripts hook the state
/// tables in their Start; the tables run as RFR_FrontEnd runs its own (enter, each frame, exit).
/// </summary>
[AddComponentMenu("Scripts/Midevik/Player Controller")]
public class RFR_PlayerController : MonoBehaviour {

  public enum state { idle, running, rolling, charging, falling, drag, lyingDown, gettingUp, eating, panting, cutscene, stumble, bodySlam, smashing, shoved }

  public delegate void stateMethod();

  public stateMethod[] stateMethods = new stateMethod[Enum.GetValues(typeof(state)).Length];
  public stateMethod[] enterStateMethods = new stateMethod[Enum.GetValues(typeof(state)).Length];
  public stateMethod[] exitStateMethods = new stateMethod[Enum.GetValues(typeof(state)).Length];

  public event Action<int> AteFood;
  public event Action BurntCalory;
  public event Action Charged;
  public event Action<Vector3> BodySlammed;

  // Top speed at a mash force of 100.
  public float maxSpeed = 12;
  // Added by each tap; the force then falls away by mashDecay of itself a second.
  public float tapForce = 10;
  public float mashDecay = 1;
  // One step, and one BurntCalory, for each stepLength run.
  public float stepLength = 2;
  public float chargeSpeed = 14;
  public float chargeTime = 2;
  public float bodySlamSpeed = 16;
  public float bodySlamTime = 1;

  state _currentState = state.idle;
  RFR_ComboButton _comboButton;
  BertsStomache _stomach = new BertsStomache();
  float _stepDistance;
  float _stateTime;
  Vector3 _dragOffset;

  public state CurrentState { get { return _currentState; } }
  public CharacterController Controller { get; private set; }
  public float ButtonMashForce { get; private set; }
  public bool IsEating { get { return _currentState == state.eating; } }
  public Vector3 CutscenePosition { get; set; }
  public Quaternion CutsceneRotation { get; set; }

  /// <summary>
  /// The pull of each uneaten food within its attractRadius, stronger the nearer it is, pointing
  /// from the food to Midevik.
  /// </summary>
  public Vector3 Foodforces {
    get {
      Vector3 force = Vector3.zero;
      foreach (RFR_Food food in FindObjectsOfType(typeof(RFR_Food)) as RFR_Food[]) {
        Vector3 away = transform.position - food.transform.position;
        if (!food.IsEaten && away.magnitude < food.attractRadius)
          force += away.normalized * (food.attractRadius - away.magnitude);
      }
      return force;
    }
  }

  void Awake() {
    Controller = GetComponent<CharacterController>();
    _comboButton = GetComponent<RFR_ComboButton>();
    stateMethods[(int)state.idle] += Stand;
    stateMethods[(int)state.running] += Run;
    stateMethods[(int)state.eating] += Eating;
    stateMethods[(int)state.charging] += Charging;
    stateMethods[(int)state.bodySlam] += BodySlamming;
    stateMethods[(int)state.drag] += Dragged;
    stateMethods[(int)state.panting] += Stand;
    stateMethods[(int)state.cutscene] += Cutscene;
  }

  void Start() {
    RFR_TouchInput.Instance.Tapped += OnTapped;
    RFR_Messager.EventCutsceneStarted += OnCutsceneStarted;
    RFR_Messager.EventKnockedByTiger += OnKnockedByTiger;
  }

  void OnDestroy() {
    RFR_Messager.EventCutsceneStarted -= OnCutsceneStarted;
    RFR_Messager.EventKnockedByTiger -= OnKnockedByTiger;
  }

  void Update() {
    ButtonMashForce -= ButtonMashForce * mashDecay * GameTime.ClampedDeltaTime;
    _stateTime += GameTime.ClampedDeltaTime;
    if (stateMethods[(int)_currentState] != null)
      stateMethods[(int)_currentState]();
  }

  void ChangeState(state newState) {
    if (exitStateMethods[(int)_currentState] != null)
      exitStateMethods[(int)_currentState]();
    _currentState = newState;
    _stateTime = 0;
    if (enterStateMethods[(int)_currentState] != null)
      enterStateMethods[(int)_currentState]();
  }

  void OnTapped() {
    if (_currentState == state.running || _currentState == state.eating || _currentState == state.charging) {
      ButtonMashForce = Mathf.Min(100, ButtonMashForce + tapForce);
      _comboButton.Tap();
    }
  }

  void Move(float speed) {
    transform.rotation = Quaternion.LookRotation(Vector3.left);
    Controller.Move(Vector3.left * speed * GameTime.ClampedDeltaTime);
    _stepDistance += speed * GameTime.ClampedDeltaTime;
    while (_stepDistance >= stepLength) {
      _stepDistance -= stepLength;
      if (BurntCalory != null)
        BurntCalory();
    }
  }

  void Stand() {
    Controller.Move(Vector3.zero);
  }

  void Run() {
    Move(maxSpeed * ButtonMashForce / 100);
  }

  // Eating runs on until the stomach has digested, which a second food restarts.
  void Eating() {
    Run();
    _stomach.Update();
    if (!_stomach.HasJustEaten)
      ChangeState(state.running);
  }

  void Charging() {
    Move(chargeSpeed);
    if (_stateTime > chargeTime)
      ChangeState(state.running);
  }

  void BodySlamming() {
    Move(bodySlamSpeed);
    if (_stateTime > bodySlamTime)
      ChangeState(state.running);
  }

  void Dragged() {
    Controller.Move(RFR_GameLevel.instance.Tiger.transform.position + _dragOffset - transform.position);
  }

  void Cutscene() {
    Controller.Move(CutscenePosition - transform.position);
    transform.rotation = CutsceneRotation;
  }

  /// <summary>
  /// Food calls this when he reaches it.
  /// </summary>
  public void EatFood(int calories) {
    if (AteFood != null)
      AteFood(calories);
    _stomach.JustEaten();
    if (_currentState == state.running)
      ChangeState(state.eating);
  }

  // The combo button uses a held power.
  public void Charge() {
    ChangeState(state.charging);
    if (Charged != null)
      Charged();
  }

  public void BodySlam() {
    ChangeState(state.bodySlam);
    if (BodySlammed != null)
      BodySlammed(transform.position);
  }

  // Cutscenes start from where he stands, so nothing jumps before they set the cutscene place.
  void OnCutsceneStarted() {
    CutscenePosition = transform.position;
    CutsceneRotation = transform.rotation;
    ChangeState(state.cutscene);
  }

  public void OnCutsceneEnded() {
    ChangeState(state.running);
  }

  void OnKnockedByTiger() {
    _dragOffset = transform.position - RFR_GameLevel.instance.Tiger.transform.position;
    ChangeState(state.drag);
  }

  // Called by the end trigger; panting is entered once, whichever of his colliders reaches it first.
  public void OnFinished() {
    ButtonMashForce = 0;
    if (_currentState != state.panting)
      ChangeState(state.panting);
  }
}
