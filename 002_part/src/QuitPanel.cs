/*
 * Confirmation buttons for quitting, each playing the click sound and then acting at the midpoint
 * of a one-second fade. Yes quits the application; No shows the start panel and then hides this
 * one.
 */
using UnityEngine;

public class QuitPanel : MonoBehaviour
{
    public void OnYesButtonClicked()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(
        null,
        () =>
        {
            Application.Quit();
        },
        null,
        1F);
    }

    public void OnNoButtonClicked()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(
        null,
        () =>
        {
            Singleton<UIManager>.Instance.TogglePanel(Singleton<UIManager>.Instance.startPanel);
            Singleton<UIManager>.Instance.TogglePanel(this.gameObject, false);
        },
        null,
        1F);
    }
}
