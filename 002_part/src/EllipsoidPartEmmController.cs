/*
 * Turns off this object's ParticleEmitter while the game is paused and turns it back on at
 * unpause. It listens for these events only while enabled.
 */
using UnityEngine;

public class EllipsoidPartEmmController : MonoBehaviour {

	void OnEnable() {
		GameManager.GamePause += OnGamePause;
		GameManager.GameUnPause += OnGameResume;
	}

	void OnDisable() {
		GameManager.GamePause -= OnGamePause;
		GameManager.GameUnPause -= OnGameResume;
	}

	void OnGamePause() {
		GetComponent<ParticleEmitter>().enabled = false;
	}

	void OnGameResume() {
		GetComponent<ParticleEmitter>().enabled = true;
	}
}
