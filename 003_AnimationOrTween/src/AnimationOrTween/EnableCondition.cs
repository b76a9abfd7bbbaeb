/*
 * Three enable rules with values 0 to 2, beginning with doing nothing.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, IgnoreDisabledState = 2, }
}
