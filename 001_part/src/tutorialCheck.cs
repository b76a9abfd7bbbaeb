/*
 * Turns the tutorial component on while the stored attempt count is 2 or less. Higher counts turn
 * it off and set the tutorial flag to 0.
 */
using UnityEngine;

[System.Serializable]
public class tutorialCheck : MonoBehaviour {
    public int gameAtempt;
    public tutorialMode tutorialmode;
    public StoryScript storyscript;

	// Use this for initialization
	public virtual void Start () {
	    if(PlayerPrefs.GetInt("gameAtempt")  > 2) { 
		tutorialmode.enabled = false;
		PlayerPrefs.SetInt("istutorialMode", 0);
	    } else {
		tutorialmode.enabled = true;
	    } 
	}
	
}
