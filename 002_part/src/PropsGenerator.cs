/*
 * Spawns zombies, health, power-ups and tree obstacles ahead of the vehicle from a coroutine
 * started on each enable. The coroutine waits while the game is paused and ticks every timeSpan
 * seconds. A tick acts only once the vehicle passes a moving marker. Low health can produce a
 * random health pickup, and the first 40 units produce only Type1 zombies. Further on, distance
 * thresholds add a health pickup every 100 units and a random power-up every 70, followed by a
 * random zombie or an occasional tree.
 */
using UnityEngine;
using System.Collections;

public class PropsGenerator : MonoBehaviour {
	public float timeSpan = 1f;
	/// <summary>
	/// The base interval, captured in Awake. Every rescale done by UpdateTimeSpan starts from this
	/// value, not from the current timeSpan.
	/// </summary>
	float startTimeSpan;
	public Transform vehicle;
	/// <summary>
	/// A moving spawn marker. Each spawn pushes it forward by 1.5 to 2, which spaces out the ticks
	/// that actually spawn something.
	/// </summary>
	float zFactor;
	float tempDistForHealthGen = 100f;
	float tempDistForPowerupsGen = 70f;
	float zOffset = 10f;
	/// <summary>
	/// Starts at the maximum, so no tree can appear until a zombie spawn resets the count to 0.
	/// </summary>
	float _consecutiveWoodCount;
	float _maxConsecutiveWood = 1f;

	void Awake () {
	    startTimeSpan = timeSpan;
	}

	void OnEnable(){
		timeSpan = startTimeSpan;
		zFactor = 5f;
		tempDistForHealthGen = 100f;
		tempDistForPowerupsGen = 70f;
		_consecutiveWoodCount = _maxConsecutiveWood;
		// In the tutorial outside VR the marker starts at 10 instead of 5, which delays the first
		// spawn.
		if(Singleton<TutorialManager>.Instance.isPlaying && !Singleton<GameManager>.Instance.inVrMode) {
			zFactor = zFactor + 5f;
		}
		StartCoroutine(ZombieGenerationEnumeraor());
	}
	
