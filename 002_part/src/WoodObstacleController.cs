/*
 * Breakable barrier made of two physics pieces (children 0 and 1) plus a child 2 that is shown
 * only after a hit. On contact with the car, the pieces are pushed forward with random sideways
 * force and spin, and the trigger collider is turned off so the hit counts once. A crash sound
 * plays, the vehicle is told it hit a tree obstacle, and the barrier is handed back to
 * PropsManager half a second later. Start records the pieces' local poses so Reset can restore
 * them, and OnEnable re-arms the collider and hides child 2 for each reuse.
 */
using UnityEngine;

public class WoodObstacleController : MonoBehaviour
{
	GameObject _car;
	Vector3 _firstChildPos;
	Vector3 _secondChildPos;
	Vector3 _firstChildEulerAngles;
	Vector3 _secondChildEulerAngles;
	
	void OnEnable()
	{
		transform.GetChild(0).rigidbody.Sleep();
		transform.GetChild(1).rigidbody.Sleep();
		gameObject.GetComponent<Collider>().enabled = true;
		transform.GetChild(2).transform.gameObject.SetActive(false);
		GamePlayManager.GamePlayReset += OnGamePlayReset;
	}
	
	void Start()
	{
		_car = GameObject.Find("Car");
		_firstChildPos = transform.GetChild(0).transform.localPosition;
		_secondChildPos = transform.GetChild(1).transform.localPosition;
		
		_firstChildEulerAngles = transform.GetChild(0).transform.localEulerAngles;
		_secondChildEulerAngles = transform.GetChild(1).transform.localEulerAngles;
	}
	
	void OnDisable()
	{
		GamePlayManager.GamePlayReset -= OnGamePlayReset;
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag.Equals("Car")) 
		{
			transform.GetChild(2).transform.gameObject.SetActive(true);
			transform.GetChild(0).rigidbody.AddForce(new Vector3(Random.Range(-0.9f, 0.9f), 0.1f, 3f) * 80);
			// Random.Range with ints excludes the upper bound, so the x torque is -200, 0 or 200.
			transform.GetChild(0).rigidbody.AddTorque(new Vector3(Random.Range(-1, 2), 0f, 0f) * 200);
			
			transform.GetChild(1).rigidbody.AddForce(new Vector3(Random.Range(-0.9f, 0.9f), 0.1f, 3f) * 80);
			transform.GetChild(1).rigidbody.AddTorque(new Vector3(Random.Range(-1, 2), 0f, 0f) * 200);
			
			gameObject.GetComponent<Collider>().enabled = false;
			
			Singleton<SoundController>.Instance.PlaySFX("CarCrash", transform);
			Singleton<VehicleController>.Instance.VehicleHitToProp(PropsType.TreeObstacle);
			
			Invoke("Dispose", 0.5f);
		} 
		else if (coll.gameObject.tag.Equals("VehicleReferenceCollider"))
		{
			// Touching the vehicle reference collider returns the barrier at once, without a
			// crash.
			Dispose();
		}
	}
	
	void Dispose()
	{
		// Reset runs before the barrier is handed back to the pool, so it is reused whole. A delayed
		// Dispose still pending is cancelled, so the barrier is handed back once.
		CancelInvoke("Dispose");
		Reset();
		Singleton<PropsManager>.Instance.DisposeProp(PropsType.TreeObstacle, gameObject);
	}
	
	void Reset()
	{
		transform.GetChild(0).rigidbody.Sleep();
		transform.GetChild(1).rigidbody.Sleep();
		
		transform.GetChild(0).transform.localPosition = _firstChildPos;
		transform.GetChild(0).transform.localEulerAngles = _firstChildEulerAngles;

		transform.GetChild(1).transform.localPosition = _secondChildPos;
		transform.GetChild(1).transform.localEulerAngles = _secondChildEulerAngles;
	}
	
	void OnGamePlayReset()
	{
		Dispose();
	}
}
