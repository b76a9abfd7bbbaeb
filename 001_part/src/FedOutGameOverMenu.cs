/*
 * Fades the attached UIPanel from opaque to transparent by 0.05 per active frame. When the alpha
 * reaches 0, it disables itself, hides its object and loads the GamePlay scene.
 */
using UnityEngine;

public class FedOutGameOverMenu : MonoBehaviour
{
	public float timer1;
	public UIControl uicontrol;
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer1 += 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp (1, 0, timer1);
			// The exact comparison succeeds because Lerp clamps timer1 to 1, and Lerp(1, 0, 1)
			// returns exactly 0.
			if (((UIPanel)GetComponent(typeof(UIPanel))).alpha == 0) {
				((FedOutGameOverMenu)gameObject.GetComponent(typeof(FedOutGameOverMenu))).enabled = false;
				this.gameObject.SetActive (false);
				Application.LoadLevel ("GamePlay");
			}
		}
	}
}
