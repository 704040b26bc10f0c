/*
 * When a collider with a player controller enters this trigger, the player is told it has finished
 * and then the level ends. Other colliders are ignored.
 */
using UnityEngine;

public class EndOfLevelTrigger : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		RFR_PlayerController player = other.GetComponent<RFR_PlayerController>();
		if (player != null)
        {
			Debug.Log("End-of-level-reached.");
			player.OnFinished();
			RFR_GameManager.Instance.EndLevel();
		}
	}
}
