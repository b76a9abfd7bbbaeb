/*
 * The type 3 zombie tags itself Zombie3 and adds a disabled ZombieLerp. Its Update only checks for
 * climbing during Play and never calls Move.
 */
using UnityEngine;

public class ZombieType3Behaviour : ZombieBehaviour {

	void Start () {
		gameObject.tag = "Zombie3";
		gameObject.AddComponent<ZombieLerp>();
		GetComponent<ZombieLerp>().enabled = false;
		base.Start();
	}
	
	void Update () {
		if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play)) {
			ControlToClimb();
		}
	}
}
