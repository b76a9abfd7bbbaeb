/*
 * Plays an intro cutscene and then hands control to the main camera. InitZombiesGroup spawns six
 * zombie clones and calls EnableCamera, which switches to the story camera and starts both a
 * repeating shake and the MoveCameras coroutine. MoveCameras moves StoryParent, fades, removes the
 * clones and restores the main camera. It then shows a hint for the first three attempts or the
 * HUD after that, and deactivates this object. Start must run before the coroutine, because the
 * coroutine uses mainCamFade. resetCameras, started by finishAnimation, is a shorter alternative
 * ending.
 */
using System.Collections;
using UnityEngine;

public class StoryScript : MonoBehaviour {
	public GameObject zombie1;
	public GameObject zombie2;
	public Camera storyCamera;
	public GameObject StoryParent;
	public bool isDone = false;
	public Camera camMain;
	public GUIText text;
	public GameObject HUDpanel;
	
	private GameObject z2;
	private GameObject z3;
	private GameObject z4;
	private GameObject z5;
	private GameObject z6;
	private GameObject z7;


	/// <summary>
	/// Set in Start from the main camera; both fades in MoveCameras are sent through it.
	/// </summary>
	private CameraFade mainCamFade;
	
	void Start ()
	{
		mainCamFade = camMain.GetComponent<CameraFade>();
	}
	
	/// <summary>
	/// The clones alternate between the two prefabs, share one height and are turned 180 degrees
	/// about Y. Each call overwrites z2 to z7, so destroyZombie reaches only the latest six.
	/// </summary>
	public void InitZombiesGroup () {
		 z2 = (GameObject) Instantiate(zombie1, 
				new Vector3(0.1226653f, -1.9148f, 6.861557f), 
					Quaternion.Euler(0, 180, 0));
		z2.name = "z2";
		
		z3 =(GameObject) Instantiate(zombie2, 
		                        new Vector3(0.2272302f, -1.9148f, 6.966316f), 
		                        Quaternion.Euler(0, 180, 0));
		z3.name = "z3";
		
		z4 =(GameObject) Instantiate(zombie1, 
		                        new Vector3(-0.03788511f, -1.9148f, 6.92882f), 
		                        Quaternion.Euler(0, 180, 0));
		z4.name = "z4";
		
		z5 = (GameObject) Instantiate(zombie2, 
		                       new Vector3(0.02481926f, -1.9148f, 6.713563f), 
		                       Quaternion.Euler(0, 180, 0));
		z5.name = "z5";
		
		z6 = (GameObject) Instantiate(zombie1, 
		                        new Vector3(0.2931249f, -1.9148f, 6.70446f), 
		                        Quaternion.Euler(0, 180, 0));
		z6.name = "z6";
		
		z7 = (GameObject) Instantiate(zombie2, 
		                        new Vector3(-0.1345773f, -1.9148f, 6.629052f), 
		                        Quaternion.Euler(0, 180, 0));
		z7.name = "z7";

		EnableCamera();
	}


	private void EnableCamera()
	{
		storyCamera.enabled = true;
		storyCamera.active = true;
		camMain.enabled = false;
		// The shake begins after 1 s, at the same moment MoveCameras starts the move.
		InvokeRepeating("movingCamera", 1f, 0.001f);
		StartCoroutine("MoveCameras");
	}

	private IEnumerator MoveCameras()
	{
		// Timeline: the move starts at 1 s and lasts 2 s. FadeIn is sent at 2.75 s and the swap
		// happens at 3.5 s, after the move has ended at 3 s.
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(StoryParent, iTween.Hash("position", new Vector3(0,-1.7f,1.5f), "easeType","easeOutQuad", "time", 2.0f));
		yield return new WaitForSeconds(1.75f);
		mainCamFade.SendMessage("FadeIn");
		yield return new WaitForSeconds(0.75f);
		isDone = true;
		mainCamFade.enabled = false;
		destroyZombie();
		mainCamFade.SendMessage("FadeOut");
		storyCamera.active = false;
		camMain.enabled = true;
		yield return new WaitForSeconds(.5f);
		// Values 0, 1 and 2 show the hint and raise the counter, so three runs show it. From 3
		// onward the HUD is activated instead.
		if(PlayerPrefs.GetInt("gameAtempt") < 3){
			text.enabled = true;
			text.text = "Tap to shoot";
			isDone = true;
			PlayerPrefs.SetInt("gameAtempt", PlayerPrefs.GetInt("gameAtempt")+1);
		}
		else {
			isDone = true;
			HUDpanel.SetActive(true);
		}
		// Stops the shake before this object is deactivated.
		CancelInvoke("movingCamera");
		gameObject.SetActive(false);
	}

	void movingCamera()
	{
		// A CancelInvoke call with no arguments stops every invoke on this behaviour once
		// StoryParent passes z -0.177, yet one last shake is still applied on that call.
		if(StoryParent.transform.position.z < -0.177f) CancelInvoke();
		iTween.ShakeRotation(StoryParent, new Vector3(0f,0f,0.7f), 0.5f);
	}
	
	/// <summary>
	/// Unlike MoveCameras, this path leaves isDone unchanged in the hint branch and sends
	/// StoryParent to the main camera's position over 0.2 s.
	/// </summary>
	private IEnumerator resetCameras()
	{
		Debug.LogError("!!!!!!!!!!!! resetCameras");
		storyCamera.active = false;
		camMain.enabled = true;
		yield return new WaitForSeconds(.5f);
		if(PlayerPrefs.GetInt("gameAtempt") < 3) {
			text.enabled = true;
			text.text = "Tap here for shoot";
			PlayerPrefs.SetInt("gameAtempt", PlayerPrefs.GetInt("gameAtempt")+1);
		}
		else {
			isDone = true;
			HUDpanel.SetActive(true);
		}
		iTween.MoveTo(StoryParent, camMain.transform.position, 0.2f);
		gameObject.SetActive(false);
	}
	
	private void secondPart()
	{

	}

	private void finishAnimation()
	{
		StartCoroutine("resetCameras");
	}

	/// <summary>
	/// Removes the six clones made by the latest InitZombiesGroup call.
	/// </summary>
	private void destroyZombie()
	{
		Destroy(z2);
		Destroy(z3);
		Destroy(z4);
		Destroy(z5);
		Destroy(z6);
		Destroy(z7);
	}
}
