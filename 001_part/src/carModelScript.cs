/*
 * Holds references to four tyre objects, a model and a camera; Start and Update are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class carModelScript : MonoBehaviour
{
	// Public Variables
	public GameObject tyre1;
	public GameObject tyre2;
	public GameObject tyre3;
	public GameObject tyre4;
	public GameObject model;
	public Camera cam;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
