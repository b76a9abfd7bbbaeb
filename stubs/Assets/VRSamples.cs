// Stand-in for Unity's VR Samples (VRStandardAssets.Utils): VRInteractiveItem and VREyeRaycaster,
// the latter in the modified form this project needs (it drives the game's ReticleController).
// Written from the callers and the samples' public documentation.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>Something the gaze can be over; raises OnOver, OnOut and OnClick.</summary>
public class VRInteractiveItem : MonoBehaviour
{
    public event Action OnOver;
    public event Action OnOut;
    public event Action OnClick;

    private bool mIsOver;

    public bool IsOver { get { return mIsOver; } }

    public void Over()
    {
        mIsOver = true;
        if (OnOver != null) OnOver();
    }

    public void Out()
    {
        mIsOver = false;
        if (OnOut != null) OnOut();
    }

    public void Click()
    {
        if (OnClick != null) OnClick();
    }
}

/// <summary>
/// Casts a ray from its camera along the camera's forward each frame. When the item under the gaze
/// changes, the old one gets Out() and the reticle "PauseSelectionAnimation", the new one gets Over()
/// and the reticle "StartSelectionAnimation" (by SendMessage, so the reticle's type is not needed).
/// The reticle's ReticleController.vrEye is set to this raycaster (by reflection); when its fill
/// completes it calls HandleClick, which clicks the item under the gaze.
/// </summary>
public class VREyeRaycaster : MonoBehaviour
{
    /// <summary>The eye camera; this object's camera when unset.</summary>
    public Camera eyeCamera;
    /// <summary>The object holding the ReticleController.</summary>
    public GameObject reticle;
    public float rayLength = 500f;

    private VRInteractiveItem mCurrent;

    public VRInteractiveItem CurrentInteractible { get { return mCurrent; } }

    void Start()
    {
        LinkReticle();
    }

    void Update()
    {
        Camera cam = eyeCamera != null ? eyeCamera : GetComponent<Camera>();
        if (cam == null) return;
        Transform t = cam.transform;
        RaycastHit hit;
        VRInteractiveItem item = null;
        if (Physics.Raycast(new Ray(t.position, t.forward), out hit, rayLength))
            item = hit.transform.GetComponent<VRInteractiveItem>();
        if (item == mCurrent) return;

        if (mCurrent != null)
        {
            mCurrent.Out();
            if (reticle != null) reticle.SendMessage("PauseSelectionAnimation");
        }
        mCurrent = item;
        if (item != null)
        {
            item.Over();
            if (reticle != null)
            {
                LinkReticle();
                reticle.SendMessage("StartSelectionAnimation");
            }
        }
    }

    /// <summary>Clicks the item under the gaze, if any.</summary>
    public void HandleClick()
    {
        if (mCurrent != null) mCurrent.Click();
    }

    /// <summary>Sets the reticle's ReticleController.vrEye field to this raycaster.</summary>
    private void LinkReticle()
    {
        if (reticle == null) return;
        Component rc = reticle.GetComponent("ReticleController");
        if (rc == null) return;
        FieldInfo f = rc.GetType().GetField("vrEye", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f != null && f.FieldType.IsAssignableFrom(typeof(VREyeRaycaster))) f.SetValue(rc, this);
    }
}
