/*
 * Each frame, gives the object a random uniform scale of 0.04–0.05 and a random z rotation of
 * 0–90°, keeping its x and y angles.
 */
using UnityEngine;

public class MuzzleFlashAnimate : MonoBehaviour {

	public virtual void Update (){
		transform.localScale = Vector3.one * Random.Range(0.04f,0.05f);
		var randomRotation =Random.Range(0.0f,90.0f);
		var tempVec = transform.localEulerAngles;		
		tempVec.z = randomRotation;
		transform.localEulerAngles = tempVec;
	}
}
