/*
 * Fills the reticle circle over selectionTime seconds, then clears it and triggers a click on the
 * eye raycaster. Pausing stops the stored enumerator and empties the fill; resuming restarts that
 * same enumerator, so it continues from its saved progress.
 */
using UnityEngine;
using System.Collections;

public class ReticleController : MonoBehaviour {
	public UISprite reticleCircle;
	public float selectionTime;
	[HideInInspector]
	public VREyeRaycaster vrEye;
	private IEnumerator selectionAnimation;

	public void PauseSelectionAnimation() {
		StopSelectionAnimation();
	}
	
	public void ResumeSelectionAnimation() {
		StartCoroutine (selectionAnimation);
	}
	
	public void StartSelectionAnimation() {
		selectionAnimation = SelectionAnimation (selectionTime);
		StartCoroutine (selectionAnimation);
	}

	public void StopSelectionAnimation() {
		if (selectionAnimation != null) {
			StopCoroutine(selectionAnimation);
			reticleCircle.fillAmount = 0;
		}
	}
	
	private IEnumerator SelectionAnimation(float timeToComplete) {
		// Unscaled delta time keeps the fill advancing even when the time scale is zero.
		for (float t = 0f; t < 1; t += Time.unscaledDeltaTime / timeToComplete) {
			reticleCircle.fillAmount = Mathf.Lerp (0, 1, t);
			yield return null;
		}

		reticleCircle.fillAmount = 0;
		vrEye.HandleClick ();
	}
}
