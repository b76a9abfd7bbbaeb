/*
 * Starts SoundController.ControlSound with true on trigger enter and false on exit, passing
 * fadeTime (1 by default); the controller is found once in Start.
 */
using UnityEngine;

public class SoundToggler : MonoBehaviour
{
	public float fadeTime;
	private SoundController soundScript;
	
	public SoundToggler()
    {
		fadeTime = 1.0f;
	}
	
	public virtual void Start()
    {
		soundScript = (SoundController) FindObjectOfType(typeof(SoundController));
	}
	
	public virtual void OnTriggerEnter()
    {
		StartCoroutine(soundScript.ControlSound(true, fadeTime));
	}
	
	public virtual void OnTriggerExit()
    {
		StartCoroutine(soundScript.ControlSound(false, fadeTime));
	}
}
