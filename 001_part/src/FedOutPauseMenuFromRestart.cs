/*
 * Fades the UIPanel out. At zero alpha it sets UIControl.isSplash, stores reload = 1 in
 * PlayerPrefs, disables itself, hides its object and reloads the GamePlay scene.
 */
using UnityEngine;

public class FedOutPauseMenuFromRestart : MonoBehaviour
{
	public float timer1;
	public UIControl uicontrol;
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer1 += 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp (1, 0, timer1);
			if (((UIPanel)GetComponent(typeof(UIPanel))).alpha == 0) {
				UIControl.isSplash = true;
				// The key is written before LoadLevel, so it is already stored when the reload is
				// requested.
				PlayerPrefs.SetInt("reload", 1);
				((FedOutPauseMenuFromRestart)gameObject.GetComponent(typeof(FedOutPauseMenuFromRestart))).enabled = false;
				this.gameObject.SetActive (false);
				Application.LoadLevel ("GamePlay");
			}
		}
	}
}
