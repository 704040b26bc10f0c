using UnityEngine;

/// <summary>
/// Food on the track: it pulls Midevik's eye within attractRadius and is eaten, once, when he
/// reaches its FoodTrigger.
/// </summary>
[AddComponentMenu("Level Components/Food")]
public class RFR_Food : MonoBehaviour {

  public float attractRadius = 10;
  public int calories = 300;

  public bool IsEaten { get; private set; }

  public void OnFoodTrigger(Collider other) {
    RFR_PlayerController player = other.GetComponent<RFR_PlayerController>();
    if (player != null && !IsEaten) {
      IsEaten = true;
      player.EatFood(calories);
      gameObject.SetActive(false);
    }
  }
}
