/*
 * Defines an inspector attribute that carries min and max limits. It also defines a serializable
 * start and end pair whose RandomValue draws a new float between the two on each read.
 */
using System;
using UnityEngine;

public class MinMaxRangeAttribute : PropertyAttribute
{
	public float minLimit;
	public float maxLimit;
	public MinMaxRangeAttribute (float minLimit, float maxLimit)
	{
		this.minLimit = minLimit;
		this.maxLimit = maxLimit;
	}
}

[Serializable]
public class MinMaxRange
{
	public float rangeStart;
	public float rangeEnd;
	public float RandomValue {
		get {
			return UnityEngine.Random.Range (rangeStart, rangeEnd);
		}
	}
}
