/*
 * Moves a spawned zombie along a short stepped path onto a left or right marker beside the car,
 * with lerpPosition choosing the side (1 left, 2 right). Awake finds the car and the Left1/Right1
 * markers and zeroes timer. Start then records a PlayerPrefs flag and enables the matching kick on
 * the car's CarControleScript. Each frame, Update raises timer by a fixed amount and slerps toward
 * an offset from the marker, switching to a closer offset as timer passes 0.6, 0.8 and 1.
 * Right-side offsets mirror the left ones in x.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieLerp : MonoBehaviour
{
	// Public Variables
	public float timer;
	public GameObject car;
	/// <summary>
	/// 1 selects the left marker and kick, 2 the right; any other value makes Start and Update do
	/// nothing, and it must be set before Start runs, since Start reads it only once.
	/// </summary>
	public int lerpPosition;
	public GameObject leftPosition;
	public GameObject rightPosition;

	public virtual void Awake()
	{
		car = GameObject.Find("Car");
		leftPosition = GameObject.Find("Left1");
		rightPosition = GameObject.Find("Right1");
		// Zeroing here starts every instance at the first and farthest offset of its path.
		timer = 0;
	}

	public virtual void Start()
	{
		switch (lerpPosition)
		{
			// left
			case 1:
				PlayerPrefs.SetInt("lid", 1);
				((CarControleScript)car.transform.GetComponent(typeof(CarControleScript))).EnableLeftKick();
				break;
			// right
			case 2:
				PlayerPrefs.SetInt("rid", 1);
				((CarControleScript)car.transform.GetComponent(typeof(CarControleScript))).EnableRightKick();
				break;
		}
	}

	public virtual void Update()
	{
		switch (lerpPosition)
		{
			// left
			case 1:
				// The step is per frame, not per second, so speed depends on frame rate: the else
				// branch runs for frames 1 to 7 (up to 0.56), the >0.6 branch from frame 8 (0.64),
				// the >0.8 branch by frame 11 (0.88) and the last branch from frame 13 (1.04).
				timer += 0.08f;
				var name = this.gameObject.name;
				// Unity adds a (Clone) suffix to instantiated copies, so only spawned instances of
				// these two prefabs move; other names still advance timer but stay put.
				if (name == "zombie3(Clone)")
				{
					if (timer > 1)
					{
						// Vector3.Slerp clamps t to 0..1, so once timer passes 1 this lands on the
						// final target every frame; zombie3 ends just beside and above the marker.
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x + 0.03f,
								leftPosition.transform.position.y + 0.035f,
								leftPosition.transform.position.z
							), timer);
					}
					else if (timer > 0.8f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x + 0.02f,
								leftPosition.transform.position.y + 0.05f,
								leftPosition.transform.position.z
							), timer);
					}
					else if (timer > 0.6f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x + 0.01f,
								leftPosition.transform.position.y + 0.14f,
								leftPosition.transform.position.z
							), timer);
					}
					else
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x,
								leftPosition.transform.position.y + 0.18f,
								leftPosition.transform.position.z
							), timer);
					}
				}
				else if (name == "zombie2(Clone)")
				{
					if (timer > 1)
					{
						// zombie2 finishes exactly on the marker after closing in from (-0.05,
						// +0.06).
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							leftPosition.transform.position, timer);
					}
					else if (timer > 0.8f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x - 0.01f,
								leftPosition.transform.position.y + 0.01f,
								leftPosition.transform.position.z
							), timer);
					}
					else if (timer > 0.6f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x - 0.04f,
								leftPosition.transform.position.y + 0.04f,
								leftPosition.transform.position.z
							), timer);
					}
					else
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								leftPosition.transform.position.x - 0.05f,
								leftPosition.transform.position.y + 0.06f,
								leftPosition.transform.position.z
							), timer);
					}
				}

				break;
			// right
			case 2:
				timer += 0.08f;
				var nameValue = this.gameObject.name;
				// Same schedule as the left side, with x offsets negated so the approach mirrors.
				if (nameValue == "zombie3(Clone)")
				{
					if (timer > 1)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x - 0.03f,
								rightPosition.transform.position.y + 0.035f,
								rightPosition.transform.position.z
							), timer);
					}
					else if (timer > 0.8f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x - 0.02f,
								rightPosition.transform.position.y + 0.05f,
								rightPosition.transform.position.z
							), timer);
					}
					else if (timer > 0.6f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x - 0.01f,
								rightPosition.transform.position.y + 0.14f,
								rightPosition.transform.position.z
							), timer);
					}
					else
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x,
								rightPosition.transform.position.y + 0.18f,
								rightPosition.transform.position.z
							), timer);
					}
				}
				else if (nameValue == "zombie2(Clone)")
				{
					if (timer > 1)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							rightPosition.transform.position, timer);
					}
					else if (timer > 0.8f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x + 0.01f,
								rightPosition.transform.position.y + 0.01f,
								rightPosition.transform.position.z
							), timer);
					}
					else if (timer > 0.6f)
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x + 0.04f,
								rightPosition.transform.position.y + 0.04f,
								rightPosition.transform.position.z
							), timer);
					}
					else
					{
						transform.localPosition = Vector3.Slerp(transform.localPosition,
							new Vector3(
								rightPosition.transform.position.x + 0.05f,
								rightPosition.transform.position.y + 0.06f,
								rightPosition.transform.position.z
							), timer);
					}
				}

				break;
		}
	}
}
