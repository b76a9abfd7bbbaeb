/*
 * The type 2 zombie tags itself Zombie2, adds a disabled ZombieLerp, and both moves and checks for
 * climbing on each Play frame.
 */
using UnityEngine;

public class ZombieType2Behaviour : ZombieBehaviour {

	void Start () {
		gameObject.tag = "Zombie2";
		gameObject.AddComponent<ZombieLerp>();
		GetComponent<ZombieLerp>().enabled = false;
		base.Start();
	}
	
	void Update () {
		if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play)) {
			Move();
			ControlToClimb();
		}
	}
}
