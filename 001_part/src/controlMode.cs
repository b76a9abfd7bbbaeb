/*
 * Lists the three control modes a player can use to steer.
 */
using UnityEngine;

[System.Serializable]
public enum controlMode
{
	tild,
	joyStick,
	button
};
