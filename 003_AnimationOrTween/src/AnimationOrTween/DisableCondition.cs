/*
 * Signed disable rules: after reverse is -1, after forward 1, never 0.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }
}
