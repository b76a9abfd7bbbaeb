/*
 * Each time the object is enabled, rewinds whichever alpha, position, scale and rotation tweens it
 * has and plays them forward, so the animation reruns on every show. Tween types that are not
 * present are skipped.
 */
using UnityEngine;

public class ResetTween : MonoBehaviour {
	void OnEnable(){
		ResetTweensToBeginning();
	}

	void ResetTweensToBeginning() {
		if(GetComponent<TweenAlpha>() != null) {
			GetComponent<TweenAlpha>().ResetToBeginning();
			GetComponent<TweenAlpha>().PlayForward();
		}
		if(GetComponent<TweenPosition>() != null) {
			GetComponent<TweenPosition>().ResetToBeginning();
			GetComponent<TweenPosition>().PlayForward();
		}
		if(GetComponent<TweenScale>() != null) {
			GetComponent<TweenScale>().ResetToBeginning();
			GetComponent<TweenScale>().PlayForward();
		}
		if(GetComponent<TweenRotation>() != null) {
			GetComponent<TweenRotation>().ResetToBeginning();
			GetComponent<TweenRotation>().PlayForward();
		}
	}

}
