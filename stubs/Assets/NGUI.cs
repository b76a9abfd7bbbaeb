// Stand-in for NGUI (Tasharen Entertainment): widgets, panel, anchor, button, checkbox, event trigger, slider,
// UI camera, event delegates and NGUIMath. Real state only; nothing is drawn.
// Written from the callers and NGUI's public documentation.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Base of labels and sprites: a colour whose alpha is the widget's alpha.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);

    public float alpha
    {
        get { return color.a; }
        set { color = new Color(color.r, color.g, color.b, Mathf.Clamp(value, 0f, 1f)); }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    [SerializeField] private float mFillAmount = 1f;
    /// <summary>Fill direction is reversed when true.</summary>
    public bool invert;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
    }
}

/// <summary>Holds the alpha that every widget under it is multiplied by.</summary>
public class UIPanel : MonoBehaviour
{
    [SerializeField] private float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp(value, 0f, 1f); }
    }
}

/// <summary>Keeps the offset (fraction of the screen) the object is anchored at.</summary>
public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset;
}

/// <summary>The UI camera's event system; its engine camera is reached with `.camera`.</summary>
public class UICamera : MonoBehaviour
{
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    [SerializeField] private State mState = State.Normal;

    public State state { get { return mState; } }

    /// <summary>Changes the visual state; `immediate` would skip the colour tween.</summary>
    public void SetState(State state, bool immediate)
    {
        mState = state;
    }
}

/// <summary>A button: a click runs every onClick delegate, unless the button is disabled.</summary>
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get { return enabled && state != State.Disabled; }
        set { SetState(value ? State.Normal : State.Disabled, true); }
    }

    /// <summary>What a tap does (NGUI's UICamera sends "OnClick" to the tapped object).</summary>
    public void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>
/// A toggle. A click flips isChecked and sends `functionName(isChecked)` to eventReceiver (nothing
/// when unset). Start applies StartsChecked and notifies; setting StartsChecked after Start
/// applies it at once (notifying only if the state changes).
/// </summary>
public class UICheckbox : MonoBehaviour
{
    public UIWidget checkSprite;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    [SerializeField] private bool mStartsChecked = true;
    private bool mChecked;
    private bool mStarted;

    public bool StartsChecked
    {
        get { return mStartsChecked; }
        set
        {
            mStartsChecked = value;
            if (mStarted) Set(value, false);
        }
    }

    public bool isChecked
    {
        get { return mChecked; }
        set { Set(value, false); }
    }

    void Start()
    {
        mStarted = true;
        Set(mStartsChecked, true);
    }

    public void OnClick()
    {
        if (enabled) isChecked = !isChecked;
    }

    private void Set(bool state, bool force)
    {
        if (!force && state == mChecked) return;
        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, state);
    }
}

/// <summary>Runs onPress when its object is pressed and onRelease when released (NGUI sends
/// OnPress(bool); host: `send Left OnPress true`).</summary>
public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool isPressed)
    {
        EventDelegate.Execute(isPressed ? onPress : onRelease);
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp(value, 0f, 1f); }
    }
}

/// <summary>
/// Plays the object's hover animation: PlayForward on hover, PlayReverse on leave. With an Animator
/// set, the bool `parameter` follows the direction; the direction is always recorded.
/// </summary>
public class UIPlayAnimation : MonoBehaviour
{
    public Animator animator;
    public string parameter = "Forward";
    /// <summary>1 after PlayForward, -1 after PlayReverse, 0 before either (AnimationOrTween.Direction values).</summary>
    public int direction { get; private set; }
    public int playCount { get; private set; }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        direction = forward ? 1 : -1;
        playCount++;
        if (animator != null && !string.IsNullOrEmpty(parameter)) animator.SetBool(parameter, forward);
    }
}

/// <summary>Reveals its UILabel's text a few characters at a time (unscaled time).</summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    private UILabel mLabel;
    private string mFullText;
    private float mShown;

    public bool isActive { get { return mFullText != null && (int)mShown < mFullText.Length; } }

    void Start()
    {
        if (mFullText == null) ResetToBeginning();
    }

    /// <summary>Starts revealing the label's text from the first character.</summary>
    public void ResetToBeginning()
    {
        if (mLabel == null) mLabel = GetComponent<UILabel>();
        if (mLabel == null) return;
        if (!isActive) mFullText = mLabel.text;
        mShown = 0f;
        mLabel.text = "";
        enabled = true;
    }

    void Update()
    {
        if (!isActive || mLabel == null) return;
        mShown += Mathf.Max(1, charsPerSecond) * Time.unscaledDeltaTime;
        int n = Math.Min(mFullText.Length, (int)mShown);
        mLabel.text = mFullText.Substring(0, n);
    }
}

/// <summary>A target MonoBehaviour and the name of one of its parameterless methods (any access).</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    private Action mCall;

    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }
    public EventDelegate(Action call) { mCall = call; }

    public bool isValid { get { return mCall != null || (target != null && !string.IsNullOrEmpty(methodName)); } }

    /// <summary>Calls the method; false when there is nothing to call.</summary>
    public bool Execute()
    {
        if (mCall != null) { mCall(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
            if (m == null) continue;
            m.Invoke(target, null);
            return true;
        }
        Debug.Log("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        // A copy, so a delegate may change the list while it runs.
        foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
    }

    public override string ToString()
    {
        return target != null ? target.GetType().Name + "." + methodName : (mCall != null ? "(callback)" : "(none)");
    }
}

public static class NGUIMath
{
    /// <summary>
    /// A world point seen by worldCam, put at the same viewport spot of uiCam on relativeTo's plane,
    /// then in relativeTo's local space.
    /// </summary>
    public static Vector3 WorldToLocalPoint(Vector3 worldPos, Camera worldCam, Camera uiCam, Transform relativeTo)
    {
        Vector3 vp = worldCam.WorldToViewportPoint(worldPos);
        Transform ui = uiCam.transform;
        // Depth of relativeTo in front of the UI camera; a panel at the camera itself gets depth 1.
        float depth = Vector3.Dot(relativeTo.position - ui.position, ui.forward);
        if (depth < 0.01f) depth = 1f;
        Vector3 world = uiCam.ViewportToWorldPoint(new Vector3(vp.x, vp.y, depth));
        return relativeTo.worldToLocalMatrix.MultiplyPoint3x4(world);
    }
}
