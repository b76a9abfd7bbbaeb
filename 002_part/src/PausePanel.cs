/*
 * Button handlers for the pause panel, each playing the click sound first. Resume hands control
 * back to the game manager, while Options opens settings midway through a one-second fade and
 * records this panel so the settings back button can return to it.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    public void OnResumeButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");
        Singleton<GameManager>.Instance.ResumeGame();
    }

    public void OnOptionsButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(
        null,
        () => { Singleton<UIManager>.Instance.ToggleSettingPanel(true); Singleton<UIManager>.Instance.panelBeforeSettingPanel = this.gameObject; },
        null,
        1F);
    }

    public void OnRestartButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");
    }

}
