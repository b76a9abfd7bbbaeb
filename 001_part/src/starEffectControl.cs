/*
 * Animates a star popup in a GUIText. Each frame its font grows, then shrinks, then the text is
 * hidden and eased toward (0.65, 0.88). The object destroys itself half a second after Start.
 */
using UnityEngine;

[System.Serializable]
public class starEffectControl : MonoBehaviour {

	public float i = 0; 
	public AudioClip starSound;

    // Use this for initialization
    public virtual void Start () {
		Destroy (this.gameObject, 0.5f);
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// The value rises by 0.1 per frame, so each phase lasts a number of frames, not seconds.
		i += 0.1f;
		if(i < 0.6f) {
			this.GetComponent<GUIText>().fontSize = this.GetComponent<GUIText>().fontSize + 3; 
		} else if (i >= 0.6f && i < 1.0f){
			this.GetComponent<GUIText>().fontSize = this.GetComponent<GUIText>().fontSize - 5;
		} else {
			this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector3(0.65f, 0.88f, 0), Time.deltaTime * 8);
			this.GetComponent<GUIText>().enabled = false;
		}
	}
}
