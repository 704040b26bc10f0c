/*
 * Picks one food entry at random and attaches an instance of its prefab under attachTransform,
 * using that entry's local position and rotation offsets.
 */
using System;
using UnityEngine;

[Serializable]
public class FoodAttachData
{
	public Transform foodPrefab;
	public Vector3 positionOffset;
	public Vector3 rotationOffset;
}

public class FatGuyFoodSpawner : MonoBehaviour
{
	public Transform attachTransform;
	
	public FoodAttachData[] food;

    void Start()
    {
		// The integer Random.Range excludes its maximum, so any index from 0 to Length-1 can come
		// up. An empty array fails when it is indexed.
		int randomIndex = UnityEngine.Random.Range(0, food.Length);
		
        Transform foodItem = (Transform) Instantiate(food[randomIndex].foodPrefab);
        foodItem.parent = attachTransform;
        foodItem.localPosition = food[randomIndex].positionOffset;
        foodItem.localRotation = Quaternion.Euler(food[randomIndex].rotationOffset);
    }
}
