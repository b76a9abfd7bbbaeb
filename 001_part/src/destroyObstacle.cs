/*
 * Breaks obstacles the car drives into, with behaviour set by tag. Wooden obstacles burst into
 * pushed debris and are destroyed half a second later, or once they fall behind the car. Walls are
 * flung off with a temporary rigidbody that has gravity turned off. Update shrinks them each frame
 * while isTouch is set, and resetAfterHit restores them after two seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class destroyObstacle : MonoBehaviour
{
	// Public Variables
	public bool isLeftTouch;
	public bool isRightTouch;
	public bool isTouch;
	public bool isWall;
	public bool isWooden;
	public bool isOnce;
	public Vector3 pos;
	public GameObject car;
	public string objType;

	public virtual void Start()
	{
		isOnce = true;
		car = GameObject.Find("Car");
		// Any other tag leaves objType null, so Update and OnTriggerEnter do nothing; walls record
		// pos here for resetAfterHit.
		switch (gameObject.tag)
		{
			case "obstacle":
				objType = "Wooden";
				break;
			case "LeftSideClimbed":
				pos = transform.position;
				objType = "Wall";
				break;
			case "RightSideClimbed":
				pos = transform.position;
				objType = "Wall";
				break;
		}
	}

	public virtual void Update()
	{
		switch (objType)
		{
			case "Wooden":
				// World z is compared with the car's local z; for example, an obstacle at 4 and a
				// car at 5.5 give -1.5, so the obstacle is removed.
				if (transform.position.z - car.transform.localPosition.z < -1)
					Destroy(transform.gameObject);
				break;
			case "Wall":
				if (isTouch)
					if (transform.localScale.z > 0)
						transform.localScale -= new Vector3(0.05f, 0.05f, 0.05f);
				break;
		}
	}

	public virtual void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "Car")
		{
			switch (objType)
			{
				case "Wooden":
					// Child 2 is shown, and children 0 and 1 are pushed forward with random
					// sideways drift and spun by -200, 0 or 200 about x, because the integer
					// Random.Range excludes 2.
					Destroy(gameObject, 0.5f);
					transform.GetChild(2).transform.gameObject.SetActive(true);
					transform.GetChild(0).rigidbody.AddForce(
						new Vector3(UnityEngine.Random.Range(-0.9f, 0.9f), 0.1f, 3) * 80);
					transform.GetChild(0).rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-1, 2), 0, 0) * 200);
					transform.GetChild(1).rigidbody.AddForce(
						new Vector3(UnityEngine.Random.Range(-0.9f, 0.9f), 0.1f, 3) * 80);
					transform.GetChild(1).rigidbody.AddTorque(new Vector3(UnityEngine.Random.Range(-1, 2), 0, 0) * 200);
					((Collider)gameObject.GetComponent(typeof(Collider))).enabled = false;
					break;
				case "Wall":
					((Collider)gameObject.GetComponent(typeof(Collider))).enabled = false;
					if (!gameObject.rigidbody)
						gameObject.AddComponent(typeof(Rigidbody));
					gameObject.rigidbody.useGravity = false;
					rigidbody.AddTorque(new Vector3(1, 1, 1));
					if (gameObject.tag == "LeftSideClimbed")
					{
						rigidbody.AddForce(new Vector3(-1, 7, 10) * 10);
						isTouch = true;
						StartCoroutine(resetAfterHit());
					}

					if (gameObject.tag == "RightSideClimbed")
					{
						rigidbody.AddForce(new Vector3(1, 7, 10) * 10);
						isTouch = true;
						StartCoroutine(resetAfterHit());
					}

					break;
			}
		}
	}

	public virtual IEnumerator resetAfterHit()
	{
		// Restores rotation, scale and pos and re-enables the collider so the wall can be hit
		// again.
		yield return new WaitForSeconds(2);
		Destroy(gameObject.rigidbody);
		transform.localRotation = Quaternion.Euler(0, 0, 0);
		transform.localScale = new Vector3(1, 1, 1);
		transform.GetChild(0).transform.gameObject.SetActive(false);
		isTouch = false;
		isOnce = false;
		if (!isOnce)
		{
			((Collider)gameObject.GetComponent(typeof(Collider))).enabled = true;
			transform.position = pos;
		}
	}
}
