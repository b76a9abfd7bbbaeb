/*
 * Fades the UIPanel out by 0.05 per active frame. When Lerp reaches 0 after about 20 frames, it
 * disables itself and deactivates its object.
 */
using UnityEngine;

public class FedOutQuitFromNo : MonoBehaviour
{
	public float timer1;
	public UIControl uicontrol;
	
	public virtual void Update ()
	{
		if (this.gameObject.activeSelf) {
			timer1 += 0.05f;
			((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp (1, 0, timer1);
			if (((UIPanel)GetComponent(typeof(UIPanel))).alpha == 0) {
				((FedOutQuitFromNo)gameObject.GetComponent(typeof(FedOutQuitFromNo))).enabled = false;
				this.gameObject.SetActive (false);
			}
		}
	}
}
