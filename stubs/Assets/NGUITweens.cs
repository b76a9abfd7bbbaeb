// Stand-in for NGUI (Tasharen Entertainment): UITweener and the alpha, position, scale and rotation
// tweens. They run in Update over `duration` seconds (after `delay`), unscaled by default.
// Written from the callers and NGUI's public documentation.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    /// <summary>NGUI tweens ignore Time.timeScale unless this is turned off.</summary>
    public bool ignoreTimeScale = true;
    /// <summary>Run when a Once tween reaches its end (either way).</summary>
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor = 0f;
    private bool mForward = true;
    private bool mStarted;
    private float mDelayLeft;

    /// <summary>Where the tween is, 0 (from) to 1 (to).</summary>
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp(value, 0f, 1f); }
    }

    /// <summary>1 forward, -1 reverse (the values of AnimationOrTween.Direction).</summary>
    public int direction { get { return mForward ? 1 : -1; } }

    public float amountPerDelta { get { return duration > 0f ? 1f / duration : 1000f; } }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Applies the tween at `factor` (clamped to 0..1).</summary>
    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp(factor, 0f, 1f), isFinished);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Plays from the current factor toward `to` (forward) or `from` (reverse).</summary>
    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, sampled there; the delay applies again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    /// <summary>Adds the tween to `go` if missing and plays it forward from 0 over `duration`.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mForward = true;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    protected virtual void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
        }

        mFactor += (mForward ? 1f : -1f) * amountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.FloorToInt(mFactor);
            else if (mFactor < 0f) mFactor -= Mathf.FloorToInt(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = false; }
            else if (mFactor < 0f) { mFactor = -mFactor; mForward = true; }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp(mFactor, 0f, 1f);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }
}

/// <summary>Tweens the alpha of the object's UIPanel, else of its UIWidget.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) return p.alpha;
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : 1f;
        }
        set
        {
            UIPanel p = GetComponent<UIPanel>();
            if (p != null) { p.alpha = value; return; }
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

/// <summary>Tweens transform.localRotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Vector3 e = from * (1f - factor) + to * factor;
        transform.localRotation = Quaternion.Euler(e.x, e.y, e.z);
    }
}
