/*
 * Holds references to a car control script and a camera. Each frame, Update calls multiTouch, and
 * the mouse handlers check the left button.
 */
using UnityEngine;

[System.Serializable]
public class touchTrecker : MonoBehaviour {
	public CarControleScript control;
	public Camera myCam;

	public virtual void OnMouseOver () {
		if(Input.GetMouseButton(0)) {
		}
	}

	public virtual void OnMouseUp () {
		if (Input.GetMouseButtonUp(0)) {
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		multiTouch();
	}

	public virtual void multiTouch() {
	}
}
