/*
 * Starts tutorial mode. It hides the normal move, kick and fire controls, shows only the tutorial
 * fire button, and sets the tutorial flag in PlayerPrefs. A repeating one-second call then counts
 * up tutorialModeTimer until cancelTimer stops it.
 */
using UnityEngine;

[System.Serializable]
public class tutorialMode : MonoBehaviour {
    public GameObject leftMoveArrow;
    public GameObject rightMoveArrow;
    public GameObject leftKickArrow;
    public GameObject rightKickArrow;
    public GameObject fireButton;
    public GameObject leftKickArrowTutorialMode;
    public GameObject rightKickArrowTutorialMode;
    public GameObject fireButtonTutorialMode;
    public int tutorialModeTimer;
	
    // Use this for initialization
    public virtual void Start () {
	leftMoveArrow.SetActive(false);
	rightMoveArrow.SetActive(false);
	fireButton.SetActive(false);
	leftKickArrow.SetActive(false);
	rightKickArrow.SetActive(false);
	leftKickArrowTutorialMode.SetActive(false);
	rightKickArrowTutorialMode.SetActive(false);
	fireButtonTutorialMode.SetActive(true);

	PlayerPrefs.SetInt("istutorialMode", 1);
	// With a zero delay the first tick comes at once, so the count runs about one ahead of the
	// seconds passed.
	InvokeRepeating("countdownTimer", 0, 1);
    }

    public virtual void countdownTimer() {
	tutorialModeTimer = tutorialModeTimer + 1;
    }
	
    public virtual void cancelTimer() {
	Debug.Log("Timer stop");
	CancelInvoke("countdownTimer");
    }
    
    public virtual void Update () {
    }

}
