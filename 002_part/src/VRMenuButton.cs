/*
 * Turns gaze events from the required VRInteractiveItem into UI actions: hovering plays this
 * object's UIPlayAnimation forward, leaving plays it in reverse, and a click runs a checkbox or
 * button handler on the same object. Handlers are attached while the component is enabled and
 * removed when it is disabled.
 */
using UnityEngine;

[RequireComponent (typeof(VRInteractiveItem))]
public class VRMenuButton : MonoBehaviour
{
    VRInteractiveItem interactiveItem;
    UIPlayAnimation animation;
    Vector3 startingScale;

    void Awake ()
    {
        interactiveItem = GetComponent<VRInteractiveItem> ();
        animation = GetComponent<UIPlayAnimation> ();
        startingScale = transform.localScale;
    }

    void OnEnable ()
    {
        interactiveItem.OnOver += PlayAnimation;
        interactiveItem.OnOut += PlayReverseAnimation;
        interactiveItem.OnClick += OnButtonClicked;
    }


    void Start ()
    {

    }


    void Update ()
    {
    }

    void OnDisable ()
    {
        interactiveItem.OnOver -= PlayAnimation;
        interactiveItem.OnOut -= PlayReverseAnimation;
        interactiveItem.OnClick -= OnButtonClicked;
        // Puts back the scale read in Awake, in case it changed while the button was enabled.
        transform.localScale = startingScale;
    }

    void PlayAnimation ()
    {
        animation.PlayForward ();
    }

    void PlayReverseAnimation ()
    {
        animation.PlayReverse ();
    }

    void OnButtonClicked ()
    {
        UICheckbox uiCheckBox = GetComponent<UICheckbox> ();

        // Without a UICheckbox, every onClick delegate of the UIButton is run directly; with one,
        // the checkbox gets its own OnClick message instead.
        if (uiCheckBox == null) {
            var uiButton = GetComponent<UIButton> ();

            System.Collections.Generic.List<EventDelegate> onClickEvents = uiButton.onClick;

            foreach (EventDelegate e in onClickEvents) {
                e.Execute ();               
            }
        } else {
            uiCheckBox.SendMessage ("OnClick");
        }

    }
}
