/*
 * Marks whether the tutorial still has to run from a saved flag, and on ending it saves the flag,
 * shows the gameplay panel and sets GameManager back to Play.
 */
using UnityEngine;

public class TutorialManager : Singleton<TutorialManager>
{
    public bool isPlaying = true;

    void Start()
    {
        // The inspector default of true is overwritten here from the saved data.
        isPlaying = !Singleton<DataManager>.Instance.gameData.tutorialPlayed;
    }

    public void StartTutorial()
    {
        Singleton<UIManager>.Instance.EnableTutorialPanel();
    }
	
	public void GameResume()
	{
		Singleton<GameManager>.Instance.GameResumeAfterTutorial();
	}

    public void EndTutorial()
    {
        isPlaying = false;
        Singleton<DataManager>.Instance.gameData.tutorialPlayed = true;
        Singleton<UIManager>.Instance.EnableGamePlayPanel();
        GameResume();       
    }
}
