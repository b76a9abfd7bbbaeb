/*
 * Three signed play directions: Reverse is -1, Forward is 1, Toggle 0.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }
}
