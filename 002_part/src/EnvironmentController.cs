using UnityEngine;

/// <summary>
/// The road is made of pathCount segments of pathLength each along z; a passed segment moves ahead
/// by all of them, so it lands right after the last one.
/// </summary>
public class EnvironmentController : Singleton<EnvironmentController>
{
    public float pathLength;
    public int pathCount = 2;

    public Vector3 envOffset
    {
        get
        {
            return new Vector3(0, 0, pathLength * pathCount);
        }
    }
}
