/*
 * Spawns a zombie3 prefab beside this object, 0.25 ahead in z, at x -0.5 facing +90° or x 0.5
 * facing -90°, and parents it under GamePlay.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieType3Control : MonoBehaviour
{
	// Public Variables
	public GameObject zombie3;

	public virtual void GenAtLeftSide()
	{
		GameObject go = Instantiate(zombie3, new Vector3(-0.5f, -1.97f, transform.position.z + 0.25f),
			Quaternion.Euler(0, 90, 0)) as GameObject;
		go.transform.parent = GameObject.Find("GamePlay").transform;
	}

	public virtual void GenAtRightSide()
	{
		GameObject go = Instantiate(zombie3, new Vector3(0.5f, -1.97f, transform.position.z + 0.25f),
			Quaternion.Euler(0, -90, 0)) as GameObject;
		go.transform.parent = GameObject.Find("GamePlay").transform;
	}
}
