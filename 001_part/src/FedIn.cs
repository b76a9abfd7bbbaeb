/*
 * Fades a UIPanel in: timer grows by 0.05 per active frame, and Lerp clamps the alpha to 0–1, so
 * it is fully opaque after about 20 frames.
 */
using UnityEngine;

public class FedIn : MonoBehaviour
{
	public float timer;

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer += 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp (0, 1, timer);
		}
	}
}
