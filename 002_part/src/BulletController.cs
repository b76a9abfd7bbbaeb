/*
 * Drives a pooled bullet. Each enable restores its visuals, schedules a return to the
 * PlayerController pool after one second, and lets it fly straight for 0.02 seconds before it
 * starts to drop. Hitting a climbed-side collider swaps the bullet for its particle and returns it
 * after 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class BulletController : MonoBehaviour {
	public bool isGo;
	public GameObject particle;

	void Awake () {
	
	}

	void OnEnable(){
		particle.SetActive(false);
		renderer.enabled = true;
		collider.enabled = true;
		isGo = false;
		Invoke("Dispose",1f);
		StartCoroutine(delay());
	}

	void Start () {

	}
	
	void Update () {
		if(Singleton<GameManager>.Instance.gameState.Equals(GameState.Play)) {
			switch(gameObject.tag) {
			case "SimpleGun":
				if(isGo) {
					// The steps are per frame, not scaled by time. Movement runs only while the
					// game state is Play and only for the SimpleGun tag.
					transform.Translate(0f,-0.005f,0.15f);
				} else {
					transform.Translate(0f,0f,0.15f);
				}
				break;
			}
		}
	}
	
	void OnDisable() {
		// A bullet back in the pool keeps no pending Dispose that could return it again.
		CancelInvoke();
	}

	void OnTriggerEnter(Collider coll) {
		if(coll.gameObject.tag == "LeftSideClimbed" || coll.gameObject.tag == "RightSideClimbed") {
			particle.SetActive(true);
			renderer.enabled = false;
			collider.enabled = false;
			Invoke("Dispose",0.2f);
		}
	}
	
	void Dispose() {
		Singleton<PlayerController>.Instance.DisposeBullet(gameObject);
	}

	IEnumerator delay() {
		yield return new WaitForSeconds(0.02f);
		isGo = true;
	}
}
