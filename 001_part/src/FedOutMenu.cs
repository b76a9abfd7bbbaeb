/*
 * Fades the attached UIPanel out by 0.05 per active frame. At zero alpha it disables itself, hides
 * its own object, and then activates playGameObj and hudPanel.
 */
using UnityEngine;

public class FedOutMenu : MonoBehaviour {
	public float timer1;
    public UIControl uicontrol;
	
	public virtual void Update () {
        if (this.gameObject.activeSelf)
        {
            timer1 += 0.05f;
            ((UIPanel)GetComponent(typeof(UIPanel))).alpha = Mathf.Lerp(1, 0, timer1);
            if (((UIPanel)GetComponent(typeof(UIPanel))).alpha == 0)
            {
                ((FedOutMenu)gameObject.GetComponent(typeof(FedOutMenu))).enabled = false;
                this.gameObject.SetActive(false);
                // These two objects appear only after the fade finishes, so both fields must be
                // assigned or this step fails.
                playGameObj.SetActive(true);
                hudPanel.SetActive(true);
            }
        }
	}
	
    public GameObject hudPanel;
    public GameObject playGameObj;
}
