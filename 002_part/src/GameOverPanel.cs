using UnityEngine;

public class GameOverPanel : MonoBehaviour {

	public UILabel score;
	public UILabel highScore;

	/// <summary>
	/// The scores are read when the panel is shown at game over, while the run's game play is still
	/// up, so they reflect the run that just ended. Shown again on the way back from Options, after
	/// the reset has zeroed the distance, it keeps them.
	/// </summary>
	void OnEnable () {
		if (GamePlayManager.Instance.gamePlay.activeSelf) {
			UpdateScore();
		}
	}

	/// <summary>
	/// Updates the score.
	/// </summary>
	private void UpdateScore () {
		// The "0000" format pads to at least four digits, e.g. 42 shows as "0042"; larger values
		// are not cut.
		score.text = ScoreManager.Instance.CurrentDistance.ToString ("0000");
		highScore.text = ScoreManager.Instance.HighestDistance.ToString ("0000");
	}

	/// <summary>
	/// Raises the play button clicked event.
	/// </summary>
	public void OnPlayButtonClicked () {
		SoundController.Instance.PlaySFX ("ButtonClick", null);
		GamePlayManager.Instance.RestartGamePlayAfterOver ();
	}

	/// <summary>
	/// Raises the menu button clicked event.
	/// </summary>
	public void OnMenuButtonClicked () {
		SoundController.Instance.PlaySFX ("ButtonClick", null);
		// The screen change happens in the fade callback, so the swap is hidden behind the fade.
		FadeInOutPanel.Instance.StartFadeInOut(null, ()=>{
			UIManager.Instance.EnableStartPanelFromGameOver();
		});
	}

	/// <summary>
	/// Raises the options button clicked event.
	/// </summary>
	public void OnOptionsButtonClicked () {
		SoundController.Instance.PlaySFX ("ButtonClick", null);
		FadeInOutPanel.Instance.StartFadeInOut(null, ()=>{
			UIManager.Instance.ToggleSettingPanel(true);
			// Records this panel so the settings panel knows where to return before this one is
			// hidden.
			UIManager.Instance.panelBeforeSettingPanel = this.gameObject;
			UIManager.Instance.TogglePanel(this.gameObject, false);
		});
	}

	/// <summary>
	/// Raises the facebook button clicked event.
	/// </summary>
	public void OnFacebookButtonClicked () {
		SoundController.Instance.PlaySFX ("ButtonClick", null);
	}

	/// <summary>
	/// Raises the twitter button clicked event.
	/// </summary>
	public void OnTwitterButtonClicked () {
		SoundController.Instance.PlaySFX ("ButtonClick", null);
	}
}
