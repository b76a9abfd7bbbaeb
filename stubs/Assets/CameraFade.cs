// Stand-in for CameraFade (the Unity community camera fade script): an overlay alpha that FadeIn
// moves to 1 (screen covered) and FadeOut moves to 0 (screen clear) over fadeDuration seconds, in
// Update (scaled time). Both are reached by SendMessage. A disabled fade does not advance and
// covers nothing. Written from the callers; nothing is drawn.
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    /// <summary>Seconds a full fade takes.</summary>
    public float fadeDuration = 1f;
    /// <summary>Overlay opacity: 0 clear, 1 covered.</summary>
    public float alpha = 0f;
    private float mTarget;

    /// <summary>True while enabled with some overlay showing.</summary>
    public bool isCovering { get { return enabled && alpha > 0f; } }

    public void FadeIn() { mTarget = 1f; }
    public void FadeOut() { mTarget = 0f; }

    void Update()
    {
        if (alpha == mTarget) return;
        float step = fadeDuration > 0f ? Time.deltaTime / fadeDuration : 1f;
        alpha = alpha < mTarget ? Mathf.Min(alpha + step, mTarget) : Mathf.Max(alpha - step, mTarget);
    }
}
