/*
 * Each frame while active, adds 0.05 to timer and writes it straight to the UIPanel alpha; it
 * never disables itself.
 */
using UnityEngine;

public class FadeinPopUp : MonoBehaviour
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
		}
	}
}
