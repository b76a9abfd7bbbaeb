/*
 * Button handlers for the start screen, each playing the click sound first. Start begins gameplay
 * directly, Options and Quit switch panels at the midpoint of a one-second fade, and About opens a
 * web page in the browser.
 */
using UnityEngine;

public class StartPanel : MonoBehaviour
{
    public void OnStartButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");
       
        Singleton<GamePlayManager>.Instance.StartGamePlay();
    }

    public void OnOptionsButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(
        null,
        () =>
        {
            Singleton<UIManager>.Instance.ToggleSettingPanel(true);
            // Recording this panel lets the settings back button reactivate it.
            Singleton<UIManager>.Instance.panelBeforeSettingPanel = this.gameObject;
            Singleton<UIManager>.Instance.TogglePanel(this.gameObject, false);
        },
        null,
        1F);
    }

    public void OnAboutUsButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        Application.OpenURL("http://www.gamestudio.example");
    }
        
    public void OnQuitButtonClicked()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(
        null,
        () =>
        {
            // The quit confirmation panel is shown before this one is hidden.
            Singleton<UIManager>.Instance.TogglePanel(Singleton<UIManager>.Instance.quitPanel);
            Singleton<UIManager>.Instance.TogglePanel(this.gameObject,false);
        },
        null,
        1F);

    }
}
