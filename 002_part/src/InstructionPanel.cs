/*
 * Plays a click sound when the go button is clicked, then starts a fade that hides this panel and
 * shows the UIManager's start panel.
 */
using UnityEngine;

public class InstructionPanel : MonoBehaviour
{
    void Start()
    {

    }

    private void Update()
    {

    }

    public void OnGoButtonClicked()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");
        // Only the second callback is given, so the panel swap runs inside the fade rather than
        // right away.
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(null,
            () =>
            {
                Singleton<UIManager>.Instance.TogglePanel(gameObject, false);
                Singleton<UIManager>.Instance.TogglePanel(Singleton<UIManager>.Instance.startPanel, true);
            }, null, 1);
    }
}