	void PropsGeneration() {
		// With zFactor at 5, generation starts as soon as the vehicle's z is above 0.
		if(vehicle.localPosition.z > zFactor - 5f) {
			float min = 0.32f;
			// Range(0,4) returns 0 to 3, so the chance is 1 in 4. A hit also moves the scheduled
			// health threshold 100 further and ends this tick.
			if(Singleton<VehicleController>.Instance.vehicleHealth < 25f && UnityEngine.Random.Range(0,4) == 1) {
				tempDistForHealthGen = tempDistForHealthGen + 100f;
				Singleton<PowerUpsManager>.Instance.InstantiatePowerUp(PowerUps.Health,new Vector3(Random.Range(-min,min),-1.95f,zFactor+5f),Quaternion.Euler(0f,180f,0f));//Z For range
				zFactor = zFactor + Random.Range(1.5f,2f);		
				return;
			}

			// Below z 40 only Type1 zombies appear. Zombies are placed 10 units ahead of the
			// vehicle, while pickups and trees use the marker plus 5.
			if(vehicle.localPosition.z < 40f) {
				Singleton<ZombiesManager>.Instance.InstantiateZombie(ZombiesType.Type1,new Vector3(Random.Range(-min,min),-1.95f,vehicle.localPosition.z + zOffset),Quaternion.Euler(0f,180f,0f));//Z For range
				zFactor = zFactor + Random.Range(1.5f,2f);
				return;
			}

			// At z 105 with a threshold of 100, a health pickup spawns and the threshold becomes
			// 200. Only one pickup is given per tick, even if the vehicle is far past the
			// threshold.
			if(vehicle.localPosition.z > tempDistForHealthGen) {
				tempDistForHealthGen = tempDistForHealthGen + 100f;
				Singleton<PowerUpsManager>.Instance.InstantiatePowerUp(PowerUps.Health,new Vector3(Random.Range(-min,min),-1.95f,zFactor+5f),Quaternion.Euler(0f,180f,0f));//Z For range
				zFactor = zFactor + Random.Range(1.5f,2f);			
			}
			
			if(vehicle.localPosition.z > tempDistForPowerupsGen) {
				tempDistForPowerupsGen = tempDistForPowerupsGen + 70f;
				// The integer maximum is exclusive, so the draw picks evenly among the three
				// power-ups.
				switch(Random.Range(0,3)) {
				case 0:
					Singleton<PowerUpsManager>.Instance.InstantiatePowerUp(PowerUps.DoubleX,new Vector3(Random.Range(-min,min),-1.95f,zFactor+5f),Quaternion.Euler(0f,180f,0f));//Z For range
					zFactor = zFactor + Random.Range(1.5f,2f);
					break;
				case 1:
					Singleton<PowerUpsManager>.Instance.InstantiatePowerUp(PowerUps.Shock,new Vector3(Random.Range(-min,min),-1.95f,zFactor+5f),Quaternion.Euler(0f,180f,0f));//Z For range
					zFactor = zFactor + Random.Range(1.5f,2f);
					break;
				case 2:
					Singleton<PowerUpsManager>.Instance.InstantiatePowerUp(PowerUps.Shield,new Vector3(Random.Range(-min,min),-1.95f,zFactor+5f),Quaternion.Euler(0f,180f,0f));//Z For range;
					zFactor = zFactor + Random.Range(1.5f,2f);
					break;
				}
			}
						
			// Rolls 1 to 3. A zombie resets the tree count. Case 3 places a tree only when the
			// count is below 1 and a 1-in-4 roll hits, so at most one tree falls between zombies.
			// Otherwise nothing spawns this tick.
			switch(Random.Range(1,4)) {
			case 1: Singleton<ZombiesManager>.Instance.InstantiateZombie(ZombiesType.Type1,new Vector3(Random.Range(-min,min),-1.95f,vehicle.localPosition.z + zOffset),Quaternion.Euler(0f,180f,0f));//Z For range
				zFactor = zFactor + Random.Range(1.5f,2f);
				_consecutiveWoodCount = 0f;
				break;
			case 2: Singleton<ZombiesManager>.Instance.InstantiateZombie(ZombiesType.Type2,new Vector3(Random.Range(-min,min),-1.96f,vehicle.localPosition.z + zOffset),Quaternion.Euler(0f,180f,0f));//Z For range)
				zFactor = zFactor + Random.Range(1.5f,2f);
				_consecutiveWoodCount = 0f;
				break;
			case 3:	if(_consecutiveWoodCount < _maxConsecutiveWood) {
					if(Random.Range(1,5) == 2) {
						_consecutiveWoodCount++;
						Singleton<PropsManager>.Instance.InstantiateProp(PropsType.TreeObstacle,new Vector3(Random.Range(-0.27f,0.27f),-1.99f,zFactor+5f),Quaternion.Euler(0f,45f,0f));//Z For range);
						zFactor = zFactor + Random.Range(1.5f,2f);
					}
				}
				break;
			}
		}
	}
	
	public void UpdateTimeSpan(float perc) {
		// With a base of 1 second, perc 50 gives 0.5 seconds and perc 0 gives 0.
		timeSpan = (startTimeSpan*perc)/100;
	}
	
	IEnumerator ZombieGenerationEnumeraor() {
		while(gameObject.activeSelf) {
			while(Singleton<GameManager>.Instance.gameState.Equals(GameState.Pause))
				yield return null;
			PropsGeneration();
			// A zero interval makes generation run once at the end of every frame.
			if(timeSpan == 0) {
				yield return new WaitForEndOfFrame();
			} else {
				yield return new WaitForSeconds(timeSpan);
			}
		}
	}
}
