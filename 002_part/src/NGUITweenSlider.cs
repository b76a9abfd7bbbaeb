/*
 * Tween that drives a UISlider's value between two fractions as the tweener advances: OnUpdate
 * interpolates from and to by the tween factor, fetching the slider lazily if Awake has not set
 * it. Both Begin overloads start from the slider's current value; one takes a duration and sets a
 * health bar fill at once, the other derives duration from a speed.
 */
using UnityEngine;

/// <summary>
/// Tween the slider value.
/// </summary>

[RequireComponent(typeof(UISlider))]
public class NGUITweenSlider : UITweener
{
    [Range(0f, 1f)] public float from = 0f;
    [Range(0f, 1f)] public float to;
    public UISprite healthBar; 
    UISlider _slider;

    public UISlider slider
    {

        get
        {
            return _slider;
        }
        private set
        {
            _slider = value;
        }
       
    }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public float Value { get { return _slider.value; } set { _slider.value = value; } }

    protected override void OnUpdate(float factor, bool isFinished) {
        if (_slider == null) {
            _slider = GetComponent<UISlider>();
        }

        _slider.value = Mathf.Lerp(from, to, factor);
    }

    public NGUITweenSlider Begin (UISlider slider, float duration, float value) {
        
        NGUITweenSlider comp = Begin<NGUITweenSlider>(slider.gameObject, duration);

        if (comp != null) {
            comp.from = comp.Value;
            comp.to = value;
            // The health bar on this component jumps straight to the target fill instead of
            // tweening.
            if (healthBar != null) {
                healthBar.fillAmount = value;		
            }
            comp.slider = slider;

            // A zero or negative duration applies the factor-1 value immediately and disables the
            // tween.
            if (duration <= 0f) {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
        }
        return comp;
    }

    static public NGUITweenSlider Begin (UISlider slider, float value, float speed, float maxDuration) {

        NGUITweenSlider comp = Begin<NGUITweenSlider>(slider.gameObject, 1f);

        if (comp != null) {
            comp.from = comp.Value;
            comp.to = value;
            comp.slider = slider;
            // Duration is distance over speed, capped at maxDuration and floored at 0.1 seconds:
            // 0.2 to 0.8 at speed 2 gives 0.3, or 0.25 if maxDuration is 0.25.
            comp.duration = Mathf.Max(0.1f, Mathf.Min(Mathf.Abs(comp.to - comp.from) / speed, maxDuration));

            if (speed < 0f) {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
        }
        return comp;
    }

    void Awake(){
        slider = GetComponent<UISlider>();

    }

    /// <summary>
    /// Disabling samples factor 1, so an interrupted tween still leaves the slider at its end
    /// value.
    /// </summary>
    void OnDisable () {
        Sample(1f, true);
        enabled = false;
    }
}
