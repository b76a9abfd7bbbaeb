using UnityEngine;
using System;

/// <summary>
/// Runs one fade at a time. A new call replaces any callbacks and timers still pending.
/// </summary>
public class FadeInOutPanel : Singleton<FadeInOutPanel>
{
#region var
TweenAlpha _tweenAlpha;
System.Action _startCallBack;
System.Action _midCallBack;
System.Action _endCallBack;
#endregion

#region functions

void Start()
{
_tweenAlpha = GetComponent<TweenAlpha>();
}

void EndFadeInOut()
{
// Disabling the panel hides the overlay once the reverse half ends.
GetComponent<UIPanel>().enabled = false;
if (_endCallBack != null)
{
_endCallBack();
_endCallBack = null;
}
}

/// <summary>
/// Each half takes half the duration: 1 s gives a 0.5 s fade in, then a 0.5 s fade out.
/// </summary>
public void StartFadeInOut(System.Action startCallBack, Action midCallBack, Action endCallBack = null, float duration = 1f)
{
CancelInvoke();
_startCallBack = startCallBack;
_midCallBack = midCallBack;
_endCallBack = endCallBack;
GetComponent<UIPanel>().enabled = true;
float halfDuration = duration / 2;
_tweenAlpha.duration = halfDuration;
FadeIn();
}

public void FadeIn()
{
_tweenAlpha.PlayForward();
// Each callback is cleared after it runs, so it fires once per fade.
if (_startCallBack != null)
{
_startCallBack();
_startCallBack = null;
}
// After the forward half, FadeOut plays reverse and fires the middle callback.
Invoke("FadeOut", _tweenAlpha.duration);
}

public void FadeOut()
{
_tweenAlpha.PlayReverse();
Invoke("EndFadeInOut", _tweenAlpha.duration);
if (_midCallBack != null)
{
// Cleared before it runs, so a fade it starts keeps its own callbacks.
System.Action midCallBack = _midCallBack;
_midCallBack = null;
midCallBack();
}
}

#endregion
}
