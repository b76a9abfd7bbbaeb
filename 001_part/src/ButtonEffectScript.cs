/*
 * Slides a UIAnchor's relative offset out to (0.2, 0.21) and then back to (0, 0.21), once per
 * component lifetime.
 */
using UnityEngine;

public class ButtonEffectScript : MonoBehaviour
{
	public float timer;
	public bool isReach;
	
	public virtual void Start()
    {
		isReach = false;
	}
	
	public virtual void Update()
    {
		if(this.gameObject.activeSelf)
		{
			// timer is never reset, so the Lerp factor reaches 1 by the 20th frame and snaps the
			// offset to the target; isReach is never cleared either.
			timer+=0.05f;
			if(!isReach)	((UIAnchor)this.transform.GetComponent(typeof(UIAnchor))).relativeOffset = Vector2.Lerp(((UIAnchor)this.transform.GetComponent(typeof(UIAnchor))).relativeOffset, new Vector2(0.2f, 0.21f), timer);
			if(((UIAnchor)this.transform.GetComponent(typeof(UIAnchor))).relativeOffset==new Vector2(0.2f, 0.21f))	isReach = true;
			if(isReach)		((UIAnchor)this.transform.GetComponent(typeof(UIAnchor))).relativeOffset = Vector2.Lerp(((UIAnchor)this.transform.GetComponent(typeof(UIAnchor))).relativeOffset, new Vector2(0, 0.21f), timer);
		}
		
	}
}
