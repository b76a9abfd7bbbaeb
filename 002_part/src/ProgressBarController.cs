/*
 * Animates a UISprite's fillAmount from 1 down to 0 over a given number of unscaled seconds, so it
 * keeps running while Time.timeScale is zero. The enumerator is kept in a field. Pause stops it,
 * Resume restarts that same enumerator where it left off, and a new start stops any old run first.
 */
using UnityEngine;
using System.Collections;

public class ProgressBarController : MonoBehaviour {

	IEnumerator progressbarAnimator;

	public void StartProgressBar(float timeToComplete, bool isClockWise) {
		if(progressbarAnimator != null)
			StopCoroutine(progressbarAnimator);
		progressbarAnimator = AnimateProgressBar(1,0,timeToComplete,isClockWise);
		StartCoroutine(progressbarAnimator);
	}

	public void Pause() {
		if(progressbarAnimator != null)
			StopCoroutine(progressbarAnimator);
	}

	public void Resume() {
		if(progressbarAnimator != null)
			StartCoroutine(progressbarAnimator);
	}

	public void Reset() {
		UISprite progressBarSprite  = GetComponent<UISprite>();
		progressBarSprite.fillAmount = 0;
	}
	
	IEnumerator AnimateProgressBar(float startingValue,float targetValue,float timeToComplete, bool isClockWise) {
		UISprite progressBarSprite  = GetComponent<UISprite>();
		progressBarSprite.invert = !isClockWise;
		var currentFillValue=startingValue;
	    // With 2 seconds at 60 fps, t grows by about 0.0083 per frame, so the animation takes
	    // roughly 120 frames.
	    for (float t = 0.0f; t < 1.0f; t += Time.unscaledDeltaTime/timeToComplete)
	    {
			progressBarSprite.fillAmount = Mathf.Lerp(currentFillValue, targetValue,t);
	        yield return null;
	    }
		progressBarSprite.fillAmount = 0;
	}
}
