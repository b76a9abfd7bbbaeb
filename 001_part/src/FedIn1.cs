/*
 * Same Lerp fade-in as a 0.05 step, but at 0.03 per active frame, so full opacity takes about 34
 * frames.
 */
using UnityEngine;

public class FedIn1 : MonoBehaviour
{
	public float timer;

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer += 0.03f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp (0, 1, timer);
		}
	}
}
