/*
 * While a Car-tagged collider is inside this trigger, the camera is lowered and zoomed by 0.05.
 * The exit applies the opposite offsets, so the two cancel out.
 */
using UnityEngine;

public class CameraDuckHelper : MonoBehaviour {
	float yFactor = 0.05f;
	float zFactor = 0.05f;

	void OnTriggerEnter(Collider col) {
		if(col.tag.Equals("Car")) {
			Singleton<CameraController>.Instance.DuckCamera(-yFactor);
			Singleton<CameraController>.Instance.ZoomCamera(-zFactor);
		}
	}
	
	void OnTriggerExit(Collider col) {
		if(col.tag.Equals("Car")) {
			Singleton<CameraController>.Instance.DuckCamera(yFactor);
			Singleton<CameraController>.Instance.ZoomCamera(zFactor);
		}
	}
}
