/*
 * Moves a fired bullet forward in its own space at a speed set by its tag, adds a slight downward
 * drift after 0.02 seconds, and removes it after one second, or 0.2 seconds after it touches a
 * climbed side.
 */
using UnityEngine;
using System.Collections;

public class BulletControl : MonoBehaviour
{
	public bool isGo;
	public GameObject particle;
	
	public virtual void Start()
    {
		isGo = false;
		
		// Lifetime cap, so a bullet that hits nothing is still removed after one second.
		Destroy(this.gameObject, 1);
		
		StartCoroutine(delay());
		particle = this.gameObject.transform.GetChild(0).transform.gameObject;
	}
	
	public virtual void Update()
    {
		if(this.gameObject.tag=="SimpleGun")
		{
			// ShotGun and Ak47Gun move twice as fast and drop four times as much per frame as the
			// other tags; any other tag leaves the bullet still.
			if(isGo)
				transform.Translate(0, -0.005f, 0.2f);
			else
				transform.Translate(0, 0, 0.2f);
		}
		
		else if(this.gameObject.tag=="ShotGun")
		{
			if(isGo)
				transform.Translate(0, -0.02f, 0.4f);
			else
				transform.Translate(0, 0, 0.4f);
		}
		
		else if(this.gameObject.tag=="MachineGun")
		{
			if(isGo)
				transform.Translate(0, -0.005f, 0.2f);
			else
				transform.Translate(0, 0, 0.2f);
		}
		
		else if(this.gameObject.tag=="Ak47Gun")
		{
			if(isGo)
				transform.Translate(0, -0.02f, 0.4f);
			else
				transform.Translate(0, 0, 0.4f);
		}
	}
	
	public virtual void OnTriggerEnter(Collider coll)
    {
		if(coll.gameObject.tag=="LeftSideClimbed" || coll.gameObject.tag=="RightSideClimbed")
		{
			particle.SetActive(true);
			this.renderer.enabled = false;
			// Disabling the collider stops further triggers while child 0's particle plays out the
			// remaining 0.2 seconds.
			this.collider.enabled = false;
			Destroy(this.gameObject, 0.2f);
		}
	}
	
	public virtual IEnumerator delay()
    {
		yield return new WaitForSeconds(0.02f);
		isGo = true;
	}
}
