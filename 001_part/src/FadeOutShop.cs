/*
 * Fades the attached UIPanel in by adding 0.05 to timer each frame while active and writing timer
 * as the alpha. Once timer goes past 1, the component disables itself.
 */
using UnityEngine;

public class FadeOutShop : MonoBehaviour
{
	public float timer;

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer += 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = timer;
			if (!(timer <= 1))
				((FadeOutShop)GetComponent(typeof(FadeOutShop))).enabled = false;
		}
	}
}
