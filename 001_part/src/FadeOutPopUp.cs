/*
 * Start and Update are both empty, so this component does nothing each frame.
 */
using UnityEngine;

public class FadeOutPopUp : MonoBehaviour
{
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
