// Stand-in for iTween (Bob Berkebile / Pixelplacement): MoveTo and ShakeRotation. Each call adds an
// iTween component to the target that moves or shakes it every frame (scaled time) and removes
// itself at the end. Written from the callers and iTween's public documentation.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private enum Kind { Move, Shake }

    // Live tweens, so a new tween of the same kind on the same object replaces the old one.
    private static readonly List<iTween> sLive = new List<iTween>();

    private Kind mKind;
    private GameObject mTarget;
    private float mTime = 1f, mDelay, mElapsed;
    private string mEase = "easeoutexpo";
    private Vector3 mFrom, mTo;           // move: world positions
    private Vector3 mAmount, mRestEuler;  // shake: degrees, and the local rotation to return to
    private bool mBegun;

    /// <summary>Pairs of key, value into a Hashtable (keys are matched ignoring case).</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        if (args.Length % 2 != 0) { Debug.Log("iTween.Hash: odd number of arguments"); return h; }
        for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>Keys: "position" (Vector3, world), "time" (s, default 1), "delay", "easeType" (default easeOutExpo).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        object pos = Arg(args, "position");
        if (target == null || !(pos is Vector3)) { Debug.Log("iTween.MoveTo: needs a target and a Vector3 position"); return; }
        iTween t = Add(target, Kind.Move, args);
        t.mTo = (Vector3)pos;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    /// <summary>Shakes the local rotation by up to `amount` degrees, decaying, then restores it.</summary>
    public static void ShakeRotation(GameObject target, Vector3 amount, float time)
    {
        if (target == null) return;
        Vector3 rest = target.transform.localEulerAngles;
        iTween old = Find(target, Kind.Shake);
        if (old != null) { rest = old.mRestEuler; old.Finish(false); }
        iTween t = Add(target, Kind.Shake, Hash("time", time));
        t.mAmount = amount;
        t.mRestEuler = rest;
    }

    /// <summary>Whether `target` has a running tween.</summary>
    public static bool IsRunning(GameObject target)
    {
        return Find(target, Kind.Move) != null || Find(target, Kind.Shake) != null;
    }

    private static object Arg(Hashtable args, string key)
    {
        foreach (DictionaryEntry e in args)
            if (string.Equals(e.Key as string, key, StringComparison.OrdinalIgnoreCase)) return e.Value;
        return null;
    }

    private static iTween Find(GameObject target, Kind kind)
    {
        sLive.RemoveAll(t => t == null);
        return sLive.Find(t => t.mTarget == target && t.mKind == kind);
    }

    private static iTween Add(GameObject target, Kind kind, Hashtable args)
    {
        iTween old = Find(target, kind);
        if (old != null) old.Finish(false);
        iTween t = target.AddComponent<iTween>();
        t.mKind = kind;
        t.mTarget = target;
        object v = Arg(args, "time");
        if (v != null) t.mTime = Convert.ToSingle(v);
        v = Arg(args, "delay");
        if (v != null) t.mDelay = Convert.ToSingle(v);
        v = Arg(args, "easetype");
        if (v != null) t.mEase = v.ToString().ToLowerInvariant();
        sLive.Add(t);
        return t;
    }

    void Update()
    {
        if (mTarget == null) return;
        mElapsed += Time.deltaTime;
        if (mElapsed < mDelay) return;
        if (!mBegun) { mBegun = true; mFrom = transform.position; }
        float p = mTime > 0f ? Mathf.Clamp((mElapsed - mDelay) / mTime, 0f, 1f) : 1f;
        if (mKind == Kind.Move)
        {
            float e = Ease(mEase, p);
            transform.position = mFrom + (mTo - mFrom) * e;
        }
        else
        {
            // A damped wobble in place of random shakes, so the run stays repeatable.
            float decay = 1f - p, w = (float)Math.Sin((mElapsed - mDelay) * 60.0);
            transform.localEulerAngles = mRestEuler + mAmount * (w * decay);
        }
        if (p >= 1f) Finish(true);
    }

    private void Finish(bool completed)
    {
        sLive.Remove(this);
        if (mKind == Kind.Move && completed) transform.position = mTo;
        if (mKind == Kind.Shake) transform.localEulerAngles = mRestEuler;
        mTarget = null;
        enabled = false;
        Destroy(this);
    }

    private static float Ease(string type, float t)
    {
        switch (type)
        {
            case "linear": return t;
            case "easeinquad": return t * t;
            case "easeoutquad": return -t * (t - 2f);
            case "easeinoutquad": return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
            case "easeincubic": return t * t * t;
            case "easeoutcubic": { float u = t - 1f; return u * u * u + 1f; }
            case "easeinoutsine": return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
            case "easeoutexpo": return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case "easeinexpo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
            default: return t;
        }
    }
}
