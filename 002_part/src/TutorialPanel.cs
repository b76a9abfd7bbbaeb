/*
 * Walks the player through shoot, left kick and right kick in turn. One second after enabling, and
 * one second after each completed step, it shows that step's button and localised message and
 * pauses the game. Pressing the button performs the action, hides the button, resumes play and
 * schedules the next step; the right kick ends the tutorial instead of scheduling another.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
    public GameObject shootButton;
	public GameObject leftKickButton;
	public GameObject rightKickButton;

	public UILabel message;

	void OnEnable()
    {
		Invoke("ShowShootTutorial", 1);
    }

	void OnDisable()
	{
	}


    void ResumeGame()
    {
		Singleton<GameManager>.Instance.GameResumeAfterTutorial();
		// Hiding the message here means it stays hidden until the next step's ShowText turns it
		// back on.
		message.enabled = false;
    }

    void ShowText(string id)
    {
		// The game is paused before the text appears, so the player can read the prompt before
		// acting.
		Singleton<GameManager>.Instance.GamePauseForTutorial();
		message.GetComponent<Renvonix.CSVParser.Localizer>().key = id;
		message.GetComponent<Renvonix.CSVParser.Localizer>().SetText();
		message.enabled = true;
    }

    void ShowShootTutorial()
    {
		shootButton.SetActive(true);
		ShowText("Shoot");
    }

	void ShowLeftKickTutorial()
	{
		leftKickButton.SetActive(true);
		ShowText("LeftKick");
	}

	void ShowRightKickTutorial()
	{
		rightKickButton.SetActive(true);
		ShowText("RightKick");
	}

	public void Shoot()
    {
		Singleton<PlayerController>.Instance.Shoot();
		shootButton.SetActive(false);
		ResumeGame();
		Invoke("ShowLeftKickTutorial", 1);
    }

	public void LeftKick()
	{
		Singleton<PlayerController>.Instance.LeftKick();
		leftKickButton.SetActive(false);
		ResumeGame();
		Invoke("ShowRightKickTutorial", 1);
	}

	public void RightKick()
	{
		Singleton<PlayerController>.Instance.RightKick();
		rightKickButton.SetActive(false);
		// The last step calls EndTutorial and does not resume the game itself.
		Singleton<TutorialManager>.Instance.EndTutorial();
	}
}
