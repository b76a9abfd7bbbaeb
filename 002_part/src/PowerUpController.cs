/*
 * Spinning pickup that reports its type to PowerUpsManager when the car touches it. It hands
 * itself back to that manager on pickup, on touching the vehicle reference collider, or on
 * gameplay reset.
 */
using UnityEngine;

public class PowerUpController : MonoBehaviour {
	public PowerUps type;

	void OnEnable()
	{
		GamePlayManager.GamePlayReset += OnGamePlayReset;
	}

	void Update () {
		transform.localEulerAngles += transform.up * 2f;

	}
    void OnDisable()
    {
        GamePlayManager.GamePlayReset -= OnGamePlayReset;
    }

    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag.Equals("Car"))
        {
			Singleton<PowerUpsManager>.Instance.PowerUpCollected(type);
			Dispose();
        }
        else if(coll.gameObject.tag.Equals("VehicleReferenceCollider"))
        {
            Dispose();
        }
    }

	void Dispose()
	{
		Singleton<PowerUpsManager>.Instance.DisposePowerUp(type,gameObject);
	}

    void OnGamePlayReset()
    {
        Dispose();
    }
}
