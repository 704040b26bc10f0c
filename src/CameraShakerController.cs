/*
 * Shakes this object's rotation through iTween when the tiger roars, the player body slams or the
 * player charges. Each event uses its own strength and duration.
 */
using UnityEngine;

public class CameraShakerController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    RFR_Messager.EventTigerRoared += OnTigerRoared;
		RFR_GameLevel.instance.PlayerController.BodySlammed += OnBodySlam;
		RFR_GameLevel.instance.PlayerController.Charged += OnCharged;
	}

    void OnTigerRoared()
    {
        iTween.ShakeRotation(gameObject, new Vector3(2, 2, 0), 1);
    }

	void OnBodySlam(Vector3 pos)
	{
		iTween.ShakeRotation(gameObject, new Vector3(1, 1, 0), .75f);
	}
	
	void OnCharged()
	{
		// A charge goes through Shake, which gives 0.25 on x and y for 2 seconds.
		Shake(.25f, 2);
	}

    public void Shake(float strength, float time)
    {
		Vector3 shakeVector = new Vector3(strength, strength, 0);
		iTween.ShakeRotation(gameObject, shakeVector, time);
    }

    void OnDestroy()
    {
        // The roar event is static, so the handler is removed here so it is not called on a
        // destroyed object.
        RFR_Messager.EventTigerRoared -= OnTigerRoared;
    }

}
