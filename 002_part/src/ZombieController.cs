/*
 * When the object awakes, attaches the behaviour component that matches zombieType. If that type
 * differs from the last one recorded, the behaviour for the recorded type is destroyed first and
 * the new type becomes the record.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour {
	public int health = 1;
	public ZombiesType zombieType;
	public float xDistForClimb;
	public GameObject zombieBloodSplat;
	public GameObject zombieBloodHit;
	public GameObject zombieShadow;
	public bool isClimbedLeft;
	public bool isClimbedRight;
	/// <summary>
	/// Starts at the enum's default value, so the first comparison in Awake is made against that
	/// default.
	/// </summary>
	ZombiesType _lastZombieType;
	
	void Awake () {
		SetBehaviour();
	}
	
	void SetBehaviour(){
		if(!_lastZombieType.Equals(zombieType)) {
			RemoveLastBehavoiur();
			_lastZombieType = zombieType;
		}
		switch(zombieType) {
		case ZombiesType.Type1: gameObject.AddComponent<ZombieType1Behaviour>();
			break;
		case ZombiesType.Type2: gameObject.AddComponent<ZombieType2Behaviour>();
			break;
		case ZombiesType.Type3: gameObject.AddComponent<ZombieType3Behaviour>();
			break;
		}
	}
	
	void RemoveLastBehavoiur() {
		switch(_lastZombieType) {
		case ZombiesType.Type1: Destroy(gameObject.GetComponent<ZombieType1Behaviour>());
			break;
		case ZombiesType.Type2: Destroy(gameObject.GetComponent<ZombieType2Behaviour>());
			break;
		case ZombiesType.Type3: Destroy(gameObject.GetComponent<ZombieType3Behaviour>());
			break;
		}
	}
}
