/*
 * Adds a trigger box around a food item and passes every collider that enters it to the food's
 * OnFoodTrigger. The box is attractRadius long in x, playerHeight high and trackWidth deep.
 * Collision between the box and the player's sphere collider is ignored.
 */
using UnityEngine;

public class FoodTrigger : MonoBehaviour
{
	const float trackWidth = 50;
	const float playerHeight = 5;

    public RFR_Food food;
	
    BoxCollider _boxCollider;
    
    void Start()
    {
        _boxCollider = gameObject.AddComponent<BoxCollider>();
        _boxCollider.size = new Vector3(food.attractRadius, playerHeight, trackWidth);
        // Rotation is reset so the box's sizes line up with the world x, y and z axes.
        transform.rotation = Quaternion.identity;
        _boxCollider.isTrigger = true;
		
		RFR_PlayerController player = RFR_GameLevel.instance.PlayerController;
		SphereCollider playerCollider = player.GetComponent<SphereCollider>();
		Physics.IgnoreCollision(playerCollider, _boxCollider);
    }

    void OnTriggerEnter(Collider other)
    {
        food.OnFoodTrigger(other);
    }
}
