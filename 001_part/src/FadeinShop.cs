/*
 * Each frame while active, subtracts 0.05 from timer and writes it as the UIPanel alpha, starting
 * from whatever value timer holds.
 */
using UnityEngine;

public class FadeinShop : MonoBehaviour
{
	public float timer;

	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer -= 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = timer;
		}
	}
}
