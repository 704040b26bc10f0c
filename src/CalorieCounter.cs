/*
 * Adds up calories eaten and calories burnt from the player controller's events, and turns their
 * difference into a weight figure. Start needs the level's player controller to exist already.
 */
using UnityEngine;

public class CalorieCounter : MonoBehaviour
{
    public float caloriesBurntWithEachStep;
    public float poundsPerCalorie;

    float _caloriesIn;
    float _caloriesOut;
    
    public float fudgeFactor = 1;

    public float weightloss
    {
        // Positive when more was eaten than burnt. For example, 100 in, 40 out, 0.01 per calorie
        // and fudge 1 give 0.6.
        get { return (_caloriesIn - _caloriesOut) * poundsPerCalorie * fudgeFactor; }
    }

    void Start()
    {
        RFR_GameLevel.instance.PlayerController.AteFood += OnAteFood;
        RFR_GameLevel.instance.PlayerController.BurntCalory += OnBurntCalory;
    }

    void OnBurntCalory()
    {
        _caloriesOut += caloriesBurntWithEachStep;
    }

    void OnAteFood(int calories)
    {
        _caloriesIn += calories;
    }
}
