/*
 * Hides every renderer under theObject while something is inside this object's trigger, and shows
 * them again when it leaves. The renderer list is gathered once in Start, so renderers added later
 * are not affected.
 */
using UnityEngine;

public class DisableObjects : MonoBehaviour
{
	public GameObject theObject;
	private Renderer[] renders;

	void  Start ()
	{
		Component[] comps = theObject.transform.GetComponentsInChildren (typeof(Renderer));
		renders = new Renderer[comps.Length];
		for (int i=0; i<comps.Length; i++) {
			renders [i] = comps [i] as Renderer;
		}
	}
	
	void  OnTriggerEnter (){
		foreach (Renderer rend in renders) {
			rend.enabled = false;
		}
}
	
	void  OnTriggerExit (){
		foreach (Renderer rend in renders) {
			rend.enabled = true;
		}
	}
}
