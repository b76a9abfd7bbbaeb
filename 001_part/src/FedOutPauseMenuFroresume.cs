/*
 * Fades the UIPanel out. At zero alpha it marks uicontrol to resume with countDown set to 180,
 * then disables itself and hides its object.
 */
using UnityEngine;

public class FedOutPauseMenuFroresume : MonoBehaviour
{
	public float timer1;
	public UIControl uicontrol;
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer1 += 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp (1, 0, timer1);
			if (((UIPanel)GetComponent(typeof(UIPanel))).alpha == 0) {
				// uicontrol must be assigned, because this line dereferences it.
				uicontrol.isResume = true;
				uicontrol.countDown = 180;
				((FedOutPauseMenuFroresume)gameObject.GetComponent(typeof(FedOutPauseMenuFroresume))).enabled = false;
				this.gameObject.SetActive (false);
			}
		}
	}
}
