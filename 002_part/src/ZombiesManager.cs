/*
 * Pools three zombie prefabs, hands out zombies at a given pose and returns them to the pool of
 * their type. It also records whether a zombie is climbing on each side of the vehicle and raises
 * a static event on every change. It follows game play events: the start cinematic places six
 * zombies, game play start clears the climb flags, enables the PropsGenerator and returns those
 * six, and reset disables the generator. The pools are built in Start, so zombies can be requested
 * only after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombiesManager : Singleton<ZombiesManager> {
	
	//Public members
	public GameObject zombie1Prefab;
	public GameObject zombie2Prefab;
	public GameObject zombie3Prefab;
	/// <summary>
	/// These are set before the matching event is raised, so listeners and later readers see the
	/// new state; they are cleared when that zombie is killed and at game play start.
	/// </summary>
	public bool isZombieClimbedToLeftSide;
	public bool isZombieClimbedToRightSide;

	//Private Members

	private PoolManager _zombie1Pool;
	private PoolManager _zombie2Pool;
	private PoolManager _zombie3Pool;

	//Events
	public delegate void ZombieKilled(ZombiesType zombieType);
	/// <summary>
	/// These delegates are static, so a listener stays attached until it removes itself.
	/// </summary>
	public static ZombieKilled zombieKilled;
	public static ZombieKilled zombieKilledByShock;

	public delegate void ZombieClimb();
	public static ZombieClimb OnZombieClimbedToLeft;
	public static ZombieClimb OnZombieClimbedToRight;
	public static ZombieClimb OnLeftSideClimbedZombieKilled;
	public static ZombieClimb OnRightSideClimbedZombieKilled;

	// the zombies which appeare at strat cinematic
	private List<GameObject> _cinematicZombies= new List<GameObject> ();
	void OnEnable () {
		GamePlayManager.GamePlayStartCinematic += ShowZombiesAtStartCinematic;
		GamePlayManager.GamePlayStart += OnGamePlayStart;
		GamePlayManager.GamePlayReset += OnGamePlayReset;
	}

	void Start () {
		// The generator stays off until the start cinematic ends and OnGamePlayStart turns it on.
		GetComponent<PropsGenerator>().enabled = false;
		MakePoolOfZombies ();
	}

	void OnDisable () {
		GamePlayManager.GamePlayStartCinematic -= ShowZombiesAtStartCinematic;
		GamePlayManager.GamePlayStart -= OnGamePlayStart;
		GamePlayManager.GamePlayReset -= OnGamePlayReset;
	}

	/// <summary>
	/// Makes the pool of zombies.
	/// </summary>
	private void MakePoolOfZombies () {
		_zombie1Pool = new PoolManager (zombie1Prefab, 3, true);
		_zombie2Pool = new PoolManager (zombie2Prefab, 3, true);
		_zombie3Pool = new PoolManager (zombie3Prefab, 3, true);
	}

	/// <summary>
	/// Returns the pooled object, or null for any type that has no pool.
	/// </summary>
	private GameObject GetZombie (ZombiesType type) {
		GameObject zombie = null;
		switch (type) {
		case ZombiesType.Type1:
			zombie = _zombie1Pool.GetPooledGameObject ();
			break;
		case ZombiesType.Type2:
			zombie = _zombie2Pool.GetPooledGameObject ();
			break;
		case ZombiesType.Type3:
			zombie = _zombie3Pool.GetPooledGameObject ();
			break;
		}
		return zombie;
	}

	private void DisposeCinematicZombies () {
		for (int i=0; i<_cinematicZombies.Count; i++) {
			// The cinematic adds Type1 and Type2 in turn, so even indices are Type1 and odd ones
			// are Type2; any change to that order in ShowZombiesAtStartCinematic needs the same
			// change here.
			ZombiesType type = (i%2==0)? ZombiesType.Type1 : ZombiesType.Type2;
			DisposeZombie (type, _cinematicZombies[i]);
		}
		// Clearing the list lets a later cinematic start from empty.
		_cinematicZombies.Clear ();
	}

	// Init a zombie at the given position and return it
	public GameObject InstantiateZombie (ZombiesType type, Vector3 position, Quaternion rotation) {
		GameObject zombie = GetZombie(type);
		// A null zombie is returned as is, with no pose set.
		if (zombie != null) {
			zombie.transform.localPosition = position;
			zombie.transform.localRotation = rotation;
			zombie.SetActive (true);
		}
		return zombie;
	}

	/// <summary>
	/// Disposes the zombie.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="zombie">Zombie.</param>
	public void DisposeZombie (ZombiesType type, GameObject zombie) {
		// The object must go back to the pool of the type it came from; a type not listed here is
		// ignored.
		switch (type) {
		case ZombiesType.Type1:
			_zombie1Pool.DisposePooledGameObject(zombie);
			break;
		case ZombiesType.Type2:
			_zombie2Pool.DisposePooledGameObject(zombie);
			break;
		case ZombiesType.Type3:
			_zombie3Pool.DisposePooledGameObject(zombie);
			break;
		}
	}

	public void ControlTimeSpanOfZombieGen (float vehicleSpeed, float startSpeed, float maxSpeed) {
		// At exactly the start speed, the span is left as it was.
		if (vehicleSpeed == startSpeed) {
			return;
		}
		// The span falls linearly toward 0 at max speed. For example, start 10, max 30 and speed
		// 20 give (30-20)/(30-10) = 0.5.
		float newTimeSpan = (maxSpeed - vehicleSpeed)/(maxSpeed - startSpeed);
		GetComponent<PropsGenerator> ().UpdateTimeSpan(newTimeSpan);
	}

	// Called by zombie when climbed on vehicle on left side
	public void ZombieClimbedToLeftSide () {
		isZombieClimbedToLeftSide = true;
		if (OnZombieClimbedToLeft != null) {
			OnZombieClimbedToLeft ();
		}

	}

	// Called by zombie when climbed on vehicle on right side
	public void ZombieClimbedToRightSide () {
		isZombieClimbedToRightSide = true;
		if (OnZombieClimbedToRight != null) {
			OnZombieClimbedToRight ();
		}
	}

	// Called when the zombie climbed on vehicle on left side is killed
	public void LeftSideClimbedZombieKilled () {
		isZombieClimbedToLeftSide = false;
		if (OnLeftSideClimbedZombieKilled != null) {
			OnLeftSideClimbedZombieKilled ();
		}
	}

	// Called when the zombie climbed on vehicle on right side is killed
	public void RightSideClimbedZombieKilled () {
		isZombieClimbedToRightSide = false;
		if (OnRightSideClimbedZombieKilled != null) {
			OnRightSideClimbedZombieKilled ();
		}
	}
	/// <summary>
	/// Six zombies alternate Type1 and Type2, all at height bY with a 180 degree yaw;
	/// DisposeCinematicZombies depends on that alternation.
	/// </summary>
	private void ShowZombiesAtStartCinematic () {
		// the base of zombies
		float bY = -1.95f;

		GameObject zombie1 = InstantiateZombie (ZombiesType.Type1, new Vector3 (0.1226653f,bY,10.861557f), Quaternion.Euler(0,180f,0));
		GameObject zombie2 = InstantiateZombie (ZombiesType.Type2, new Vector3 (0.2272302f,bY,10.966316f), Quaternion.Euler(0,180f,0));
		GameObject zombie3 = InstantiateZombie (ZombiesType.Type1, new Vector3 (-0.03788511f,bY,10.92882f), Quaternion.Euler(0,180f,0));
		GameObject zombie4 = InstantiateZombie (ZombiesType.Type2, new Vector3 (0.02481926f,bY,10.713563f), Quaternion.Euler(0,180f,0));
		GameObject zombie5 = InstantiateZombie (ZombiesType.Type1, new Vector3 (0.2931249f,bY,10.70446f), Quaternion.Euler(0,180f,0));
		GameObject zombie6 = InstantiateZombie (ZombiesType.Type2, new Vector3 (-0.1345773f,bY,10.629052f), Quaternion.Euler(0,180f,0));
		_cinematicZombies.Add (zombie1);
		_cinematicZombies.Add (zombie2);
		_cinematicZombies.Add (zombie3);
		_cinematicZombies.Add (zombie4);
		_cinematicZombies.Add (zombie5);
		_cinematicZombies.Add (zombie6);
	}

	// Called at the end of start cinematic
	private void OnGamePlayStart () {
		isZombieClimbedToLeftSide = false;
		isZombieClimbedToRightSide = false;
		GetComponent<PropsGenerator>().enabled = true;
		// The cinematic zombies go back to their pools once the generator takes over.
		DisposeCinematicZombies();
	}

	// Called when game restart
	private void OnGamePlayReset () {
		// The generator stays off until the next OnGamePlayStart.
		GetComponent<PropsGenerator>().enabled = false;
	}

}
